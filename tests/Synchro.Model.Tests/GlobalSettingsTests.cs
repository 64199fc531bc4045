/*
 * Runs GlobalSettings against a fresh temporary folder on the real disk, which Dispose deletes
 * again. Checks how the machine id is created, stored and read back.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Obretec.Synchro.Model;
using Quanotra.Synchro.Utility.IO.Model.FileSystem;
using Xunit;

namespace Synchro.Model.Tests
{
    public class GlobalSettingsTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private string SettingsPath => Path.Combine(this.folder, "Quanotra", "CresusUpdater (global).settings");

        public void Dispose()
        {
            if (Directory.Exists(this.folder))
            {
                Directory.Delete(this.folder, true);
            }
        }

        [Fact]
        public async Task MachineIdIsWrittenThenLoadedAgain()
        {
            Guid first = await new GlobalSettings(this.folder, new LocalFileSystem()).Load();

            Assert.NotEqual(Guid.Empty, first);
            // The settings file has a fixed subfolder and name under the given folder and holds
            // the id on a "machine:" line.
            Assert.Contains("machine:" + first, File.ReadAllLines(this.SettingsPath));
            // A second instance reading the same folder returns the stored id instead of creating
            // a new one.
            Assert.Equal(first, await new GlobalSettings(this.folder, new LocalFileSystem()).Load());
        }

        [Fact]
        public async Task MalformedMachineLineGivesAGuidWithoutThrowing()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(this.SettingsPath));
            File.WriteAllText(this.SettingsPath, "machine:not-a-guid\n");

            Guid guid = await new GlobalSettings(this.folder, new LocalFileSystem()).Load();

            // An unparsable id line yields a non-empty Guid rather than an exception.
            Assert.NotEqual(Guid.Empty, guid);
        }
    }
}
