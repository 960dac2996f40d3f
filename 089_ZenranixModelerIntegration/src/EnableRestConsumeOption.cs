using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Hidden command-line switch; it takes no value and is only seen when given by name.
    /// </summary>
    [Service]
    class EnableRestConsumeOption : IOptionDefinition
    {
        public string Name { get { return "enable-rest-consume"; } }
        public string Description { get { return "Enable Rest Consume feature."; } }
        public bool TakesValue { get { return false; } }

        public bool IsHidden { get { return true; } }
    }
}
