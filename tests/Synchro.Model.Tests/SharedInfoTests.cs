/*
 * Checks SharedInfo's folder and machine operations on a fixture of two machines, where A holds
 * folder x and B holds x and y. Each operation returns a new SharedInfo. The tests compare sorted
 * folder ids per machine, so they pin which folders change but not their order, except where
 * machine order itself is asserted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obretec.Synchro.Model;
using Xunit;

namespace Synchro.Model.Tests
{
    public class SharedInfoTests
    {
        private static readonly Guid MachineA = Guid.NewGuid();
        private static readonly Guid MachineB = Guid.NewGuid();

        private static FolderInfo Folder(string id, string path = "/data")
        {
            return new FolderInfo(ProcessorType.Cre, path, new List<FileInfo>(), "Compta", id);
        }

        private static SharedInfo Shared()
        {
            return new SharedInfo(
                new[] { new MachineInfo(MachineA, new[] { Folder("x") }, "a"), new MachineInfo(MachineB, new[] { Folder("x"), Folder("y") }, "b") },
                new[] { "anna@example.com" });
        }

        /// <summary>
        /// Sorting the ids keeps the assertions independent of the folder order each operation
        /// produces.
        /// </summary>
        private static IEnumerable<string> Ids(SharedInfo shared, Guid machineId)
        {
            return shared.Machines.Single(m => m.MachineId == machineId).Folders.Select(f => f.Id).OrderBy(id => id);
        }

        [Fact]
        public void AddFolderChangesOnlyTheNamedMachine()
        {
            SharedInfo shared = Shared().AddFolder(Folder("z"), MachineB);

            Assert.Equal(new[] { "x" }, Ids(shared, MachineA));
            // Only the machine with the given id receives the folder, and A keeps just x.
            Assert.Equal(new[] { "x", "y", "z" }, Ids(shared, MachineB));
        }

        [Fact]
        public void UpdateAndRemoveFoldersById()
        {
            // Replacement matches on folder id and touches only machines that hold that id, so y
            // on B takes the new path and A is untouched.
            SharedInfo updated = Shared().UpdateFolders(Folder("y", "/moved"));
            Assert.Equal(new[] { "x" }, Ids(updated, MachineA));
            Assert.Equal("/moved", updated.Machines.Single(m => m.MachineId == MachineB).Folders.Single(f => f.Id == "y").Path);

            SharedInfo removed = Shared().RemoveFolders(Folder("x"));
            Assert.Empty(Ids(removed, MachineA));
            // Removal by id takes x from every machine here that holds it, which leaves A with no
            // folders.
            Assert.Equal(new[] { "y" }, Ids(removed, MachineB));
        }

        [Fact]
        public void SetMachineIdRenamesTheFirstMachine()
        {
            Guid newId = Guid.NewGuid();
            // Only the first machine in the list gets the new id and keeps its folders, while B
            // keeps its id.
            SharedInfo shared = Shared().SetMachineId(newId);

            Assert.Equal(new[] { newId, MachineB }, shared.Machines.Select(m => m.MachineId));
            Assert.Equal(new[] { "x" }, Ids(shared, newId));
        }

        [Fact]
        public void UpdateMachineReplacesOrAppendsAndPutsItLast()
        {
            var newA = new MachineInfo(MachineA, new[] { Folder("w") }, "a");
            SharedInfo replaced = Shared().UpdateMachine(newA);
            // An existing machine with the same id is taken out and its replacement appended, so A
            // moves behind B and holds only folder w.
            Assert.Equal(new[] { MachineB, MachineA }, replaced.Machines.Select(m => m.MachineId));
            Assert.Equal(new[] { "w" }, Ids(replaced, MachineA));

            var other = new MachineInfo(Guid.NewGuid(), new FolderInfo[0], "c");
            // An unknown id is appended after the existing machines.
            Assert.Equal(new[] { MachineA, MachineB, other.MachineId }, Shared().UpdateMachine(other).Machines.Select(m => m.MachineId));
        }

        [Fact]
        public void RemoveDoubleFoldersDropsDuplicatesAndFiltersEmails()
        {
            var shared = new SharedInfo(
                new[] { new MachineInfo(MachineA, new[] { Folder("x"), Folder("x"), Folder("y") }, "a"), new MachineInfo(MachineB, new[] { Folder("x"), Folder("x") }, "b") },
                new[] { "anna@example.com", " ", "support.user@vendor.example", "" });

            // Duplicate folder ids are removed only on the named machine, which then moves to the
            // end. B keeps both of its x entries.
            SharedInfo cleaned = shared.RemoveDoubleFolders(MachineA);

            Assert.Equal(new[] { MachineB, MachineA }, cleaned.Machines.Select(m => m.MachineId));
            Assert.Equal(new[] { "x", "y" }, Ids(cleaned, MachineA));
            Assert.Equal(new[] { "x", "x" }, Ids(cleaned, MachineB));
            // Only the first address survives the filtering: the blank, whitespace-only and
            // support addresses are dropped.
            Assert.Equal(new[] { "anna@example.com" }, cleaned.UserEmails);
        }

        [Fact]
        public void EqualsIgnoresMachineOrderButNotEmailOrder()
        {
            SharedInfo shared = Shared();
            // Machine order is ignored by both equality and the hash code, while email order still
            // counts.
            Assert.Equal(shared, new SharedInfo(shared.Machines.Reverse(), shared.UserEmails));
            Assert.Equal(shared.GetHashCode(), new SharedInfo(shared.Machines.Reverse(), shared.UserEmails).GetHashCode());
            Assert.NotEqual(
                new SharedInfo(shared.Machines, new[] { "a@example.com", "b@example.com" }),
                new SharedInfo(shared.Machines, new[] { "b@example.com", "a@example.com" }));
        }
    }
}
