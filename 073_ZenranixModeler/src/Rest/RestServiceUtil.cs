using System.IO;
using System.Threading.Tasks;

namespace Zenranix.Modeler.Rest
{
    /// <summary>
    /// Helpers for the bodies that the download clients fetch.
    /// </summary>
    internal static class RestServiceUtil
    {
        /// <summary>
        /// Reads the stream to its end, but no further than maxSize bytes: a longer body throws
        /// InvalidDataException. The caller keeps ownership of the stream.
        /// </summary>
        public static async Task<byte[]> ToByteArrayAsync(Stream stream, long maxSize)
        {
            using (var memoryStream = new MemoryStream())
            {
                var buffer = new byte[81920];
                int read;
                while ((read = await stream.ReadAsync(buffer, 0, buffer.Length).ConfigureAwait(false)) > 0)
                {
                    if (memoryStream.Length + read > maxSize)
                        throw new InvalidDataException($"The downloaded data is larger than {maxSize} bytes.");
                    memoryStream.Write(buffer, 0, read);
                }
                return memoryStream.ToArray();
            }
        }
    }
}
