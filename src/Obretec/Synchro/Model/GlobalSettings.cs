/*
 * Keeps a per-machine identifier in a settings file inside a folder named Quanotra under the local
 * application data path. Load reads the identifier from that file, or creates and writes a new one
 * when the file is absent. Either way it stores the result in MachineGuid, which stays Guid.Empty
 * until Load has run.
 */
using Quanotra.Synchro.Utility.IO.Model.FileSystem;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Obretec.Synchro.Model
{
    public class GlobalSettings
    {

        private readonly string Path;
        private readonly IFileSystem FileSystem;
        public GlobalSettings(string localAppData, IFileSystem fileSystem)
        {
            string dir = System.IO.Path.Combine(localAppData, "Quanotra");
            this.Path = System.IO.Path.Combine(dir, "CresusUpdater (global).settings");
            this.FileSystem = fileSystem;
        }



        private Guid machineGuid;
        public Guid MachineGuid => this.machineGuid;

        /// <summary>
        /// Any failure ends in a fresh random identifier that is kept only in memory, so a later
        /// run may see a different one. A failed save also replaces the identifier it tried to
        /// write.
        /// </summary>
        public async Task<Guid> Load()
        {
            string prefix = "machine:";
            try
            {
                if (File.Exists(this.Path))
                {
                    Guid guid = await LoadMachineId(prefix, this.Path).ConfigureAwait(false);
                    this.machineGuid = guid;
                }
                else
                {
                    this.machineGuid = Guid.NewGuid();
                    try
                    {
                        await SaveMachineId(prefix, this.Path).ConfigureAwait(false);
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine(">>>>>>> Exception on save global settings: " + e.Message);
                        this.machineGuid = Guid.NewGuid();
                    }                   
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(">>>>>>> Exception on loadOrSave global settings: " + e.Message);
                this.machineGuid = Guid.NewGuid();
            }
            return this.machineGuid;
        }

        async Task SaveMachineId(string prefix, string path)
        {
            List<string> lines = new List<string>();
            // Writes one line made of the prefix followed by the identifier in its default
            // hyphenated form.
            lines.Add ($"{prefix}{this.machineGuid}");
            IFileWriter fileWriter = this.FileSystem.CreateWriter (path);
            try
            {
                await fileWriter.WriteLines (lines, autoFlush: false, encoding: null).ConfigureAwait(false);
            }
            finally
            {
                // Runs even when writing fails, so the writer is flushed and closed before the
                // exception leaves.
                await fileWriter.FlushAndClose().ConfigureAwait(false);
            }
            // Clears read-only and other attributes on the written file.
            File.SetAttributes (path, FileAttributes.Normal);
        }

        /// <summary>
        /// Uses the first line starting with the prefix; a file without such a line yields a new
        /// identifier that is not saved. A malformed value throws from the Guid constructor, and
        /// Load catches it.
        /// </summary>
        async Task<Guid> LoadMachineId(string prefix, string path)
        {
            IFileReader fileReader = this.FileSystem.CreateReader (path);
            IEnumerable<string> lines = await fileReader.ReadLines (encoding: null).ConfigureAwait(false);
            string? idLine = lines.Where (l => l.StartsWith (prefix)).FirstOrDefault ();
            if (idLine != null)
            {
                return new Guid (idLine.Substring (prefix.Length));
            }
            Trace.WriteLine(">>>>>>> Inconsistent global settings file");
            return Guid.NewGuid();
        }
    }
}
