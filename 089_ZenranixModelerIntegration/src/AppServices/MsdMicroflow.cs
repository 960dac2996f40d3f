/*
 * Serializable description of one published operation: its name, documentation, return type text,
 * system entity type and parameter list.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration.AppServices
{
    public class MsdMicroflow
    {
        /// <summary>
        /// Caption, image and description are not constructor arguments; MsdBuilder assigns them
        /// after construction.
        /// </summary>
        public MsdMicroflow(IList<MsdMicroflowParameter> parameters, string name, string documentation, string returnType, string systemEntityType)
        {
            Parameters = parameters;
            Name = name;
            Documentation = documentation;
            ReturnType = returnType;
            SystemEntityType = systemEntityType;
        }

        [UsedImplicitly]
        public string Name { get; set; }

        [UsedImplicitly]
        public string Documentation { get; set; }

        [UsedImplicitly]
        public string ReturnType { get; set; }

        /// <summary>
        /// The system entity type derived from the return type, in its ToString form.
        /// </summary>
        [UsedImplicitly]
        public string SystemEntityType { get; set; }

        [UsedImplicitly]
        public IList<MsdMicroflowParameter> Parameters { get; set; }

        [UsedImplicitly]
        public string Caption { get; set; }

        [UsedImplicitly]
        public string ImageBase64 { get; set; }

        [UsedImplicitly]
        public string Description { get; set; }
    }
}
