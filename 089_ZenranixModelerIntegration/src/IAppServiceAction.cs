/*
 * Defines the model contract for an action published by an app service. It covers the action's
 * name, caption and description, the microflow it runs (by id and as a resolved object), and its
 * return type and whether that may be empty. It also holds an image, given both as a settable
 * string and as a read-only Image, and a list of parameters.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [ModelInterface("AppServices", "AppServiceAction")]
    public interface IAppServiceAction : INamedDocumentObject, IIdentifiable, IHasUsages
    {
        string Name { get; set; }

        string Caption { get; set; }

        string Description { get; set; }
        
        MicroflowIdentifier MicroflowId { get; set; }

        bool ReturnTypeCanBeEmpty { get; set; }

        string ImageString { get; set; }

        DataType ReturnType { get; set; }

        Image Image { get; }

        IMicroflow Microflow { get; }

        IList<AppServiceActionParameter> Parameters { get; }

        /// <summary>
        /// Parameters are changed through this method and AddParameter, not through a setter.
        /// </summary>
        void RemoveParameter(AppServiceActionParameter parameter);

        void AddParameter(AppServiceActionParameter parameter);
    }
}
