/*
 * Declares platform download services: reading data, downloading a file from a URI, and opening a
 * stored file.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace QUABETO.Beneficiary
{
    public interface IDownload
    {
        string GetData();
        Task<List<bool>> DownloadFile(string requestURI, string FileName, bool ForceDownload, string DownloadFileName, string FileType);
        Task<bool> OpenFile(string fileName);
    }
}
