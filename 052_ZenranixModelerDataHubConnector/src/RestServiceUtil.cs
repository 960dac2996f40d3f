using System.IO;
using System.Threading.Tasks;

namespace Zenranix.Modeler.DataHubConnector;

/// <summary>
/// Helpers for the bodies the catalog client downloads.
/// </summary>
internal static class RestServiceUtil
{
    /// <summary>
    /// Reads the stream to its end; the caller keeps ownership of the stream.
    /// </summary>
    public static async Task<byte[]> ToByteArrayAsync(Stream stream)
    {
        using (var memoryStream = new MemoryStream())
        {
            await stream.CopyToAsync(memoryStream).ConfigureAwait(false);
            return memoryStream.ToArray();
        }
    }
}
