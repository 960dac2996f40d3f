// Adapter: MxWebServerExtension calls MimeTypeMap.GetMimeType(extension) in namespace MimeTypes;
// the served package MimeTypes compiles its lookup table into this assembly as
// Zenranix.DatabaseConnector.Extension.MimeTypes, which does the work.
namespace MimeTypes
{
    internal static class MimeTypeMap
    {
        public static string GetMimeType(string aExtension)
        {
            return Zenranix.DatabaseConnector.Extension.MimeTypes.GetMimeType(aExtension);
        }
    }
}
