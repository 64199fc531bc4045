/*
 * A calendar day stored as three plain integers with no range checks. The default value is
 * Date.Empty, all zero, and every formatter prints it as "". Equality and CompareTo both go field
 * by field in year, month, day order. JSON reads it through the three-argument constructor and
 * skips the computed DateTime and IsEmpty.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;

namespace Obretec.Synchro.Model
{
    public struct Date : IEquatable<Date>, IComparable<Date>
    {
        public static readonly Date Empty = new Date();

        /// <summary>
        /// Values are stored as given, so month 13 or day 0 is accepted here and only fails later
        /// when DateTime is read.
        /// </summary>
        [JsonConstructor]
        public Date(int year, int month, int day)
        {
            Year = year;
            Month = month;
            Day = day;
        }

        public Date(DateTime date) : this(date.Year, date.Month, date.Day) { }

        #region Attributes
        public int Year { get; }

        public int Month { get; }

        public int Day { get; }

        /// <summary>
        /// Built on each read. Empty has year 0, which DateTime rejects with
        /// ArgumentOutOfRangeException, so check IsEmpty first.
        /// </summary>
        [JsonIgnore]
        public DateTime DateTime { get { return new DateTime(Year, Month, Day); } }

        [JsonIgnore]
        public bool IsEmpty => Year == 0 && Month == 0 && Day == 0;

        #endregion

        #region Methods

        public bool Equals(Date other)
        {
            return Year == other.Year &&
                Month == other.Month &&
                Day == other.Day;
        }

        public override bool Equals(object obj)
        {
            return (obj is Date) && Equals((Date)obj);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Year, Month, Day);
        }

        public override string ToString()
        {
            if (IsEmpty) { 
                return "";
            } else { 
                return string.Format(CultureInfo.InvariantCulture, "{0:0000}-{1:00}-{2:00}", Year, Month, Day);
            }
        }

        public string ToStringDayMonthYear(char separator)
        {
            if (IsEmpty) {
                return "";
            } else { 
                // The "00" format only sets a minimum width, so a four-digit year keeps all its
                // digits. The output differs from ToStringDayMonthFullYear only for years below
                // 1000: year 5 gives "05" here and "0005" there.
                return string.Format(CultureInfo.InvariantCulture, "{1:00}{0}{2:00}{0}{3:00}", separator, Day, Month, Year);
            }
        }

        public string ToStringDayMonthFullYear(char separator)
        {
            if (IsEmpty) {
                return "";
            } else { 
                return string.Format(CultureInfo.InvariantCulture, "{1:00}{0}{2:00}{0}{3:0000}", separator, Day, Month, Year);
            }
        }

        /// <summary>
        /// Empty sorts below any date with a positive year because its year is 0.
        /// </summary>
        public int CompareTo(Date date)
        {
            if (Year > date.Year) { return 1; }
            if (Year < date.Year) { return -1; }

            // Les années sont les mêmes.

            if (Month > date.Month) { return 1; }
            if (Month < date.Month) { return -1; }

            // Les mois sont les mêmes.

            if (Day > date.Day) { return 1; }
            if (Day < date.Day) { return -1; }

            // Les jours sont les mêmes.

            return 0;
        }
        #endregion

    }
}
