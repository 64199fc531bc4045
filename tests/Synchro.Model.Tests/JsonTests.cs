/*
 * Round-trips a fully populated mandate through Json.NET, reading back with the date range
 * converter. Checks that the shared data comes back equal and that enums are written by name.
 */
using System;
using Newtonsoft.Json;
using Obretec.Synchro.Model;
using Xunit;

namespace Synchro.Model.Tests
{
    public class JsonTests
    {
        [Fact]
        public void MandateGoesThroughJsonAndBack()
        {
            // Both entry lists and a non-default state are filled, so they take part in the
            // comparison after reading back.
            var file = new FileInfo("Compta (01-01-2023 ~ 31-12-2023).ecc", 42, Guid.NewGuid(), 3,
                new[] { new EccInfo(new DateTime(2023, 5, 1), 1, 10, 2) }, new[] { new EccInfo(version: 1) }, 5, 1, FileStatus.Pending, 2);
            var folder = new FolderInfo(ProcessorType.Fac, "/data", new[] { file }, "Compta", "f1", "p1", DateRange.GenerateDate(2023), archived: true);
            var shared = new SharedInfo(new[] { new MachineInfo(Guid.NewGuid(), new[] { folder }, "host") }, new[] { "anna@example.com" });
            var mandate = new MandateInfo(new ConnectionInfo("bucket", "https://sync.example", "key"), shared, "id-1", "Compta", "desc", MandateType.Shared);

            string json = JsonConvert.SerializeObject(mandate);
            MandateInfo read = JsonConvert.DeserializeObject<MandateInfo>(json, new JsonConvertDateRange());

            Assert.Equal(mandate.Shared, read.Shared);
            Assert.Equal("https://sync.example", read.Uri);
            // Enum values appear as their names, "Shared", "Fac" and "Pending", not as numbers.
            Assert.Contains("\"Type\":\"Shared\"", json);
            Assert.Contains("\"ProcessorType\":\"Fac\"", json);
            Assert.Contains("\"FileState\":\"Pending\"", json);
        }
    }
}
