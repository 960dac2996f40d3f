using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Document types that implement this interface contain a Microflow and a RestOperationParameters collection.
    /// This interface is used to abstract the full management of this collection away to the RestOperationParameters
    /// user control.
    /// </summary>
    [SuppressMessage("MxRules", "AvoidGetterWithoutExplicitType:Getters must return an explicit interface type",
        Justification = "Getter returns dynamic properties instead of fields.")]
    public interface IRestParameterContainer : IDocumentObject
    {
        /// <summary>
        /// Normal way to access the parameters held by the object
        /// </summary>
        IList<RestOperationParameter> Parameters { get; }

        /// <summary>
        /// Storage for the Published Microflow.
        /// </summary>
        IMicroflow Microflow { get; }

        /// <summary>
        /// Normally referencing the "publish with original mapping" that is the import mapping.
        /// Required to be able to find valid parameters.
        /// </summary>
        ImportMapping ImportMapping { get; }

        /// <summary>
        /// The ID of the Published Microflow.
        /// This Id is required for backward compatibility.
        /// Do not replace with Microflow property.
        /// </summary>
        MicroflowIdentifier MicroflowId { get; }

        /// <summary>
        /// The ID of the Import Mapping.
        /// Required as a Non-polymorphic link to enable backward compatibility with published services.
        /// </summary>
        ImportMappingIdentifier ImportMappingId { get; }

        /// <summary>
        /// A list of all parameters that appear within the path template.
        /// </summary>
        IList<string> ParametersInPath { get; }

        /// <summary>
        /// The complete path template as Windows style text.
        /// </summary>
        string Path { get; }

        /// <summary>
        /// A textual summary of the location combined with the path, such as "Message Body.".
        /// </summary>
        string LocationDescription { get; }

        /// <summary>
        /// Removes the parameter from Parameters.
        /// </summary>
        void RemoveParameter(RestOperationParameter parameter);
    }
}
