/*
 * Checks how EcxInfo builds its backup pattern from its type and the title of the long file name,
 * which is the part before the bracketed date range. Also checks that copies made by UpdatePath
 * and UpdateStatus keep or carry that pattern.
 */
using Obretec.Synchro.Model;
using Quanotra.Synchro.Model;
using Xunit;

namespace Synchro.Model.Tests
{
    public class EcxInfoTests
    {
        private const string LongFile = "/data/Compta (01-01-2023 ~ 31-12-2023).salx";

        [Theory]
        [InlineData(EcxType.ecs, "#BACKUP\tCompta|%1.salx|%1.ecs/n")]
        [InlineData(EcxType.ecb, "#BACKUP\tCompta|%1.crb|%1.ecb/n")]
        [InlineData(EcxType.ecx, "#BACKUP\tCompta|%1.crx|%1.ecx/n")]
        [InlineData(EcxType.ecc, null)]
        public void BackupFromTheTitleOfLongFile(EcxType type, string backup)
        {
            // For "Compta (01-01-2023 ~ 31-12-2023).salx" the title is "Compta", so type ecs gives
            // "#BACKUP\tCompta|%1.salx|%1.ecs/n". Type ecc gives no backup at all.
            Assert.Equal(backup, new EcxInfo(type, "/data/x", LongFile, DateRange.GenerateDate(2023), "").Backup);
        }

        [Fact]
        public void FacBackupAndCopiesCarryThePattern()
        {
            var ecx = new EcxInfo(EcxType.ecf, "/data/x", LongFile, DateRange.GenerateDate(2023), "");
            Assert.StartsWith("#BACKUP\tCompta|%1.fac|", ecx.Backup);

            EcxInfo moved = new EcxInfo(EcxType.ecs, "/data/x", LongFile, DateRange.GenerateDate(2023), "").UpdatePath("/data/y");
            Assert.Equal("/data/y", moved.Path);
            Assert.Equal("#BACKUP\tCompta|%1.salx|%1.ecs/n", moved.Backup);

            // A backup passed in explicitly survives UpdateStatus unchanged instead of being
            // rebuilt from the file name.
            EcxInfo pending = new EcxInfo(EcxType.ecs, "/data/x", LongFile, default, "", backup: "custom").UpdateStatus(FileStatus.Pending);
            Assert.Equal(FileStatus.Pending, pending.Status);
            Assert.Equal("custom", pending.Backup);
        }
    }
}
