/*
 * Immutable record of one machine: its identifier, its host name and the folders it holds. Every
 * constructor sorts the folders by DateRange, so Folders stays in date-range order and the
 * order-sensitive Equals compares like with like. AddFolder and With return a new instance only
 * when the folder list changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Newtonsoft.Json;

namespace Obretec.Synchro.Model
{
    public class MachineInfo : IEquatable<MachineInfo>
    {
        private readonly ImmutableList<FolderInfo> folders;

        /// <summary>
        /// Keeps the given host name; the other constructors take the name of the machine running
        /// the code.
        /// </summary>
        [JsonConstructor]
        public MachineInfo (Guid machineId, IEnumerable<FolderInfo> folders, string hostName)
        {
            MachineId = machineId;
            HostName = hostName;
            // OrderBy is stable, so folders with equal date ranges keep their input order.
            this.folders = folders.OrderBy((f) => f.DateRange).ToImmutableList<FolderInfo>();
        }

        public MachineInfo (Guid machineId)
        {
            MachineId = machineId;
            HostName = Environment.MachineName;
            this.folders = new List<FolderInfo>().ToImmutableList<FolderInfo>();
        }

        public MachineInfo (Guid machineId, FolderInfo folder)
        {
            MachineId = machineId;
            HostName = Environment.MachineName;
            var folders = new List<FolderInfo>() { folder };

            this.folders = folders
                .OrderBy((f) => f.DateRange)
                .ToImmutableList<FolderInfo>();
        }
        public MachineInfo (Guid machineId, IEnumerable<FolderInfo> folders)
        {
            MachineId = machineId;
            HostName = Environment.MachineName;
            this.folders = folders
                .OrderBy((f) => f.DateRange)
                .ToImmutableList<FolderInfo>();
        }

        public Guid MachineId { get; }
        public string HostName { get; }
        public IReadOnlyList<FolderInfo> Folders => folders;

        /// <summary>
        /// Folder lists are compared in order, which the sorting done in every constructor keeps
        /// consistent for equal content.
        /// </summary>
        public bool Equals (MachineInfo other)
        {
            if (other == null)
            {
                return false;
            }
            else if (other == this)
            {
                return true;
            }
            else
            {
                return
                    this.MachineId == other.MachineId
                    && (Folders == other.Folders || this.Folders.SequenceEqual (other.Folders))
                    && this.HostName.Equals (other.HostName);
            }
        }

        public override bool Equals (object obj)
        {
            return Equals (obj as MachineInfo);
        }

        /// <summary>
        /// Folders is hashed item by item, so equal machines with distinct folder lists hash alike.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(this.MachineId, ItemHash.Of(this.Folders), this.HostName);

        /// <summary>
        /// The folder is appended, then sorted into place by the constructor that With calls.
        /// </summary>
        public MachineInfo AddFolder (FolderInfo folder)
        {
            ImmutableList<FolderInfo> newFolders = this.folders.Add (folder);
            return With (newFolders);
        }

        /// <summary>
        /// Compares the new list, in its given order, with the stored sorted list. An unchanged
        /// list returns this instance, and a changed one keeps MachineId and HostName.
        /// </summary>
        public MachineInfo With (IEnumerable<FolderInfo> folders)
        {
            var newFolders = folders.ToImmutableList<FolderInfo>();
            if (this.folders.SequenceEqual (newFolders))
            {
                return this;
            }
            else
            {
                return new MachineInfo (MachineId, newFolders, HostName);
            }
        }

        public override string ToString()
        {
            string s = "";
            foreach (FolderInfo f in Folders)
            {
                s = s + f + "\n";
            }
            return
                "\t MachineId : " + MachineId.ToString() + "\n" +
                "\t HostName : " + HostName + "\n" +
                "\t Folders : [" + "\n" + s + "\n" + "\t ]";
        }
    }
}
