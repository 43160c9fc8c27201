/*
 * Declares downloading content as a named file with a given extension, from either FileData or a
 * string.
 */
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Interop;

public interface IDownloaderInterop
{
    Task DownloadFile(FileData fileData, string fileName, FileExtensionName extension);

    Task DownloadFile(string fileString, string fileName, FileExtensionName extension);
}
