namespace Quanotra.Synchro.Utility.IO.Model.FileSystem
{
    /// <summary>
    /// Access to a file system: where local application data lives, and readers and writers for
    /// its files.
    /// </summary>
    public interface IFileSystem
    {
        string GetLocalAppDataPath();
        IFileReader CreateReader(string path);
        IFileWriter CreateWriter(string path);
    }
}
