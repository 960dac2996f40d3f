/*
 * Error for keys of extensions that were never loaded. Each key string is split at ", " and its
 * parts are passed through NewlineSeparated. The exception is null, so the base builds an
 * ExtensionException from these details.
 */
using System.Linq;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Extensibility.Errors
{
    public class ExtensionUnloadError : ExtensionErrorBase
    {
        public ExtensionUnloadError(string[] extensionKeys)
            : base("Some extensions could not be unloaded.",
                $@"Extension unload exception.{System.Environment.NewLine}Extensions with the following keys could not be unloaded, because they were not previously loaded{System.Environment.NewLine}{extensionKeys.Select(s => s.Split(new[] { ", " }, System.StringSplitOptions.None).NewlineSeparated()).NewlineSeparated()}",
                null,
                false)
        {
        }
    }
}
