/*
 * Serializable record of one operation parameter: its published element name, its type text and
 * its derived system entity type, each stored as a string.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration.AppServices
{
    public class MsdMicroflowParameter
    {
        public MsdMicroflowParameter(string name, string type, string systemEntityType)
        {
            Name = name;
            Type = type;
            SystemEntityType = systemEntityType;
        }

        [UsedImplicitly]
        public string Name { get; set; }

        [UsedImplicitly]
        public string Type { get; set; }

        [UsedImplicitly]
        public string SystemEntityType { get; set; }
    }
}
