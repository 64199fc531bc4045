/*
 * Immutable state of one synchronized file: name, CRC32, sequence id, code, index, version, state,
 * last changer, and two lists of EccInfo add and remove entries. Every change goes through a
 * method that returns a new instance, and With hands back the same instance when nothing it can
 * set differs. Equality compares the name case-insensitively under the current culture and the
 * entry lists element by element, and GetHashCode follows the same rules. DateRange is not stored
 * but is parsed from ItemName by FileInfoManager on each read.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.IO;

namespace Obretec.Synchro.Model
{
    public class FileInfo : IEquatable<FileInfo>
    {
        /// <summary>
        /// Backing lists for AddEntries and RemoveEntries. The constructor turns a null argument
        /// into the empty list, so neither property is ever null.
        /// </summary>
        private readonly ImmutableList<EccInfo> addEntries;
        private readonly ImmutableList<EccInfo> removeEntries;

        public FileInfo(
            string itemName,
            uint crc32,
            Guid? lastChanger = default,
            long sequenceId = 0,
            IEnumerable<EccInfo>? addEntries = null,
            IEnumerable<EccInfo>? removeEntries = null,
            long code = 0,
            int index = 0,
            FileStatus filestate = FileStatus.Done,
            int version = 0)
        {
            ItemName = itemName;
            Crc32 = crc32;
            LastChanger = lastChanger;
            SequenceId = sequenceId;
            Code = code;
            Index = index;

            // ToImmutableList enumerates its source here. A lazy Where query, as passed by
            // RemoveEntriesByVersion, is therefore evaluated once and frozen.
            this.addEntries = (addEntries?.ToImmutableList()) ?? ImmutableList<EccInfo>.Empty;
            this.removeEntries = (removeEntries?.ToImmutableList()) ?? ImmutableList<EccInfo>.Empty;

            FileState = filestate;
            Version = version;
        }

        #region Attributes

        public string ItemName { get; }

        public uint Crc32 { get; }

        public long SequenceId { get; }

        public long Code { get; }

        public int Index { get; }

        public int Version { get; }

        public IReadOnlyList<EccInfo> AddEntries => addEntries;

        public IReadOnlyList<EccInfo> RemoveEntries => removeEntries;

        [JsonConverter(typeof(StringEnumConverter))]
        public FileStatus FileState { get; }

        public Guid? LastChanger { get; }

        /// <summary>
        /// Date Range for long files (.ecc and .fac)
        /// </summary>
        public DateRange DateRange
        {
            // A name without a "(dd-dd-dddd ~ dd-dd-dddd)" part yields the default range, whose
            // First and Last are both Date.Empty.
            get
            {
                return FileInfoManager.ExtractLongFileRange(this.ItemName);
            }
        }

        #endregion

        #region Methods

        public bool HasEntries()
        {
            return
                this.AddEntries.Count > 0 ||
                this.RemoveEntries.Count > 0;
        }

        public bool IsTcc()
        {
            // Extension is already lower case, so "Rates.TCC" and "rates.tcc" both count.
            return this.Extension.Equals(".tcc", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Keeps only entries whose Version is strictly above the argument. With version 3, entries
        /// at versions 2, 3 and 4 leave just the one at 4.
        /// </summary>
        public FileInfo RemoveEntriesByVersion(int version)
        {
            var addEntries = this.AddEntries.Where(ae => ae.Version > version);
            var removeEntries = this.RemoveEntries.Where(re => re.Version > version);

            var fileState = this.FileState;
            // If all the remove and add entries "disappear" because they are lower than the version,
            // we also must change the FileState to Done, because it's already the case remotely.
            if (!addEntries.Any() && !removeEntries.Any())
            {
                fileState = FileStatus.Done;
            }
            // The filtered queries are new objects, so With's reference checks fail and a new
            // instance is always returned, even when nothing was dropped.
            return this.With(
                addEntries: addEntries,
                removeEntries: removeEntries,
                status: fileState);
        }

        public string Extension
        {
            // Lower-cased and includes the dot: "Report.ECC" gives ".ecc", and a name with no
            // extension gives "".
            get { return System.IO.Path.GetExtension(ItemName).ToLowerInvariant(); }
        }


        /// <summary>
        /// A null argument keeps the current value, so no field can be cleared through this method.
        /// LastChanger and Code are always carried over unchanged.
        /// </summary>
        public FileInfo With(
            IEnumerable<EccInfo>? addEntries = null,
            IEnumerable<EccInfo>? removeEntries = null,
            long? sequenceId = null,
            string? itemName = null,
            uint? crc32 = null,
            FileStatus? status = null,
            int? version = null,
            int? index = null)
        {
            var actualSequenceId = sequenceId ?? this.SequenceId;
            var actualName = itemName ?? this.ItemName;
            var actualCrc32 = crc32 ?? this.Crc32;
            var actualAddEntries = addEntries ?? this.AddEntries;
            var actualRemoveEntries = removeEntries ?? this.RemoveEntries;
            var actualStatus = status ?? this.FileState;
            var actualVersion = version ?? this.Version;
            var actualIndex = index ?? this.Index;

            // The name check here is ordinal and case-sensitive, unlike Equals, so a rename that
            // only changes case still yields a new instance. The lists count as unchanged only
            // when they are the same object.
            if (this.SequenceId == actualSequenceId
                && this.ItemName.Equals(actualName)
                && this.Crc32 == actualCrc32
                && ReferenceEquals(this.AddEntries, actualAddEntries)
                && ReferenceEquals(this.RemoveEntries, actualRemoveEntries)
                && this.FileState == actualStatus
                && this.Version == actualVersion
                && this.Index == actualIndex)
            {
                return this;
            }

            return new FileInfo(
                actualName, actualCrc32, this.LastChanger, actualSequenceId, actualAddEntries, actualRemoveEntries, this.Code, actualIndex, actualStatus, actualVersion);
        }

        /// <summary>
        /// Always allocates a new instance, replacing LastChanger and nothing else.
        /// </summary>
        public FileInfo WithLocalChanger(Guid currentMachineId)
        {
            return new FileInfo(this.ItemName, this.Crc32, currentMachineId, this.SequenceId, this.AddEntries, this.RemoveEntries, this.Code, this.Index, this.FileState, this.Version);
        }

        /// <summary>
        /// Only Version moves, by one (4 becomes 5); every other field, including FileState, is
        /// copied.
        /// </summary>
        public FileInfo IncrementVersion()
        {
            var nextVersion = this.Version + 1;
            return new FileInfo(this.ItemName, this.Crc32, this.LastChanger, this.SequenceId, this.AddEntries, this.RemoveEntries, this.Code, this.Index, this.FileState, nextVersion);
        }

        public bool Equals(FileInfo other)
        {
            if (other == null)
            {
                return false;
            }

            if (System.Object.ReferenceEquals(other, this))
            {
                return true;
            }

            // Culture-aware case folding means the result for names can vary with CurrentCulture.
            // The lists are compared in order using EccInfo.Equals, after a reference shortcut.
            return
                StringComparer.CurrentCultureIgnoreCase.Equals(this.ItemName, other.ItemName) &&
                this.Crc32 == other.Crc32 &&
                this.SequenceId == other.SequenceId &&
                this.Code == other.Code &&
                this.Index == other.Index &&
                (ReferenceEquals(this.AddEntries, other.AddEntries) || this.AddEntries.SequenceEqual(other.AddEntries)) &&
                (ReferenceEquals(this.RemoveEntries, other.RemoveEntries) || this.RemoveEntries.SequenceEqual(other.RemoveEntries)) &&
                this.LastChanger == other.LastChanger &&
                this.FileState == other.FileState &&
                this.Version == other.Version;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as FileInfo);
        }

        public override int GetHashCode()
        {
            // Every field that Equals compares is added, so instances that Equals treats as equal
            // hash alike.
            var hash = new HashCode();
            hash.Add(this.ItemName, StringComparer.CurrentCultureIgnoreCase);
            hash.Add(this.Crc32);
            hash.Add(this.SequenceId);
            hash.Add(this.Code);
            hash.Add(this.Index);
            // The name is hashed ignoring case and the lists entry by entry, as Equals compares them.
            hash.Add(ItemHash.Of(this.AddEntries));
            hash.Add(ItemHash.Of(this.RemoveEntries));
            hash.Add(this.LastChanger);
            hash.Add(this.FileState);
            hash.Add(this.Version);
            return hash.ToHashCode();
        }

        public override string ToString()
        {
            string strAddEntries = "";
            foreach (var item in this.AddEntries)
            {
                // Only line counts are shown, each followed by " ~ ": counts 3 and 7 print as "3 ~
                // 7 ~ ".
                strAddEntries += item.LineCount.ToString() + " ~ ";
            }

            string strRemoveEntries = "";
            foreach (var item in this.RemoveEntries)
            {
                strRemoveEntries += item.LineCount.ToString() + " ~ ";
            }

            // Crc32, SequenceId, Code and Index are left out, and a missing LastChanger prints as
            // an empty string.
            return "\t\t\t itemName : " + this.ItemName + "\n" +
                    "\t\t\t AddEntries : " + strAddEntries + "\n" +
                    "\t\t\t RemoveEntries : " + strRemoveEntries + "\n" +
                    "\t\t\t FileState : " + this.FileState.ToString() + "\n" +
                    "\t\t\t LastChanger : " + this.LastChanger.ToString() + "\n" +
                    "\t\t\t Version : " + this.Version.ToString();
        }
        #endregion
    }
}
