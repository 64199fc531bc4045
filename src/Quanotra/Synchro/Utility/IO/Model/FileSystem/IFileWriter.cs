using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;

namespace Quanotra.Synchro.Utility.IO.Model.FileSystem
{
    /// <summary>
    /// Writes one file; a null encoding means UTF-8. FlushAndClose ends the writing.
    /// </summary>
    public interface IFileWriter
    {
        Task WriteLines(IEnumerable<string> lines, bool autoFlush, Encoding encoding);
        Task FlushAndClose();
    }
}
