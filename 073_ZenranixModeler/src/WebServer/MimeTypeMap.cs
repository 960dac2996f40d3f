// Adapter: the web server handlers call MimeTypeMap.GetMimeType(extension) in namespace MimeTypes;
// the served package MimeTypes compiles its lookup table into this assembly as
// Zenranix.Modeler.MimeTypes, which does the work.
namespace MimeTypes
{
    internal static class MimeTypeMap
    {
        public static string GetMimeType(string extension)
        {
            return Zenranix.Modeler.MimeTypes.GetMimeType(extension);
        }
    }
}
