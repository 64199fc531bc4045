/*
 * Implements the file-system abstraction over the local disk, where the factory hands out one
 * reader or writer per path and each holds only that path until used. Reading loads every line at
 * once and falls back to UTF-8. A writer opens its stream on the first WriteLines call, which
 * truncates the file. Later WriteLines calls keep appending to that stream until FlushAndClose
 * releases it. After that, the next WriteLines call starts the file over.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace Quanotra.Synchro.Utility.IO.Model.FileSystem
{
    /// <summary>
    /// The file system of the local disk, through System.IO.
    /// </summary>
    public class LocalFileSystem : IFileSystem
    {
        /// <summary>
        /// The user's local application data folder, created when it does not exist yet.
        /// </summary>
        public string GetLocalAppDataPath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
        }

        public IFileReader CreateReader(string path)
        {
            return new LocalFileReader(path);
        }

        public IFileWriter CreateWriter(string path)
        {
            return new LocalFileWriter(path);
        }
    }

    internal class LocalFileReader : IFileReader
    {
        private readonly string path;

        public LocalFileReader(string path)
        {
            this.path = path;
        }

        public async Task<IEnumerable<string>> ReadLines(Encoding encoding)
        {
            // The whole file is read into memory. A missing file surfaces as the exception
            // File.ReadAllLinesAsync raises when the task is awaited.
            return await File.ReadAllLinesAsync(this.path, encoding ?? Encoding.UTF8).ConfigureAwait(false);
        }
    }

    internal class LocalFileWriter : IFileWriter
    {
        private readonly string path;
        /// <summary>
        /// Null before the first WriteLines and again after FlushAndClose. It is the only state
        /// shared between those two methods.
        /// </summary>
        private StreamWriter writer;

        public LocalFileWriter(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// Creates the file's folder when it is missing, then replaces the file with the lines.
        /// </summary>
        public async Task WriteLines(IEnumerable<string> lines, bool autoFlush, Encoding encoding)
        {
            if (this.writer == null)
            {
                // GetFullPath is applied first so that a bare file name still yields a folder (the
                // current directory). Otherwise GetDirectoryName would return an empty string,
                // which CreateDirectory rejects.
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(this.path)));
                // Passing false for append truncates an existing file, and the default encoding is
                // UTF-8 without a byte order mark. The encoding given to later calls is ignored
                // because the stream already exists by then.
                this.writer = new StreamWriter(this.path, false, encoding ?? new UTF8Encoding(false));
            }
            // Set on every call, so the latest call decides whether each line is flushed as soon
            // as it is written.
            this.writer.AutoFlush = autoFlush;
            foreach (string line in lines)
            {
                await this.writer.WriteLineAsync(line).ConfigureAwait(false);
            }
        }

        public async Task FlushAndClose()
        {
            if (this.writer != null)
            {
                await this.writer.FlushAsync().ConfigureAwait(false);
                this.writer.Dispose();
                this.writer = null;
            }
        }
    }
}
