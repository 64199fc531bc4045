using System;
using System.Globalization;
using System.Linq;

namespace Obretec.Synchro.Model
{
    /// <summary>
    /// First and Last are inclusive. An empty Last can stand for an open end; the ranges are never
    /// checked for First &lt;= Last.
    /// </summary>
    public struct DateRange : IEquatable<DateRange>, IComparable<DateRange>
    {
        public DateRange(Date first, Date last)
        {
            First = first;
            Last = last;
        }

        #region Attributes 

        public Date First { get; }

        public Date Last { get; }

        #endregion

        #region Methods

        /// <summary>
        /// For ranges that overlap, compares the end dates. Otherwise this range is newer when it
        /// ends after the other one starts.
        /// </summary>
        public bool Newer(DateRange other) {
            if (Overlap(this, other)) {
                return Last.CompareTo(other.Last) > 0;
            } else { 
                return Last.CompareTo(other.First) > 0; 
            }
        }

        public bool Equals(DateRange other)
        {
            return First.Equals(other.First) && Last.Equals(other.Last);
        }

        public override bool Equals(object obj)
        {
            return (obj is DateRange) && Equals((DateRange)obj);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(First, Last);
        }

        public override string ToString()
        {
            // To avoid "00:00:00" appended to the date in the short format    
            // An empty date, such as the open end of a range, prints as "" like Date.ToString.
            string pattern = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
            string first = First.IsEmpty ? "" : First.DateTime.ToString(pattern);
            string last = Last.IsEmpty ? "" : Last.DateTime.ToString(pattern);
            return first + " ~ " + last;
        }

        public bool Contains(Date date) {
            bool flag = false;
            // Both ends are inclusive: a range 2023-01-01 ~ 2023-12-31 contains 2023-12-31.
            if (First.CompareTo(date) <= 0 && Last.CompareTo(date) >= 0) {
                flag = true;
            }
            return flag;
        }

        #endregion

        #region Functions

        public static bool Overlap(DateRange a, DateRange b) {
            // A range that is completely empty overlaps every other range.
            if (a.First.CompareTo(Date.Empty) == 0 && a.Last.CompareTo(Date.Empty) == 0) {
                return true;
            }
            if (b.First.CompareTo(Date.Empty) == 0 && b.Last.CompareTo(Date.Empty) == 0) {
                return true;
            }

            // An empty Last is open-ended, so only its First is compared; two open ends overlap.
            if (a.Last.CompareTo(Date.Empty) == 0) {
                if (!b.Last.IsEmpty && a.First.CompareTo(b.Last) > 0) {
                    return false;
                }
            } else {
                if (a.Last.CompareTo(b.First) < 0) {
                    return false;
                }
            }

            if (b.Last.CompareTo(Date.Empty) == 0) {
                if (!a.Last.IsEmpty && b.First.CompareTo(a.Last) > 0) {
                    return false;
                }
            } else {
                if (a.First.CompareTo(b.Last) > 0) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The range of the whole year, 01-01 first and 31-12 last.
        /// </summary>
        public static DateRange GenerateDate(int year)
        {
            Date first = new Date(year, 1, 1);
            Date last = new Date(year, 12, 31);

            return new DateRange(first, last);
        }

        #endregion

        /// <summary>
        /// Newer ranges sort first, so a sort is newest-first. The result is not guaranteed to be
        /// antisymmetric for ranges that are reversed or open.
        /// </summary>
        public int CompareTo(DateRange other)
        {
            if (this.Equals(other)) // if both are the same object or all properties match, objects are equal
            {
                return 0; // objects are the same
            }
            if (this.Newer(other))
            {
                return -1;
            }
            return 1;
        }
    }

}
