/*
 * Immutable shared state of a mandate: the machines with their folders, and the user e-mail list.
 * Most operations build new MachineInfo lists and pass them through With, which returns this
 * instance when nothing changed, so unchanged machines are reused. RemoveDoubleFolders is the
 * exception and always builds a new instance. Equality ignores machine order by sorting on
 * MachineId, but respects the order of the e-mails.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Newtonsoft.Json;

namespace Obretec.Synchro.Model
{
    public class SharedInfo : IEquatable<SharedInfo>
    {
        /// <summary>
        /// A new empty instance on each access.
        /// </summary>
        public static SharedInfo Empty => new SharedInfo (new List<MachineInfo>(), new List<string>());



        public SharedInfo (IEnumerable<MachineInfo> machines, IEnumerable<string> userEmails)
        {
            Machines = machines.ToImmutableList<MachineInfo>();
            UserEmails = userEmails.ToImmutableList<string>();
        }

        /// <summary>
        /// All folders of all machines, in machine order and then in each machine's date-range
        /// order; not serialized.
        /// </summary>
        [JsonIgnore]
        public IEnumerable<FolderInfo> Folders => Machines.SelectMany (x => x.Folders);

        public IReadOnlyList<MachineInfo> Machines { get; }
        public IReadOnlyList<string> UserEmails { get; }

        /// <summary>
        /// Null means keep the current list; lists are compared in order using MachineInfo and
        /// string equality.
        /// </summary>
        public SharedInfo With (IEnumerable<MachineInfo> machines = null, IEnumerable<string> usersEmail = null)
        {
            IEnumerable<MachineInfo> machinesN = machines ?? this.Machines;
            IEnumerable<string> emailsN = usersEmail ?? this.UserEmails;
            if (this.UserEmails.SequenceEqual(emailsN) && this.Machines.SequenceEqual(machinesN))
            {
                return this;
            }

            return new SharedInfo (machinesN, emailsN);
        }

        //Dans le cas ou on teste le cresus updater en local les folder id existe en doublon lorsque l'on veut mettre à jour les id.
        public SharedInfo SetMachineId (Guid machineId)
        {
            // Gives the first machine the new identifier and the local host name while keeping its
            // folders, and puts it at the front. Every other machine is kept unless it shares the
            // first machine's old identifier, in which case it is dropped.
            List<MachineInfo> newMachines = new();
            MachineInfo machine = this.Machines.FirstOrDefault();
            var newMachine = new MachineInfo (machineId, machine.Folders);
            newMachines.Add (newMachine);
            newMachines.AddRange (this.Machines.Where (m => m.MachineId != machine.MachineId));
            return this.With (newMachines);
        }

        /// <summary>
        /// Replaces the folder with the same Id only on machines that already hold it, so this
        /// never adds a folder. The replacement is sorted back into place by date range inside each
        /// machine.
        /// </summary>
        public SharedInfo UpdateFolders (FolderInfo newFolder)
        {
            List<MachineInfo> machines = new List<MachineInfo>();
            foreach (MachineInfo machine in this.Machines)
            {
                var newFolders = new List<FolderInfo>();

                IEnumerable<FolderInfo> oldFolders = machine.Folders.Where (f => f.Id != newFolder.Id);
                newFolders.AddRange (oldFolders);

                if (machine.Folders.Where (f => f.Id == newFolder.Id).Any())
                {
                    newFolders.Add (newFolder);
                }

                MachineInfo newMachine = machine.With (newFolders);
                machines.Add (newMachine);
            }
            return With (machines);
        }

        /// <summary>
        /// Drops every folder with the given Id from all machines.
        /// </summary>
        public SharedInfo RemoveFolders (FolderInfo oldFolder)
        {
            List<MachineInfo> machines = new List<MachineInfo>();
            foreach (MachineInfo machine in this.Machines)
            {
                var newFolders = new List<FolderInfo>();

                IEnumerable<FolderInfo> oldFolders = machine.Folders.Where (f => f.Id != oldFolder.Id);
                newFolders.AddRange (oldFolders);
                MachineInfo newMachine = machine.With (newFolders);
                machines.Add (newMachine);
            }
            return With (machines);
        }

        /// <summary>
        /// Appends the folder to the machine with the given identifier; when no machine has that
        /// identifier, nothing changes and this instance is returned.
        /// </summary>
        public SharedInfo AddFolder (FolderInfo newFolder, Guid machineId)
        {
            List<MachineInfo> newMachines = new List<MachineInfo>();
            foreach (MachineInfo m in this.Machines)
            {
                if (m.MachineId != machineId)
                {
                    newMachines.Add (m);
                }
                else
                {
                    List<FolderInfo> newFolders = m.Folders.ToList();
                    newFolders.Add (newFolder);
                    MachineInfo newMachine = m.With (newFolders);
                    newMachines.Add (newMachine);
                }
            }
            return With (newMachines);
        }


        /// <summary>
        /// Keeps the first folder of each Id on the given machine and moves that machine to the end
        /// of the list. The e-mail list is filtered by dropping blank entries and one fixed
        /// address. Unlike the other operations it always returns a new instance, even when nothing
        /// was removed.
        /// </summary>
        public SharedInfo RemoveDoubleFolders (Guid machineId)
        {
            var others = this.Machines.Where (m => m.MachineId != machineId);
            List<MachineInfo> newMachines = new List<MachineInfo>();
            newMachines.AddRange (others);
            MachineInfo current = this.Machines.Where (m => m.MachineId == machineId).FirstOrDefault();
            if (current != null)
            {
                IEnumerable<FolderInfo> foldersWoutDouble = current.Folders.Distinct<FolderInfo> (FolderComparer.Instance);
                MachineInfo newCurrent = new MachineInfo (current.MachineId, foldersWoutDouble, current.HostName);
                newMachines.Add (newCurrent);
            }
            var noQuanotraUser = this.UserEmails.Where (u => u != "support.user@vendor.example" && !string.IsNullOrWhiteSpace(u));
            var newSharedInfo = new SharedInfo (newMachines, noQuanotraUser);
            return newSharedInfo;
        }

        /// <summary>
        /// Replaces the machine with the same identifier, or adds it when absent; in both cases it
        /// ends up last.
        /// </summary>
        public SharedInfo UpdateMachine (MachineInfo newMachine)
        {
            List<MachineInfo> newMachines = new List<MachineInfo>();
            IEnumerable<MachineInfo> otherMachines = this.Machines.Where (m => m.MachineId != newMachine.MachineId);
            newMachines.AddRange (otherMachines);
            newMachines.Add (newMachine);
            return this.With (newMachines);
        }

        public override bool Equals (object obj)
        {
            var other = obj as SharedInfo;
            if (other == null)
            {
                return false;
            }
            else
            {
                return Equals (other);
            }
        }

        /// <summary>
        /// Hashes the lists item by item, machines in identifier order as Equals compares them, so
        /// equal instances built from distinct lists hash alike.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(ItemHash.Of(this.Machines.OrderBy (m => m.MachineId)), ItemHash.Of(UserEmails));

        /// <summary>
        /// Machines are matched after sorting by MachineId, so their order does not matter, while
        /// e-mails must match in order.
        /// </summary>
        public bool Equals (SharedInfo other)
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
                var m1 = this.Machines.OrderBy (m => m.MachineId);
                var m2 = other.Machines.OrderBy (m => m.MachineId);

                return
                    Enumerable.SequenceEqual (m1, m2)
                    && this.UserEmails.SequenceEqual (other.UserEmails);
            }
        }

        /// <summary>
        /// Each machine's text, followed by a newline.
        /// </summary>
        public override string ToString()
        {
            string s = "";
            foreach (MachineInfo f in Machines)
            {
                s = s + f + "\n";
            }
            return s;
        }
    }
}
