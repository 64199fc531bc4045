/*
 * Pins how a path maps to its main file and to the date range in its bracketed suffix.
 */
using Obretec.Synchro.Model;
using Xunit;

namespace Synchro.Model.Tests
{
    public class FileInfoManagerTests
    {
        [Theory]
        [InlineData("/data/Compta (01-01-2023 ~ 31-12-2023).ecf", "/data/Compta.fac")]
        [InlineData("/data/Ventes (01-01-2023 ~ 31-12-2023).ecs", "/data/Ventes.salx")]
        [InlineData("/data/Compta.cre", "/data/Compta.cre")]
        [InlineData("/data/Compta.ecf", "")]
        [InlineData("/data/Compta (01-01-2023 ~ 31-12-2023).txt", "")]
        public void ExtractMainFile(string path, string mainFile)
        {
            // An .ecf long file maps to its title with .fac, and an .ecs long file to .salx. A
            // .cre path returns itself. An .ecf name without a range, or an unknown extension with
            // one, gives an empty string.
            Assert.Equal(mainFile, FileInfoManager.ExtractMainFile(path));
        }

        [Fact]
        public void ExtractLongFileRange()
        {
            Assert.Equal(new DateRange(new Date(2023, 2, 1), new Date(2024, 1, 31)), FileInfoManager.ExtractLongFileRange("Compta (01-02-2023 ~ 31-01-2024).ecc"));
            // FileInfo fills its DateRange from the item name the same way, here 1 February 2023
            // to 31 January 2024.
            Assert.Equal(new DateRange(new Date(2023, 2, 1), new Date(2024, 1, 31)), new FileInfo("Compta (01-02-2023 ~ 31-01-2024).ecc", 0).DateRange);
            // A name without the bracketed range gives the default DateRange.
            Assert.Equal(new DateRange(), FileInfoManager.ExtractLongFileRange("Compta.ecc"));
        }
    }
}
