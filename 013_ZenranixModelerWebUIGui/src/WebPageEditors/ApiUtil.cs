/*
 * Shared helpers for the page editor's web API. They serialize objects to JSON with camel-cased
 * property names and dictionary keys, and they guess an image MIME type from raw bytes.
 * DetectContentType checks fixed leading-byte signatures first, in PNG, GIF, JPEG order. Only when
 * none of these match does it fall back to a full SVG parse.
 */
using System.IO;
using System.Xml;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zenranix.Modeler.WebUI.Gui.WebPageEditors
{
    public static class ApiUtil
    {
        /// <summary>
        /// CamelCase with ProcessDictionaryKeys set, so a property FirstError is written as
        /// firstError and dictionary keys are camel-cased as well.
        /// </summary>
        private static readonly DefaultContractResolver DefaultContractResolver = new DefaultContractResolver { NamingStrategy = new CamelCaseNamingStrategy { ProcessDictionaryKeys = true } };

        private static readonly JsonSerializerSettings jsonSerializerSettings = new JsonSerializerSettings { ContractResolver = DefaultContractResolver };

        private static readonly byte[] pngMagicBytes = new byte[] { 0x89, 0x50, 0x4E, 0x47 }; // PNG

        private static readonly byte[] gifMagicBytes = new byte[] { 0x47, 0x49, 0x46 }; // GIF

        private static readonly byte[] jpgMagicBytes = new byte[] { 0xFF, 0xD8, 0xFF }; // JPG and JPEG

        public static string SerializeObject(object obj) => JsonConvert.SerializeObject(obj, jsonSerializerSettings);

        /// <summary>
        /// Returns null when no format matches. Data must not be null, since the signature check
        /// reads its Length first.
        /// </summary>
        public static string DetectContentType(byte[] data)
        {
            if (MatchesMagicBytes(data, pngMagicBytes))
                return "image/png";

            if (MatchesMagicBytes(data, gifMagicBytes))
                return "image/gif";

            if (MatchesMagicBytes(data, jpgMagicBytes))
                return "image/jpeg";

            if (IsSvg(data))
                return "image/svg+xml";

            return null;
        }

        /// <summary>
        /// Only XmlException counts as not-SVG; any other exception thrown by the parser reaches
        /// the caller.
        /// </summary>
        private static bool IsSvg(byte[] data)
        {
            using (var stream = new MemoryStream(data))
            {
                try
                {
                    Svg.SvgDocument.Open<Svg.SvgDocument>(stream);
                    return true;
                }
                catch(XmlException)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Compares only the prefix; input shorter than the signature can never match.
        /// </summary>
        private static bool MatchesMagicBytes(byte[] data, byte[] magicBytes)
        {
            if (data.Length < magicBytes.Length)
                return false;
            
            for (var i = 0; i < magicBytes.Length; i++)
            {
                if (data[i] != magicBytes[i])
                    return false;
            }

            return true;
        }
    }
}
