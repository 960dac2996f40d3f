/*
 * Downloads an image over HTTP and turns its bytes into an Eto image. It returns an empty option
 * for a relative URI, a failed request, or any exception raised while reading or parsing. The
 * response stream is read into a byte array no longer than the given size, and the parsing step is
 * handed to the GUI thread executor. Once a request succeeds, its stream is disposed on every
 * path, whether parsing succeeds, throws or yields nothing.
 */
using System.Net.Http;
using System.Net.Mime;
using System.Threading.Tasks;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Network;
using Zenranix.Modeler.Utility.Network.Rest;
using Zenranix.Modeler.Utility.Rest;
using static Zenranix.Modeler.Utility.Validate;

namespace Zenranix.Modeler.Rest
{
    public class ImageDownloadClient : GenericHttpClient, IImageDownloadClient
    {
        private readonly IGuiThreadExecutor guiThreadExecutor;
        private readonly IImageParser imageParser;

        public ImageDownloadClient(string userAgent, ProxySettings proxySettings, IHttpClientFactory httpClientFactory, IWebProxyManager webProxyManager, IGuiThreadExecutor guiThreadExecutor, IImageParser imageParser)
        : base("Image hosting", userAgent, proxySettings, httpClientFactory, webProxyManager)
        {
            this.guiThreadExecutor = guiThreadExecutor;
            this.imageParser = imageParser;
        }

        public async Task<Option<Image>> DownloadImageAsync(System.Uri imageUri, long maxImageSize)
        {
            // The size cap has to be positive, so zero or a negative value fails this argument
            // check before any request is sent.
            Argument(maxImageSize > 0, "The maximum image size must be specified.");

            // A relative URI can't be requested alone, so it gives no image instead of an error.
            if (!imageUri.IsAbsoluteUri)
            {
                return Option.None;
            }

            Result<global::System.IO.Stream> streamResult = await RequestFileAsync(imageUri, GetHeaders()).ConfigureAwait(false);

            if (streamResult.Failed)
            {
                return Option.None;
            }

            try
            {
                // Any exception from reading the bytes or parsing them is caught below and
                // reported as no image, so callers only ever see an empty option on failure.
                return await GetImageFromStreamAsync(streamResult.Value, maxImageSize).ConfigureAwait(false);
            }
            catch
            {
                return Option.None;
            }
            finally
            {
                streamResult.Value.Dispose();
            }
        }

        private async Task<Option<Image>> GetImageFromStreamAsync(global::System.IO.Stream inputStream, long maxImageSize)
        {
            byte[] bytes = await RestServiceUtil.ToByteArrayAsync(inputStream, maxImageSize).ConfigureAwait(false);

            // The parser call is queued on the GUI thread executor and its result is awaited here,
            // so parsing never runs on the download thread.
            return await guiThreadExecutor.ExecuteAsyncAsTask(
                () => this.imageParser.Parse(bytes)
            ).ConfigureAwait(false);
        }
    }
}
