// Called from DownloaderInterop.DownloadFile as "Downloader.exportBytesBase64": saves base64 contents
// under the given file name.
window.Downloader = {
    exportBytesBase64: function (fileName, bytesBase64) {
        const link = document.createElement("a");
        link.download = fileName;
        link.href = "data:application/octet-stream;base64," + bytesBase64;
        document.body.appendChild(link);
        link.click();
        document.body.removeChild(link);
    }
};
