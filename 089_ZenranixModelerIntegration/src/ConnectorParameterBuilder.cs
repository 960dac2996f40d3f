/*
 * Fills in a generated microflow that calls a web service, adding a microflow parameter for each
 * parameter in the service description and mapping it onto the call's request. Plain values map
 * directly into the request body, enumeration values first pass through a conversion microflow
 * call spliced in before the web service call, and object or list values get a generated export
 * mapping and an entity matched in the module's domain model. CreateHeaderParameters separately
 * adds username and password parameters mapped into the request header. After mapping,
 * SetLocations lays out parameters, conversion calls and the web service call. The microflow must
 * already hold a start event, an end event and a web service call activity with a flow into it.
 */
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using System.Drawing;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Creates input parameters and/or parameter mappings for a imported space microflow and web service call action. 
    /// </summary>
    public class ConnectorParameterBuilder : ConnectorVariableBuilder
    {
        public ConnectorParameterBuilder(IModule connectorModule, Msd msd, MsdMicroflow msdMicroflow, WebServiceCallAction webServiceCallAction)
            : base(connectorModule, msd, msdMicroflow, webServiceCallAction)
        {
        }

        public void CreateHeaderParameters()
        {
            // The header handling is cast to the complex kind; each credential becomes a String
            // parameter mapped by its own name.
            var complexRequestHandling = (ComplexRequestHandling)webServiceCallAction.RequestHeaderHandling;
            var names = new[] {"username", "password"};

            foreach (var name in names)
            {
                var parameter = new MicroflowParameter(microflow.ObjectCollection, Location.Empty, name, DataType.String);
                microflow.ObjectCollection.AddMicroflowObject(parameter);

                // The argument refers to the parameter just added, e.g. $username.
                var argument = MicroflowExpression.FromString("$" + name);
                var mapping = new WebServiceOperationComplexParameterMapping(complexRequestHandling)
                {
                    IsChecked = true,
                    ParameterName = name,
                    Argument = argument,
                };
                complexRequestHandling.AddParameterMapping(mapping);
            }
        }

        /// <summary>
        /// Parameters and conversion calls are created in the same order here, which SetLocations
        /// relies on when pairing them.
        /// </summary>
        public void CreateParameterMappings()
        {
            foreach (var msdParameter in msdMicroflow.Parameters)
            {
                var dataType = msd.GetDataType(msdParameter);
                if (!dataType.IsObjectOrList)
                {
                    CreateValueParameterMapping(msdParameter);
                }
                else
                {
                    CreateObjectParameterMapping(msdParameter);
                }
            }

            // Layout runs last, once every parameter and conversion call exists.
            SetLocations();
        }

        private void CreateValueParameterMapping(MsdMicroflowParameter msdParameter)
        {
            var module = microflow.GetModule();

            // Uniqueness is checked ignoring case against existing parameters, so a description
            // parameter Username does not clash with the header parameter username.
            var name = StringUtil.GetUniqueNameIgnoreCase(msdParameter.Name, microflow.GetParameters().Select(p => p.Name));
            var parameter = new MicroflowParameter(microflow.ObjectCollection, Location.Empty, name, msd.GetDataType(msdParameter));
            microflow.ObjectCollection.AddMicroflowObject(parameter);

            var argument = "$" + name;

            // The variable for the converted value is the parameter name plus Enum, e.g. Status
            // gives StatusEnum.
            if (msdParameter.Type == "Enumeration")
            {
                var returnName = name + "Enum";
                // If no enumeration in the module matches the type specification, the value is
                // passed on unconverted.
                var enumeration = module.GetDocuments<Enumeration>().FirstOrDefault(e => e.Name == msdParameter.TypeSpecification);
                if (enumeration != null)
                {
                    parameter.Type = DataType.FromEnumeration(enumeration);
                    CreateConvertFromEnumerationAction(enumeration, argument, returnName);
                    argument = "$" + returnName;
                }
            }

            // AppServiceLocation keeps its microflow parameter and any conversion but is not sent
            // in the request body.
            if (name == "AppServiceLocation")
            {
                return;
            }

            // The argument uses the possibly renamed microflow variable while the mapping keeps
            // the description's original parameter name.
            var complexArgument = MicroflowExpression.FromString(argument);
            var complexRequestHandling = (ComplexRequestHandling)webServiceCallAction.RequestBodyHandling;
            var complexParameterMapping = new WebServiceOperationComplexParameterMapping(complexRequestHandling)
            {
                IsChecked = true,
                ParameterName = msdParameter.Name,
                Argument = complexArgument
            };
            complexRequestHandling.AddParameterMapping(complexParameterMapping);
        }

        /// <summary>
        /// Replaces the flow into the web service call with two flows: previous element to the new
        /// conversion call, then conversion call to the web service call.
        /// </summary>
        private void CreateConvertFromEnumerationAction(Enumeration enumeration, string argumentExpression, string returnName)
        {
            // Add a microflow call activity to call a microflow to convert enumeration
            var objects = microflow.ObjectCollection.Objects;
            var startEvent = objects.OfType<StartEvent>().First();
            // Chaining after the last existing conversion call keeps earlier conversions in
            // sequence; the first one chains from the start event.
            var lastMicroflowCallActivity = objects.OfType<ActionActivity>().LastOrDefault(a => a.Action is MicroflowCallAction);
            var microflowActivityStart = lastMicroflowCallActivity != null ? (IMicroflowObject) lastMicroflowCallActivity : startEvent;
            var webServiceCallActivity = objects.OfType<ActionActivity>().First(a => a.Action is WebServiceCallAction);

            var microflowCallActivity = new ActionActivity(microflow.ObjectCollection, Location.Empty, "");
            microflow.ObjectCollection.AddMicroflowObject(microflowCallActivity, Point.Empty);
            var mfb = (MicroflowBase) microflow;
            // First throws if no flow ends at the web service call activity.
            var flowToWebServiceCall = mfb.Flows.First(f => f.Destination == webServiceCallActivity);
            mfb.RemoveFlow(flowToWebServiceCall);
            microflow.AddFlow(new SequenceFlow(mfb, microflowActivityStart, microflowCallActivity, 2, 0));
            microflow.AddFlow(new SequenceFlow(mfb, microflowCallActivity, webServiceCallActivity, 2, 3));

            // Set the conversion microflow as the call
            var microflowCallAction = new MicroflowCallAction(microflowCallActivity);
            microflowCallActivity.Action = microflowCallAction;
            var microflowId = FindConversionMicroflow(enumeration.Identifier, false);
            microflowCallAction.MicroflowCall.MicroflowId = microflowId;

            var callMicroflow = microflowId.Resolve(enumeration);
            var expression = MicroflowExpression.FromString(argumentExpression);
            // The enumeration value is bound to the conversion microflow's first parameter.
            var parameterIdentifier = (MicroflowParameterIdentifier) callMicroflow.GetParameters().First().Identifier;
            var mapping = new MicroflowCallParameterMapping(microflowCallAction.MicroflowCall, parameterIdentifier, expression);
            microflowCallAction.MicroflowCall.ParameterMappings.Add(mapping);

            // Set the return variable of the call
            microflowCallAction.UseReturnVariable = true;
            // The converted result is stored under returnName, which the request mapping then
            // references.
            microflowCallAction.VariableName = returnName;
        }

        /// <summary>
        /// Object and list parameters are sent through a generated export mapping, and the
        /// microflow parameter's entity comes from matching the mapping's root elements against the
        /// module's domain model.
        /// </summary>
        private void CreateObjectParameterMapping(MsdMicroflowParameter msdParameter)
        {
            var module = microflow.GetModule();
            var complexRequestHandling = (ComplexRequestHandling)webServiceCallAction.RequestBodyHandling;

            var exportMapping = CreateExportMapping(msdParameter);
            // Without a request body there is no export mapping to send the parameter through.
            if (exportMapping == null)
            {
                return;
            }

            var domainModelFinder = new DomainModelFinder();
            // The dictionary gives the matcher the entities already known for object and list
            // parameters, keyed by parameter name.
            var entity = domainModelFinder.Map(exportMapping.RootMappingElements, module.DomainModel, GetPredefinedParameterNameMapping());

            foreach (var element in exportMapping.RootMappingElements)
            {
                // Each root element is passed to CheckMappingElement before the mapping is
                // referenced by the call.
                CheckMappingElement(element);
            }

            var dataType = DataType.Object(entity);
            var rootElement = exportMapping.GetRootElement();

            var argument = (MicroflowExpression) null;

            // The parameter is carried by the export mapping and its root element's local name
            // rather than by a direct expression.
            var mapping = new WebServiceOperationComplexParameterMapping(complexRequestHandling)
            {
                IsChecked = true,
                ParameterName = msdParameter.Name,
                Argument = argument,
                MappingId = exportMapping.Identifier,
                MappingVariableName = rootElement.LocalName,
            };
            complexRequestHandling.AddParameterMapping(mapping);

            // Unlike value parameters, the original name is used without a uniqueness check.
            var parameter = new MicroflowParameter(microflow.ObjectCollection, Location.Empty, msdParameter.Name, dataType);
            microflow.ObjectCollection.AddMicroflowObject(parameter);
        }

        /// <summary>
        /// Value parameters are skipped; a repeated parameter name keeps the entity of its last
        /// occurrence.
        /// </summary>
        private System.Collections.Generic.IDictionary<string, IEntity> GetPredefinedParameterNameMapping()
        {
            var dictionary = new System.Collections.Generic.Dictionary<string, IEntity>();

            foreach (var parameter in msdMicroflow.Parameters)
            {
                var dataType = msd.GetDataType(parameter);
                if (dataType.IsObjectOrList)
                {
                    dictionary[parameter.Name] = dataType.EntityId.Resolve(this.connectorModule);
                }
            }

            return dictionary;
        }

        /// <summary>
        /// The mapping is named Operation_Parameter_Body_Mapping, e.g. GetOrder_order_Body_Mapping,
        /// is added to the connector module and is bound to the same operation as the call.
        /// </summary>
        private IExportMapping CreateExportMapping(MsdMicroflowParameter msdParameter)
        {
            // The operation is looked up by the description's microflow name.
            var operationInfo = this.webServiceCallAction.ImportedWebService.FindOperation(this.msdMicroflow.Name);
            // Returns null when the operation has no request body; the caller then maps nothing.
            if (operationInfo.RequestBodyElement == null)
            {
                return null;
            }

            var mappingName = operationInfo.Name + "_" + msdParameter.Name + "_Body_Mapping";
            var exportMapping = new ExportMapping(this.connectorModule, mappingName);
            this.connectorModule.AddDocument(exportMapping, false, false, true);

            exportMapping.ServiceName = operationInfo.Container.Name;
            exportMapping.OperationName = operationInfo.Name;
            exportMapping.IsHeader = false;
            exportMapping.ImportedWebServiceId = operationInfo.ImportedWebServiceIdentifier;
            exportMapping.ParameterName = msdParameter.Name;

            var rootElementNode = exportMapping.GetRootElementNode();
            // All nodes are checked before elements are generated, so the mapping covers the whole
            // request body.
            rootElementNode.CheckAll();
            var mappingElementGenerator = new MappingElementGenerator(exportMapping);
            mappingElementGenerator.CreateMappingElements(rootElementNode);
            return exportMapping;
        }

        /// <summary>
        /// Places the web service call midway between start and end at y 0, stacks parameters in a
        /// column at x 0 from y 100 in steps of 100, and puts each conversion call on its
        /// enumeration parameter's row.
        /// </summary>
        private void SetLocations()
        {
            var objects = microflow.ObjectCollection.Objects;
            var startEvent = objects.OfType<StartEvent>().First();
            var endEvent = objects.OfType<EndEvent>().First();

            var microflowCallActivities = objects.OfType<ActionActivity>().ToList();
            var webServiceCallActivity = microflowCallActivities.First(a => a.Action is WebServiceCallAction);

            // Each coordinate is halved before adding, e.g. start at x 0 and end at x 600 put the
            // call at x 300.
            var x = (startEvent.GetMiddlePoint().X / 2) + (endEvent.GetMiddlePoint().X / 2);
            webServiceCallActivity.RelativeMiddlePoint = new Location(x, 0);

            var conversionActivities = microflowCallActivities.Where(a => a.Action is MicroflowCallAction).ToList();

            var parameters = objects.OfType<MicroflowParameter>().ToList();
            var enumParameters = parameters.Where(p => p.Type.IsEnumeration).ToList();

            // Computed after the call has moved, so with start at 0 and the call at 300 conversion
            // calls sit at x 150.
            x = (startEvent.GetMiddlePoint().X / 2) + (webServiceCallActivity.GetMiddlePoint().X / 2);
            var y = 100;
            var i = 0;
            var enumParameterCount = enumParameters.Count;
            foreach (var parameter in parameters)
            {
                parameter.RelativeMiddlePoint = new Location(0, y);
                if (parameter.Type.IsEnumeration)
                {
                    // The i-th enumeration parameter is paired with the i-th conversion call, so
                    // both lists must be in creation order.
                    var conversionActivity = conversionActivities[i];
                    conversionActivity.RelativeMiddlePoint = new Location(x, y);

                    // change the incoming flow of the first conversion microflow
                    if (i == 0)
                    {
                        conversionActivity.GetIncomingFlows()[0].DestinationConnectionIndex = 3;
                    }

                    // change the outgoing flow of the last conversion microflow
                    if (i == enumParameterCount - 1)
                    {
                        conversionActivity.GetOutgoingFlows()[0].OriginConnectionIndex = 1;
                    }
                    i++;
                }
                // Every parameter advances the row, so a conversion call stays beside its own
                // parameter even when value parameters lie between.
                y += 100;
            }
        }
    }
}
