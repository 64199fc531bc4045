/*
 * Immutable description of one companion file: its EcxType, path, long file name, date range, file
 * line, code, index, status, lock value and a unique number. Backup is the one lazily filled
 * value. If none was supplied, the first read builds it from EcxType and LongFile through
 * Constants and caches it. UpdatePath and UpdateStatus copy everything else into a new instance
 * and carry the built Backup along.
 */
using System;
using Obretec.Synchro.Model;

namespace Quanotra.Synchro.Model
{
    public class EcxInfo
    {
        /// <summary>
        /// Index defaults to -1, not 0 as in FileInfo, and status defaults to Done.
        /// </summary>
        public EcxInfo(
            EcxType ecxType,
            string path,
            string longFile,
            DateRange range,
            string fileLine,
            long code = 0,
            int index = -1,
            FileStatus status = FileStatus.Done,
            int lockValue = 0,
            string backup = null,
            long unique = 0)
        {
            EcxType = ecxType;
            Path = path;
            LongFile = longFile;
            Range = range;
            FileLine = fileLine;
            Code = code;
            Index = index;
            Status = status;
            LockValue = lockValue;
            this.backup = backup;
            Unique = unique;
        }

        #region Attributes

        public EcxType EcxType { get; }

        public string Path { get; }
        public string LongFile { get; }

        public DateRange Range { get; }

        public string FileLine { get; }

        public long Code { get; }

        public int Index { get; }

        public FileStatus Status { get; }

        public int LockValue { get; }

        /// <summary>
        /// The only mutable field; Backup writes it on first read.
        /// </summary>
        private string backup;
        public string Backup
        {
            get
            {
                // A whitespace-only value counts as missing and is rebuilt.
                if (!string.IsNullOrWhiteSpace(backup))
                {
                    return backup;
                }
                else
                {
                    // ecb maps to the .crb line, ecf to .fac, ecs to .salx and ecx to .crx. Any
                    // other type leaves the field as it was, so null or blank comes back.
                    switch (EcxType)
                    {
                        case EcxType.ecb:
                            backup = Constants.CrbBackup(LongFile);
                            break;
                        case EcxType.ecf:
                            backup = Constants.FacBackup(LongFile);
                            break;
                        case EcxType.ecs:
                            backup = Constants.SalxBackup(LongFile);
                            break;
                        case EcxType.ecx:
                            backup = Constants.CrxBackup(LongFile);
                            break;
                        default:
                            break;
                    }
                    return backup;
                }
            }
        }

        public long Unique { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Reading Backup here also builds and caches it on this instance. The line depends on
        /// LongFile, not Path, so the new path does not change it.
        /// </summary>
        public EcxInfo UpdatePath(string path)
        {
            return new EcxInfo(
                EcxType,
                path,
                LongFile,
                Range,
                FileLine,
                Code,
                Index,
                Status,
                LockValue,
                Backup,
                Unique);
        }

        public EcxInfo UpdateStatus(FileStatus status)
        {
            return new EcxInfo(
                EcxType,
                Path,
                LongFile,
                Range,
                FileLine,
                Code,
                Index,
                status,
                LockValue,
                Backup,
                Unique);
        }

        #endregion

    }
}
