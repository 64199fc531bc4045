/*
 * Immutable description of one synchronised folder: its processor type, location, identifiers,
 * date range, attach and archive flags, and a snapshot of its files. Changes go through
 * UpdateFiles, With, Archive or Unarchive, which build a new instance. UpdateFiles and both With
 * overloads instead return the same instance when nothing differs, so callers can spot an
 * unchanged result by reference. Equality and hashing cover every field, with files compared item
 * by item. FolderComparer gives a narrower identity based on Id alone, which is used to drop
 * duplicate folders.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace Obretec.Synchro.Model
{
    public class FolderInfo : IEquatable<FolderInfo>
    {
        /// <summary>
        /// Snapshot taken in the constructor, so later changes to the caller's sequence do not
        /// reach this folder.
        /// </summary>
        private readonly ImmutableList<FileInfo> files;

        public FolderInfo
        (
            [JsonConverter(typeof(StringEnumConverter))] ProcessorType processorType,
            string path,
            IEnumerable<FileInfo> files,
            string fileName,
            string id,
            string pathId = null,
            DateRange dateRange = default,
            AttachState attachState = AttachState.Attached,
            bool archived = false
        )
        {
            ProcessorType = processorType;
            DateRange = dateRange;
            this.Path = path;
            this.FileName = fileName;
            Id = id;
            AttachState = attachState;
            PathId = pathId;
            this.Archived = archived;
            this.files = files.ToImmutableList<FileInfo> ();
        }

        [JsonConverter (typeof (StringEnumConverter))]
        public ProcessorType ProcessorType { get; }
        public string Path { get; }
        public DateRange DateRange { get; }
        public string FileName { get; }

        /// <summary>
        /// For example, FileName "Compta" with ProcessorType.Cre gives "Compta.cre"; an unmapped
        /// type throws here just as in FileExt.
        /// </summary>
        public string FullName => FileName + FileExt;

        public string FileExt
        {
            get
            {
                // Only the six listed processor types have an extension; any other value throws
                // ArgumentException, which also makes FullName and ToString throw.
                return this.ProcessorType switch
                {
                    ProcessorType.Cre => ".cre",
                    ProcessorType.Mch => ".nmc",
                    ProcessorType.Fac => ".fac",
                    ProcessorType.Salx => ".salx",
                    ProcessorType.Crb => ".crb",
                    ProcessorType.Crx => ".crx",
                    _ => throw new ArgumentException($"Unsupported ProcessorType.{this.ProcessorType}"),
                };
            }
        }

        public IReadOnlyList<FileInfo> Files => files;
        public string Id { get; }

        /// <summary>
        /// Left out of the JSON form, yet still part of Equals and GetHashCode.
        /// </summary>
        [JsonIgnore]
        public AttachState AttachState { get; }
        public string PathId { get; }

        public bool Archived { get; }

        /// <summary>
        /// Reference-equal instances short-circuit; otherwise the files must match in the same
        /// order and every other field must be equal, with Path and FileName compared through this
        /// instance's string Equals.
        /// </summary>
        public bool Equals(FolderInfo other)
        {
            if (other == null)
            {
                return false;
            }
            else if (other == this)
            {
                return true;
            }
            else if
            (
                this.Files.SequenceEqual (other.Files)
                && this.ProcessorType == other.ProcessorType
            )
            {
                return
                    this.DateRange.Equals (other.DateRange)
                    && this.Path.Equals (other.Path)
                    && this.FileName.Equals (other.FileName)
                    && this.Id == other.Id
                    && this.PathId == other.PathId
                    && (Files == other.Files || Files.SequenceEqual (other.Files))
                    && this.AttachState == other.AttachState
                    && this.Archived == other.Archived;
            }
            else
            {
                return false;
            }
        }
        public override bool Equals(object obj)
        {
            return Equals(obj as FolderInfo);
        }

        /// <summary>
        /// Files is hashed item by item, so equal folders holding distinct lists hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode hashCode = new HashCode();
            hashCode.Add (ProcessorType);
            hashCode.Add (DateRange);
            hashCode.Add (Path);
            hashCode.Add (FileName);
            hashCode.Add (Id);
            hashCode.Add (PathId);
            hashCode.Add (ItemHash.Of (Files));
            hashCode.Add (AttachState);
            hashCode.Add (Archived);
            return hashCode.ToHashCode ();
        }

        /// <summary>
        /// Merges the new files over the current ones: every new file is kept, and a current file
        /// is appended after them only when no new file shares its ItemName and Extension, compared
        /// ignoring case. Example: current [a.PDF, b.txt] with new [A.pdf] gives [A.pdf, b.txt].
        /// Returns this instance when the merged list equals the current one in order.
        /// </summary>
        public FolderInfo UpdateFiles(IEnumerable<FileInfo> newFiles)
        {
            List<FileInfo> fileList = newFiles.ToList();
            foreach (FileInfo file in this.Files)
            {
                bool isDuplicate = fileList.Where(f => string.Equals(f.ItemName, file.ItemName, StringComparison.OrdinalIgnoreCase) && string.Equals(f.Extension, file.Extension, StringComparison.OrdinalIgnoreCase)).Any();
                if(!isDuplicate)
                {
                    fileList.Add(file);
                }
            }
            return this.With (fileList);
        }


        /// <summary>
        /// Replaces only the file list; a call with a single argument binds here rather than to the
        /// optional-parameter overload.
        /// </summary>
        public FolderInfo With (IEnumerable<FileInfo> files)
        {
            if (Files.SequenceEqual (files))
            {
                return this;
            }
            else
            {
                return new FolderInfo (this.ProcessorType, this.Path, files, this.FileName, this.Id, this.PathId, DateRange, AttachState, Archived);
            }
        }

        /// <summary>
        /// Always allocates a new instance, even when the folder is already archived; Unarchive
        /// behaves the same way.
        /// </summary>
        public FolderInfo Archive()
        {
            return new FolderInfo (this.ProcessorType, this.Path, this.Files, this.FileName, this.Id, this.PathId, DateRange, AttachState, true);
        }

        public FolderInfo Unarchive()
        {
            return new FolderInfo (this.ProcessorType, this.Path, this.Files, this.FileName, this.Id, this.PathId, DateRange, AttachState, false);
        }

        /// <summary>
        /// Null arguments and a default DateRange mean keep the current value, so this overload
        /// cannot set a field to null or reset the date range. ProcessorType, AttachState and
        /// Archived are always carried over unchanged.
        /// </summary>
        public FolderInfo With (IEnumerable<FileInfo> files = null, string path = null, string fileName = null, string id = null, string pathId = null, DateRange dateRange = default)
        {
            IEnumerable<FileInfo> filesN = files ?? this.Files;
            string pathN = path ?? this.Path;
            string fileNameN = fileName ?? this.FileName;
            string idN = id ?? this.Id;
            string pathIdN = pathId ?? this.PathId;
            DateRange dateRangeN = dateRange.Equals (default (DateRange)) ? DateRange : dateRange;

            if
            (
                this.Files.SequenceEqual (filesN)
                && pathN == this.Path
                && fileNameN == this.FileName
                && idN == this.Id
                && pathIdN == this.PathId
                && dateRangeN.Equals (this.DateRange)
            )
            {
                return this;
            }
            else
            {
                return new FolderInfo (this.ProcessorType, pathN, filesN, fileNameN, idN, pathIdN, dateRangeN, AttachState, Archived);
            }
        }

        /// <summary>
        /// Debug text: FileExt, FileName, Path, then each file on its own line inside brackets.
        /// </summary>
        public override string ToString()
        {
            string s = "";
            foreach (FileInfo f in Files)
            {
                s = s + f + "\n";
            }
            return
                "\t\t FileExt : " + FileExt + "\n" +
                "\t\t FileName : " + FileName + "\n" +
                "\t\t Path : " + Path + "\n" +
                "\t\t Files : [" + "\n" + s + "\n" + "\t\t ]";
        }
    }

    /// <summary>
    /// Treats folders as equal when their Id strings match, ignoring every other field;
    /// SharedInfo.RemoveDoubleFolders uses it through Instance to keep the first folder of each Id.
    /// </summary>
    public class FolderComparer : IEqualityComparer<FolderInfo>
    {
        public bool Equals(FolderInfo x, FolderInfo y)
        {
            return x.Id.Equals(y.Id);
        }
        public int GetHashCode(FolderInfo obj)
        {
            // A null folder throws ArgumentNullException, and a folder with a null Id fails when
            // its Id is hashed.
            if (Object.ReferenceEquals(obj, null)) throw new ArgumentNullException("obj");
            return obj.Id.GetHashCode();
        }
        public static readonly FolderComparer Instance = new FolderComparer();
    }

}
