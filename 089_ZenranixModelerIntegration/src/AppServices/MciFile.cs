/*
 * Plain data classes describing a published app service. MciFile holds service-level metadata and
 * a sequence of MciMicroflow entries, and each MciMicroflow holds its own list of
 * MciMicroflowParameter entries. Every property is a public get/set auto-property. Parameterless
 * construction of MciFile leaves strings and sequences null and Version at 0 until they are
 * assigned.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration.AppServices
{
    public class MciFile
    {
        [UsedImplicitly] public string Name { get; set; }
        [UsedImplicitly] public string Documentation { get; set; }
        [UsedImplicitly] public int Version { get; set; }
        [UsedImplicitly] public string PublishDateTime { get; set; }
        [UsedImplicitly] public string ServiceGuid { get; set; }
        [UsedImplicitly] public string VersionGuid { get; set; }
        [UsedImplicitly] public string InstanceGuid { get; set; }
        /// <summary>
        /// SupportedProtocols and Microflows are typed as IEnumerable, so readers can only
        /// enumerate them, not index or count them directly.
        /// </summary>
        [UsedImplicitly] public IEnumerable<string> SupportedProtocols { get; set; }
        [UsedImplicitly] public string HeaderAuthentication { get; set; }
        [UsedImplicitly] public IEnumerable<MciMicroflow> Microflows { get; set; }
        [UsedImplicitly] public string Caption { get; set; }
        [UsedImplicitly] public string ImageBase64 { get; set; }
        [UsedImplicitly] public string Description { get; set; }
    }

    public class MciMicroflow
    {
        /// <summary>
        /// The constructor stores the given list reference as-is, so later changes to that list
        /// show through Parameters. Caption, ImageBase64 and Description stay null until set
        /// separately.
        /// </summary>
        public MciMicroflow(IList<MciMicroflowParameter> parameters, string name, string documentation, string returnType, string systemEntityType)
        {
            Parameters = parameters;
            Name = name;
            Documentation = documentation;
            ReturnType = returnType;
            SystemEntityType = systemEntityType;
        }

        [UsedImplicitly] public string Name { get; set; }
        [UsedImplicitly] public string Documentation { get; set; }
        [UsedImplicitly] public string ReturnType { get; set; }
        [UsedImplicitly] public string SystemEntityType { get; set; }
        [UsedImplicitly] public IList<MciMicroflowParameter> Parameters { get; set; }

        /// <summary>
        /// These three display fields are not set by the constructor and must be assigned
        /// afterwards if needed.
        /// </summary>
        [UsedImplicitly] public string Caption { get; set; }
        [UsedImplicitly] public string ImageBase64 { get; set; }
        [UsedImplicitly] public string Description { get; set; }
    }

    public class MciMicroflowParameter
    {
        /// <summary>
        /// Sets all three properties; no value is checked, so null or empty names pass through
        /// unchanged.
        /// </summary>
        public MciMicroflowParameter(string name, string type, string systemEntityType)
        {
            Name = name;
            Type = type;
            SystemEntityType = systemEntityType;
        }

        [UsedImplicitly] public string Name { get; set; }
        [UsedImplicitly] public string Type { get; set; }
        [UsedImplicitly] public string SystemEntityType { get; set; }
    }
}
