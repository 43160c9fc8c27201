/*
 * Holds file content as a Base64 string built from a stream or byte array; a null source leaves
 * File null.
 */
namespace PRIVETEC.Shared.Models;

public class FileData
{
    public FileData()
    {
    }

    public FileData(Stream fileStream)
    {
        if (fileStream == null) return;

        using MemoryStream memoryStream = new MemoryStream();
        // Copies from the stream's current position to its end; the stream is not disposed here.
        fileStream.CopyTo(memoryStream);

        byte[] bytes = memoryStream.ToArray();
        File = Convert.ToBase64String(bytes);
    }

    public FileData(byte[] fileBytes)
    {
        if (fileBytes == null) return;

        File = Convert.ToBase64String(fileBytes);
    }

    public string File { get; set; }
}
