/*
 * Immutable record of one entry: a timestamp, a serie number, a line count and a version, with
 * value equality over all four. FileInfo keeps lists of these, and RemoveEntriesByVersion filters
 * them by Version.
 */
using System;

namespace Obretec.Synchro.Model
{
    public class EccInfo : IEquatable<EccInfo>
    {
        /// <summary>
        /// Every argument is optional; omitting all of them gives DateTime.MinValue and zeros.
        /// </summary>
        public EccInfo(DateTime dateTime = default, int serie = 0, int lineCount = 0, int version = 0)
        {
            DateTime = dateTime;
            Serie = serie;
            LineCount = lineCount;
            Version = version;
        }

        #region Attributes

        public DateTime DateTime { get; }

        public int Serie { get; }

        public int LineCount { get; }

        public int Version { get; }
        #endregion

        #region Methods

        public override bool Equals(object obj)
        {
            var entry = obj as EccInfo;
            if (entry == null)
            {
                return false;
            }

            return Equals(entry);
        }

        /// <summary>
        /// Null is never equal. The reference check only skips the field comparison.
        /// </summary>
        public bool Equals(EccInfo other)
        {
            if (other == null)
            {
                return false;
            }

            if (System.Object.ReferenceEquals(other, this))
            {
                return true;
            }

            return DateTime == other.DateTime && Serie == other.Serie && LineCount == other.LineCount && Version == other.Version;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(DateTime, Serie, LineCount, Version);
        }
        #endregion
    }
}
