/*
 * Receives the name and version from a plugin widget's package.json when Json.NET deserializes it;
 * other keys are ignored, and a missing key leaves its field null.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.PluginWidgets.PackageReader
{
    internal class PackageJson
    {
        private string name;
        public string Name
        {
            get => name;

            [UsedImplicitly] 
            set => name = value;
        }

        private string version;
        public string Version
        {
            get => version;

            [UsedImplicitly]
            set => version = value;
        }
    }
}
