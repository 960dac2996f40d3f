/*
 * Shared base for the connector builders, holding the module, service description, described
 * microflow and web service call action they work on. The target microflow is taken from the call
 * action once in the constructor. Helpers validate generated import mappings and locate
 * enumeration conversion microflows by name.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
 
namespace Zenranix.Modeler.Integration
{
    public abstract class ConnectorVariableBuilder
    {
        protected ConnectorVariableBuilder(IModule connectorModule, Msd msd, MsdMicroflow msdMicroflow, WebServiceCallAction webServiceCallAction)
        {
            this.connectorModule = connectorModule;
            this.msd = msd;
            this.msdMicroflow = msdMicroflow;
            this.webServiceCallAction = webServiceCallAction;
            this.microflow = (IMicroflow)webServiceCallAction.GetMicroflow();
        }
 
        /// <summary>
        /// Depth-first check: nested objects are checked before this element's own values, and the
        /// first value element with no attribute throws AppServiceConnectorException naming that
        /// value and its entity.
        /// </summary>
        protected void CheckMappingElement(IObjectMappingElement objectMappingElement)
        {
            foreach (IObjectMappingElement objectMappingElement2 in objectMappingElement.ObjectChildren)
            {
                this.CheckMappingElement(objectMappingElement2);
            }
            foreach (IValueMappingElement valueMappingElement in objectMappingElement.ValueChildren)
            {
                if (valueMappingElement.Attribute == null)
                {
                    throw new AppServiceConnectorException("Could not connect attribute '" + valueMappingElement.Name + "' in entity '" + objectMappingElement.Name + "'.");
                }
            }
        }
 
        /// <summary>
        /// Builds the name from the enumeration's name, e.g. Color gives ColorFromString or
        /// ColorToString. It searches only the connector module, and First throws
        /// InvalidOperationException if no microflow has that name.
        /// </summary>
        protected MicroflowIdentifier FindConversionMicroflow(EnumerationIdentifier enumerationId, bool fromString)
        {
            string enumerationName = enumerationId.Name;
            string conversionMicroflowName = enumerationName + (fromString ? "FromString" : "ToString");
            return FolderUtil.GetDocuments<Microflow>(connectorModule, false).First((Microflow m) => m.Name == conversionMicroflowName).Identifier;
        }
 
        protected readonly IModule connectorModule;
 
        protected readonly Msd msd;
 
        protected readonly MsdMicroflow msdMicroflow;
 
        protected readonly WebServiceCallAction webServiceCallAction;
 
        protected readonly IMicroflow microflow;
    }
}
