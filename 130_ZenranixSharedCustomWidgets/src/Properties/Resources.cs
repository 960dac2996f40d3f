using System.IO;

namespace Zenranix.Shared.CustomWidgets.Properties
{
    /// <summary>
    /// The part's resources: the custom widget XML schema (custom_widget.xsd beside this file,
    /// embedded into the assembly by the part's build file).
    /// </summary>
    internal static class Resources
    {
        private static string customWidget;

        internal static string custom_widget => customWidget ??= Read("Zenranix.Shared.CustomWidgets.Properties.custom_widget.xsd");

        private static string Read(string name)
        {
            using (var stream = typeof(Resources).Assembly.GetManifestResourceStream(name))
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
