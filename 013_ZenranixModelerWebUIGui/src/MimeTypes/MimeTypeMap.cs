// Adapter: the web handlers call MimeTypeMap.GetMimeType(extension) in namespace MimeTypes; the
// served package MimeTypes compiles its lookup table into this assembly as
// Zenranix.Modeler.MimeTypes, which does the work (it takes an extension such as ".js" as well as
// a file name).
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
