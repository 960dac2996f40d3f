/*
 * Rewrites the parameter names in the request mappings of web service call actions found in
 * microflows. For each action it looks up the operation in the imported web service and takes the
 * non-primitive complex parameters for the header and for the body. Any mapping whose parsed name
 * matches a parameter element's last step is renamed to that step's full qualified name string.
 * Actions with no imported web service or an unknown operation are skipped.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;

using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;


namespace Zenranix.Modeler.Integration
{
    public class ConvertComplexParameterMapping : OneTimeConversionBase
    {
        public override string Name
        {
            get { return "ConvertComplexParameterMapping"; }
        }

        public override void Convert(IProject project)
        {
            IEnumerable<Microflow> microflows = ProjectUtil.GetDocuments<Microflow>(project, false, true);

            foreach (Microflow microflow in microflows)
            {
                // Only action activities in the microflow's object collection are checked, and
                // only those whose action is a web service call.
                IEnumerable<ActionActivity> actionActivities = microflow.ObjectCollection.Objects.OfType<ActionActivity>();
                IEnumerable<WebServiceCallAction> callWebServiceActions = actionActivities.Select(a => a.Action).OfType<WebServiceCallAction>();
                
                foreach (WebServiceCallAction callWebServiceAction in callWebServiceActions)
                {
                    ConvertCallWebserviceAction(callWebServiceAction);               
                }
            }
        }

        private void ConvertCallWebserviceAction(WebServiceCallAction callWebServiceAction)
        {
            if (callWebServiceAction.ImportedWebService == null)
            {
                return;
            }

            IOperationInfo operationInfo = callWebServiceAction.ImportedWebService.FindOperation(callWebServiceAction.ServiceName, callWebServiceAction.OperationName);
            if (operationInfo == null)
            {
                return;
            }

            // Header and body handling are checked separately, and any handling that is not
            // complex request handling is skipped. GetComplexParameters gets true for the header
            // and false for the body.
            ComplexRequestHandling requestHeader = callWebServiceAction.RequestHeaderHandling as ComplexRequestHandling;
            if (requestHeader != null)
            {
                var complexHeaderParameters = operationInfo.GetComplexParameters(true).Where(p => !p.IsPrimitive);
                ConvertParameterMappings(complexHeaderParameters, requestHeader.ParameterMappings);
            }

            ComplexRequestHandling requestBody = callWebServiceAction.RequestBodyHandling as ComplexRequestHandling;
            if (requestBody != null)
            {
                var complexBodyParameters = operationInfo.GetComplexParameters(false).Where(p => !p.IsPrimitive);
                ConvertParameterMappings(complexBodyParameters, requestBody.ParameterMappings);
            }
        }

        /// <summary>
        /// Compares each mapping name, parsed by XmlSchemaUtil.CreateXmlQualifiedName, with the
        /// local name and namespace of the parameter's last path step. On a match, the name is
        /// replaced with that step's ToString result. Every matching mapping is renamed, so several
        /// mappings with the same name all change.
        /// </summary>
        internal void ConvertParameterMappings(IEnumerable<ParameterInfo> partParameters, IEnumerable<IRequestParameterMapping> parameterMappings)
        {
            foreach (var partParameter in partParameters)
            {
                IElementPath path = partParameter.Element.Path;
                string name = path.LastStep.QualifiedElementName.Name;
                var oldXmlName = new XmlQualifiedName(name, path.LastStep.QualifiedElementName.Namespace);
                
                foreach (var parameterMapping in parameterMappings)
                {
                    if (oldXmlName == XmlSchemaUtil.CreateXmlQualifiedName(parameterMapping.ParameterName))
                    {
                        parameterMapping.ParameterName = path.LastStep.QualifiedElementName.ToString();
                    }
                }
            }
        }
    }
}
