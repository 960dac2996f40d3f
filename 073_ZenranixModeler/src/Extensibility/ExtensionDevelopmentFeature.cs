/*
 * Declares a visible command-line switch with no value, named enable-extension-development, that
 * turns on loading of extensions from the app's extensions directory.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Extensibility
{
    [Service]
    public class ExtensionDevelopmentFeature : IOptionDefinition
    {
        public string Name => "enable-extension-development";

        public string Description =>
            "Enables loading of extensions from 'extensions' directory inside the app directory. For extension development purposes only.";

        public bool TakesValue => false;

        public bool IsHidden => false;
    }
}
