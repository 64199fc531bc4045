/*
 * Pins the ordering, formatting, containment, overlap and JSON rules of Date and DateRange.
 * Date.Empty sorts before any real date and prints as an empty string, and as the last bound of a
 * range it leaves the range open. Ranges sort newest first, and GenerateDate builds a year range
 * from 1 January to 31 December.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Obretec.Synchro.Model;
using Xunit;

namespace Synchro.Model.Tests
{
    public class DateRangeTests
    {
        /// <summary>
        /// Builds a closed range from two year-month-day triples, first bound then last.
        /// </summary>
        private static DateRange Range(int y1, int m1, int d1, int y2, int m2, int d2)
        {
            return new DateRange(new Date(y1, m1, d1), new Date(y2, m2, d2));
        }

        [Fact]
        public void DatesOrderWithEmptyFirstAndFormat()
        {
            var dates = new List<Date> { new Date(2024, 1, 1), new Date(2023, 3, 6), Date.Empty, new Date(2023, 4, 1), new Date(2023, 3, 5) };
            dates.Sort();
            // Empty comes first, then dates ascend by year, month and day: 2023-03-05 precedes
            // 2023-03-06, which precedes 2023-04-01.
            Assert.Equal(new[] { Date.Empty, new Date(2023, 3, 5), new Date(2023, 3, 6), new Date(2023, 4, 1), new Date(2024, 1, 1) }, dates);

            var date = new Date(2023, 3, 5);
            Assert.Equal("2023-03-05", date.ToString());
            // ToString writes year-month-day with dashes, while the two day-month-year helpers
            // take the separator as an argument.
            Assert.Equal("05.03.2023", date.ToStringDayMonthYear('.'));
            Assert.Equal("05/03/2023", date.ToStringDayMonthFullYear('/'));
            Assert.Equal("", Date.Empty.ToString());
        }

        [Fact]
        public void ContainsBothEndsOnly()
        {
            DateRange year = DateRange.GenerateDate(2023);
            Assert.Equal(Range(2023, 1, 1, 2023, 12, 31), year);
            Assert.True(year.Contains(new Date(2023, 1, 1)));
            Assert.True(year.Contains(new Date(2023, 12, 31)));
            // Both ends are inclusive, so the day before the first bound and the day after the
            // last bound fall outside.
            Assert.False(year.Contains(new Date(2022, 12, 31)));
            Assert.False(year.Contains(new Date(2024, 1, 1)));
        }

        [Fact]
        public void Overlap()
        {
            DateRange year2023 = DateRange.GenerateDate(2023);
            Assert.False(DateRange.Overlap(year2023, DateRange.GenerateDate(2024)));
            Assert.False(DateRange.Overlap(DateRange.GenerateDate(2024), year2023));
            // Sharing the single day 31 December 2023 already counts as an overlap, in either
            // argument order.
            Assert.True(DateRange.Overlap(year2023, Range(2023, 12, 31, 2024, 12, 31)));
            Assert.True(DateRange.Overlap(Range(2023, 12, 31, 2024, 12, 31), year2023));

            // With an Empty last bound the range stays open and overlaps what ends on or after its
            // start. So the range from 2024-06-01 misses 2023, while the two open ranges here
            // meet.
            var openFrom2023 = new DateRange(new Date(2023, 6, 1), Date.Empty);
            var openFrom2024 = new DateRange(new Date(2024, 6, 1), Date.Empty);
            Assert.True(DateRange.Overlap(openFrom2023, year2023));
            Assert.True(DateRange.Overlap(year2023, openFrom2023));
            Assert.False(DateRange.Overlap(openFrom2024, year2023));
            Assert.False(DateRange.Overlap(year2023, openFrom2024));
            Assert.True(DateRange.Overlap(openFrom2023, openFrom2024));
            Assert.True(DateRange.Overlap(openFrom2024, openFrom2023));
            // An open range prints its first date, the separator, and an empty last date.
            Assert.EndsWith(" ~ ", openFrom2023.ToString());
        }

        [Fact]
        public void SortedRangesComeNewestFirst()
        {
            var ranges = new List<DateRange> { DateRange.GenerateDate(2022), DateRange.GenerateDate(2024), DateRange.GenerateDate(2023) };
            ranges.Sort();
            // The default ordering puts the latest range first, the opposite of Date's ascending
            // order.
            Assert.Equal(new[] { DateRange.GenerateDate(2024), DateRange.GenerateDate(2023), DateRange.GenerateDate(2022) }, ranges);
        }

        [Fact]
        public void JsonConvertDateRangeReadsASerialisedRange()
        {
            DateRange range = Range(2023, 2, 1, 2024, 1, 31);
            string json = JsonConvert.SerializeObject(range);
            // The converter has to be passed to DeserializeObject to read back what the default
            // serializer wrote.
            Assert.Equal(range, JsonConvert.DeserializeObject<DateRange>(json, new JsonConvertDateRange()));
        }
    }
}
