using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;

namespace Quanotra.Synchro.Utility.IO.Model.FileSystem
{
    /// <summary>
    /// Reads one file; a null encoding means UTF-8.
    /// </summary>
    public interface IFileReader
    {
        Task<IEnumerable<string>> ReadLines(Encoding encoding);
    }
}
