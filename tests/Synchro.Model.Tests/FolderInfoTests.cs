/*
 * Exercises FolderInfo naming, the merging of file lists, archiving, comparer-based
 * de-duplication, MachineInfo folder ordering, and equal hashes for equal object graphs built
 * separately.
 */
using System;
using System.Linq;
using Obretec.Synchro.Model;
using Xunit;

namespace Synchro.Model.Tests
{
    public class FolderInfoTests
    {
        /// <summary>
        /// Every folder is titled "Compta" under "/data" and covers the whole given year. Only the
        /// id, year, processor type and files vary.
        /// </summary>
        private static FolderInfo Folder(string id, int year = 2023, ProcessorType type = ProcessorType.Fac, params FileInfo[] files)
        {
            return new FolderInfo(type, "/data", files, "Compta", id, dateRange: DateRange.GenerateDate(year));
        }

        [Fact]
        public void FullNameFromProcessorType()
        {
            Assert.Equal("Compta.fac", Folder("a").FullName);
            // Fac adds a .fac suffix to the title, while CreNmc has no mapping and throws
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => Folder("a", type: ProcessorType.CreNmc).FullName);
        }

        [Fact]
        public void UpdateFilesKeepsNewFilesAndOldOnesNotReplaced()
        {
            FolderInfo folder = Folder("a", files: new[] { new FileInfo("data.cre", 1), new FileInfo("other.cre", 2) });

            FolderInfo updated = folder.UpdateFiles(new[] { new FileInfo("Data.CRE", 3), new FileInfo("new.cre", 4) });

            // Item names match without regard to case, so "Data.CRE" (3) replaces "data.cre" (1).
            // New files come first, then old ones not replaced, giving 3, 4, 2.
            Assert.Equal(new uint[] { 3, 4, 2 }, updated.Files.Select(f => f.Crc32));
        }

        [Fact]
        public void ArchiveAndUnarchive()
        {
            FolderInfo archived = Folder("a").Archive();
            Assert.True(archived.Archived);
            Assert.False(archived.Unarchive().Archived);
            // Unarchiving gives a folder equal to one that was never archived.
            Assert.Equal(Folder("a"), archived.Unarchive());
        }

        [Fact]
        public void DistinctWithFolderComparerKeepsOneFolderAnId()
        {
            var folders = new[] { Folder("a", 2022), Folder("b"), Folder("a", 2024) };
            // The comparer matches on id alone, and Distinct keeps the first folder seen for each
            // id.
            Assert.Equal(new[] { "a", "b" }, folders.Distinct(FolderComparer.Instance).Select(f => f.Id));
        }

        [Fact]
        public void MachineKeepsFoldersNewestRangeFirst()
        {
            var machine = new MachineInfo(Guid.NewGuid(), new[] { Folder("a", 2022), Folder("b", 2023) }, "host");

            MachineInfo added = machine.AddFolder(Folder("c", 2024)).AddFolder(Folder("d", 2021));

            // Folders are kept sorted by range, newest first, whatever the insertion order: 2024,
            // 2023, 2022, 2021. AddFolder returns a new machine and leaves the original's list as
            // it was.
            Assert.Equal(new[] { "c", "b", "a", "d" }, added.Folders.Select(f => f.Id));
            Assert.Equal(new[] { "b", "a" }, machine.Folders.Select(f => f.Id));
        }

        [Fact]
        public void EqualFilesFoldersAndMachinesBuiltApartHashAlike()
        {
            Guid id = Guid.NewGuid();
            MachineInfo Machine() => new MachineInfo(id, new[] { Folder("a", files: new FileInfo("Compta.ecc", 1, addEntries: new[] { new EccInfo(version: 1) })) }, "host");
            MachineInfo a = Machine(), b = Machine();

            Assert.Equal(a.Folders[0].Files[0].GetHashCode(), b.Folders[0].Files[0].GetHashCode());
            Assert.Equal(a.Folders[0].GetHashCode(), b.Folders[0].GetHashCode());
            // List contents are hashed item by item, so two machines built separately with equal
            // contents collapse to one under Distinct.
            Assert.Single(new[] { a, b }.Distinct());
        }
    }
}
