/*
 * Fetches an image from a URI asynchronously under a size limit. The Option result makes absence a
 * normal outcome.
 */
using System;
using System.Threading.Tasks;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Rest
{
    public interface IImageDownloadClient
    {
        Task<Option<Image>> DownloadImageAsync(Uri imageUri, long maxImageSize);
    }
}
