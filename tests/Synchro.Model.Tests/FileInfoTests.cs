/*
 * Covers FileInfo's copy-on-change behaviour, pruning of add and remove entries by version,
 * version increment, the .tcc check and value equality.
 */
using System.Collections.Generic;
using Obretec.Synchro.Model;
using Xunit;

namespace Synchro.Model.Tests
{
    public class FileInfoTests
    {
        [Fact]
        public void WithReturnsSameInstanceOrChangedCopy()
        {
            var file = new FileInfo("Compta.ecc", 7, version: 3);
            // With returns the very same instance when every given value equals the current one,
            // so a reference comparison tells whether anything changed.
            Assert.Same(file, file.With(itemName: "Compta.ecc", crc32: 7, version: 3));

            FileInfo changed = file.With(crc32: 8, status: FileStatus.Pending);
            Assert.Equal(8u, changed.Crc32);
            Assert.Equal(FileStatus.Pending, changed.FileState);
            Assert.Equal("Compta.ecc", changed.ItemName);
            // The original is left unchanged and keeps checksum 7.
            Assert.Equal(7u, file.Crc32);
        }

        [Fact]
        public void RemoveEntriesByVersionKeepsNewerEntries()
        {
            var file = new FileInfo("Compta.ecc", 0,
                addEntries: new List<EccInfo> { new EccInfo(version: 1), new EccInfo(version: 2), new EccInfo(version: 3) },
                removeEntries: new List<EccInfo> { new EccInfo(version: 2) },
                filestate: FileStatus.Pending);

            // Entries at or below version 2 are dropped from both lists. Because an entry is still
            // left, the state stays Pending.
            FileInfo kept = file.RemoveEntriesByVersion(2);
            Assert.Equal(new[] { new EccInfo(version: 3) }, kept.AddEntries);
            Assert.Empty(kept.RemoveEntries);
            Assert.Equal(FileStatus.Pending, kept.FileState);

            FileInfo none = file.RemoveEntriesByVersion(3);
            Assert.False(none.HasEntries());
            // Once no entries remain, the state turns to Done.
            Assert.Equal(FileStatus.Done, none.FileState);
        }

        [Fact]
        public void IncrementVersionIsTccAndEquals()
        {
            var file = new FileInfo("Compta.TCC", 5, version: 1);
            Assert.Equal(2, file.IncrementVersion().Version);
            Assert.True(file.IsTcc());
            // The extension is matched without regard to case, so "Compta.TCC" counts, while a
            // name without an extension does not.
            Assert.False(new FileInfo("Compta", 5).IsTcc());
            // Equality ignores case in the item name but includes the checksum.
            Assert.Equal(new FileInfo("compta.tcc", 5, version: 1), file);
            Assert.NotEqual(new FileInfo("compta.tcc", 6, version: 1), file);
        }
    }
}
