using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Pages;

namespace Zenranix.Modeler.WebUI.Forms.Actions
{
    /// <summary>
    /// A parameter suggested for a new flow called from a page: its name and type, and the page
    /// variable that will be passed to it.
    /// </summary>
    public sealed class ParameterInfo
    {
        public ParameterInfo(string name, DataType type, PageVariable variable)
        {
            Name = name;
            Type = type;
            Variable = variable;
        }

        public string Name { get; }

        public DataType Type { get; }

        public PageVariable Variable { get; }
    }
}
