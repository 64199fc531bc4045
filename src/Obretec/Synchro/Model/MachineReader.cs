/*
 * Supplies the machine identifier from a GlobalSettings built on the file system's local
 * application data path, loading it once during construction.
 */
using Quanotra.Synchro.Utility.IO.Model.FileSystem;
using System;
using System.Threading.Tasks;

namespace Obretec.Synchro.Model
{
    public class MachineReader : IMachineReader
    {
        private readonly GlobalSettings globalSettings;
        public MachineReader(IFileSystem fileSystem)
        {
            if (fileSystem == null)
            {
                throw new ArgumentNullException("fileSystem");
            }
            string appData = fileSystem.GetLocalAppDataPath();
            this.globalSettings = new GlobalSettings(appData, fileSystem);
            // Blocks until the identifier is loaded, so MachineId can be read right after
            // construction.
            this.GetMachineId().Wait();
        }

        public Guid MachineId
        {
            get
            {
                if (this.globalSettings.MachineGuid == Guid.Empty)
                {
                    throw new Exception("MachineId is empty; did you call GetMachineId() before?");
                }

                return this.globalSettings.MachineGuid;
            }
        }

        /// <summary>
        /// Loads only while the identifier is still empty; later calls return the stored value.
        /// </summary>
        public async Task<Guid> GetMachineId()
        {
            if (this.globalSettings.MachineGuid == Guid.Empty)
            {
                // Runs Load on the thread pool, so the constructor's blocking Wait does not depend
                // on the caller's synchronization context.
                await Task.Run(async () => await globalSettings.Load().ConfigureAwait(false)).ConfigureAwait(false);
            }
            return this.globalSettings.MachineGuid;
        }
    }
}
