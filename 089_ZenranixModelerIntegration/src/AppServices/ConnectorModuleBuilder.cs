/*
 * Generates a connector module for one consumed app service. CreateConnectorModule registers the
 * module as external to the project and nests it under the service's own module. FillModule then
 * adds an imported web service and one microflow per operation, each wired to a web service call
 * action with header parameters, body export mappings and a return import mapping. A domain model
 * mapping strategy is chosen once, from the MSD version, and shared by every Map call. For the
 * generator strategy, RootElement and SystemEntityType must be set right before each Map call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Integration.WebServices;
using Zenranix.Modeler.Integration.XmlSchemas;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Storage;
using Module = Zenranix.Modeler.Projects.Module;
namespace Zenranix.Modeler.Integration.AppServices
{
    using Zenranix.Modeler.Core;
    using Zenranix.Modeler.Integration.MicroflowActions;

    public class ConnectorModuleBuilder
    {
        /// <summary>
        /// Source of the WSDL description, MSD metadata, image, authentication mode and location
        /// constant used throughout the build.
        /// </summary>
        readonly ConsumedAppService consumedAppService;
        /// <summary>
        /// Version 0 gets the generator strategy and any other version gets the finder strategy.
        /// </summary>
        readonly IDomainModelMappingStrategy domainModelMappingStrategy;

        public ConnectorModuleBuilder(ConsumedAppService consumedAppService)
        {
            this.consumedAppService = consumedAppService;

            // A negative version also selects the finder strategy, but FillModule then builds no
            // domain model from the MSD.
            if (consumedAppService.Msd.Version == 0)
                domainModelMappingStrategy = new DomainModelGeneratorStrategy();
            else
                domainModelMappingStrategy = new DomainModelFinderStrategy();
        }

        public Module CreateConnectorModule(IProject project)
        {
            var connectorModule = new Module(project, consumedAppService.Name, false, true);
            project.AddExternalModule(connectorModule);
            connectorModule.ContainingModule = consumedAppService.GetModule();
            // A description with more than one service is rejected here, after the module is
            // already added and nested. With zero services this passes and FillModule stops early.
            if (consumedAppService.WsdlDescription.Services.Count > 1)
                throw new InvalidOperationException();
            FillModule(connectorModule);
            return connectorModule;
        }

        void FillModule(Module connectorModule)
        {
            // For MSD version 1 and up, the connector's domain model is built from the MSD rather
            // than left for the generator strategy to fill.
            if (consumedAppService.Msd.Version >= 1)
            {
                var DomainModel = DomainModelFactory.CreateDomainModel(connectorModule, consumedAppService.Msd.DomainModel, consumedAppService.ID.ToString());
                connectorModule.DomainModel = DomainModel;
            }

            var description = consumedAppService.WsdlDescription;
            var service = description.Services.FirstOrDefault();
            // Without a service the module keeps only its domain model.
            if (service == null)
                return;

            // predefined roles
            var moduleRole = new ModuleRole(connectorModule.ModuleSecurity, "ModuleRole", "");
            connectorModule.ModuleSecurity.AddModuleRole(moduleRole);

            connectorModule.Image = consumedAppService.Image;

            var connectorWebService = new ImportedWebService(connectorModule, "WebService");
            connectorModule.AddDocument(connectorWebService, false, false);
            connectorWebService.Description = description;
            // When the location constant is not used, the id is cleared, so the service falls back
            // to whatever location the description itself holds.
            service.LocationConstantId = consumedAppService.UseLocationConstant ? consumedAppService.LocationConstantId : null;
            var operation = service.Operations.FirstOrDefault();
            if (operation == null)
                return;

            // Each operation gets a microflow named after it. A second operation with the same
            // name would give a second microflow with that name.
            foreach (var operationInfo in service.Operations)
            {
                var microflow = new Microflow(connectorModule, operationInfo.Name);
                connectorModule.AddDocument(microflow, false, false);
                microflow.Documentation = operationInfo.Documentation;

                // The MSD entry is matched by exact operation name. When there is none, the
                // microflow keeps its default image and gets no predefined parameter entities.
                var msdMicroflow = consumedAppService.Msd.Metadata.Microflows.FirstOrDefault(m => m.Name == operationInfo.Name);
                // The hammer image is used when the Base64 image cannot be turned into an image.
                if (msdMicroflow != null)
                    microflow.Image = ImageUtil.FromBase64String(msdMicroflow.ImageBase64) ?? Resources.hammer;

                // This must run before the header and body steps: it sets the header and body
                // handling objects that those steps cast and fill.
                var callHttp = CreateCallWebserviceAction(microflow, connectorWebService, operationInfo.Container.Name, operationInfo.Name);

                if (consumedAppService.HeaderAuthentication == HeaderAuthentication.UsernamePassword)
                    CreateHeaderParametersUsernamePassword(microflow, callHttp);

                // create matching parameter mapping for body
                if (operationInfo.RequestBodyElement != null)
                    CreateBodyMapping(connectorWebService, operationInfo, microflow, callHttp, msdMicroflow);

                // create return value
                // check if this operation has a system entity type defined in the msd
                var systemEntityType = SystemEntityType.None;
                // Enum.Parse is case-sensitive here and throws for a name that is not a
                // SystemEntityType member.
                if (msdMicroflow != null && !string.IsNullOrEmpty(msdMicroflow.SystemEntityType))
                    systemEntityType = (SystemEntityType) Enum.Parse(typeof (SystemEntityType), msdMicroflow.SystemEntityType);
                microflow.ReturnType = CreateReturnMapping(operationInfo, connectorWebService, connectorModule, callHttp, systemEntityType);

                Postprocessor.Postprocess(microflow);
            }
        }

        /// <summary>
        /// Maps each MSD parameter name to the entity of its type found in the connector's domain
        /// model. Parameters whose type is not found are left out, and a repeated name keeps the
        /// last entity found.
        /// </summary>
        IDictionary<string, IEntity> GetPredefinedParameterMapping(IDomainModel connectorDomainModel, MsdMicroflow msdMicroflow)
        {
            var mapping = new Dictionary<string, IEntity>();
            foreach (var param in msdMicroflow.Parameters)
            {
                var entity = EntityUtil.FindEntity(connectorDomainModel, param.Type, true);
                if (entity != null)
                    mapping[param.Name] = entity;
            }
            return mapping;
        }

        WebServiceCallAction CreateCallWebserviceAction(Microflow microflow, ImportedWebService connectorWebService, string serviceName, string operationName)
        {
            // Init is expected to create the start event, end event and one flow between them;
            // First throws if either event is missing.
            microflow.Init();
            var activities = microflow.ObjectCollection.Objects;
            var start = activities.OfType<StartEvent>().First();
            var end = activities.OfType<EndEvent>().First();

            // create action
            var actionLocation = new Point(start.GetMiddlePoint().X / 2 + end.GetMiddlePoint().X / 2,
                                           start.GetMiddlePoint().Y / 2 + end.GetMiddlePoint().Y / 2);
            var actionActivity = new ActionActivity(microflow.ObjectCollection, actionLocation, "");
            microflow.ObjectCollection.AddMicroflowObject(actionActivity, actionLocation);

            // reset flows
            microflow.RemoveFlow(microflow.Flows[0]);
            microflow.AddFlow(new SequenceFlow(microflow, start, 1, actionActivity, 3));
            microflow.AddFlow(new SequenceFlow(microflow, actionActivity, 1, end, 3));

            // configure action
            var call = new WebServiceCallAction(actionActivity);
            actionActivity.Action = call;

            call.ImportedWebServiceId = connectorWebService.Identifier;
            call.ServiceName = serviceName;
            call.OperationName = operationName;
            // Header handling is set only for these two modes. The username/password case must be
            // complex handling, because CreateHeaderParametersUsernamePassword casts to it.
            switch (consumedAppService.HeaderAuthentication)
            {
                case(HeaderAuthentication.None):
                    call.RequestHeaderHandling = new CustomRequestHandling(call);
                    break;
                case (HeaderAuthentication.UsernamePassword):
                    call.RequestHeaderHandling = new ComplexRequestHandling(call);
                    break;
            }

            // Body handling is always complex, which CreateBodyMapping relies on when it casts.
            call.RequestBodyHandling = new ComplexRequestHandling(call);
            var result = call.ResultHandling;
            // Cleared here so that only CreateReturnMapping attaches an import mapping, and only
            // for object results.
            result.ImportMappingCall = null;
            return call;
        }

        /// <summary>
        /// Adds string parameters "username" and "password" and maps each header token to the
        /// matching parameter expression, such as $username. The first sits at x = 0 and the second
        /// at x = 100, both at y = 0; despite its name, the variable y holds the x position.
        /// </summary>
        void CreateHeaderParametersUsernamePassword(Microflow microflow, WebServiceCallAction callAction)
        {
            int y = 0;
            var customHandling = (ComplexRequestHandling)callAction.RequestHeaderHandling;

            foreach (var tokenName in new[] { "username", "password" })
            {
                var param = new MicroflowParameter(microflow.ObjectCollection,
                                                            new Point(y, 0),
                                                            tokenName, DataType.String);
                microflow.ObjectCollection.AddMicroflowObject(param);

                var expression = MicroflowExpression.FromString(string.Format("${0}", tokenName));

                // The mapping has no export mapping; the value comes only from the expression.
                var mapping = new WebServiceOperationComplexParameterMapping(customHandling, true, tokenName, expression, (ExportMappingIdentifier)null, "");
                customHandling.AddParameterMapping(mapping);
                y += 100;
            }
        }

        void CreateBodyMapping(ImportedWebService connectorWebService, OperationInfo operationInfo, Microflow microflow, WebServiceCallAction callAction, MsdMicroflow msdMicroflow)
        {
            // Body parameters start at y = 100, one row under the header parameters at y = 0, and
            // each further parameter goes 100 lower.
            int y = 100;
            var connectorModule = connectorWebService.GetModule();
            var bodyHandling = (ComplexRequestHandling)callAction.RequestBodyHandling;
            var serviceName = operationInfo.Container.Name;
            var operationName = operationInfo.Name;
            // Without an msd microflow there are no predefined parameters to match.
            var predefinedParameterMapping = msdMicroflow != null ? GetPredefinedParameterMapping(microflow.GetModule().DomainModel, msdMicroflow) : new Dictionary<string, IEntity>();

            //object parameters
            foreach (var parameter in operationInfo.RequestBodyElement.Children.Where(e => e.IsObjectType))
            {
                // Named from operation and parameter, for example "Order_customer_Body_Mapping"
                // for operation Order and parameter customer.
                var mapping = new ExportMapping(connectorModule, string.Format("{0}_{1}_Body_Mapping", operationName, parameter.LocalName));
                connectorModule.AddDocument(mapping, false, false);

                mapping.ImportedWebServiceId = connectorWebService.Identifier;
                mapping.ServiceName = serviceName;
                mapping.OperationName = operationName;
                mapping.IsHeader = false;
                // Besides returning the schema element, this sets mapping.RootElement, which the
                // Map call below reads.
                var root = CreateElementsFromParameter(mapping, parameter.QualifiedName, false, connectorWebService);

                var newGenerator = domainModelMappingStrategy as DomainModelGeneratorStrategy;
                if (newGenerator != null)
                {
                    // The generator keeps this state between calls, so it is reset for every
                    // parameter before Map runs.
                    newGenerator.RootElement = root;

                    // find the msd parameter
                    var parameterName = parameter.QualifiedName.Name;
                    var msdParameter = msdMicroflow == null ? null : msdMicroflow.Parameters.FirstOrDefault(p => p.Name == parameterName);

                    // check if that parameter has a system entity type set
                    var systemEntityType = SystemEntityType.None;
                    if(msdParameter != null && !string.IsNullOrEmpty(msdParameter.SystemEntityType))
                        systemEntityType = (SystemEntityType) Enum.Parse(typeof (SystemEntityType), msdParameter.SystemEntityType);

                    newGenerator.SystemEntityType = systemEntityType;
                }

                // Map returns the entity that becomes the microflow parameter's object type.
                // Entities from the MSD predefined mapping can be reused by parameter name.
                var entity = domainModelMappingStrategy.Map(new IObjectMappingElement[] {mapping.RootElement}, connectorModule.DomainModel, predefinedParameterMapping);

                var entityDataType = DataType.Object(entity);
                // The body parameter is filled by this export mapping and not by an expression, so
                // the expression is null.
                var mappingWebServiceParameterMapping = new WebServiceOperationComplexParameterMapping(bodyHandling, true, root.LocalName, (MicroflowExpression)null, mapping.Identifier, root.LocalName);
                bodyHandling.AddParameterMapping(mappingWebServiceParameterMapping);
                microflow.ObjectCollection.AddMicroflowObject(new MicroflowParameter(microflow.ObjectCollection, new Point(0, y), root.LocalName, entityDataType));
                y += 100;
            }

            // value parameters
            foreach (var parameter in operationInfo.RequestBodyElement.Children.Where(e => e.IsValueType))
            {
                var dataType = parameter.XmlPrimitiveType.ToDataType();
                // The name is made unique, ignoring case, against the parameters already on the
                // microflow, such as username and password. The mapping below still targets the
                // original LocalName, while its expression uses the unique name.
                var name = parameter.LocalName.GetUniqueNameIgnoreCase(microflow.GetParameters().Select(p => p.Name));
                bodyHandling.AddParameterMapping(new WebServiceOperationComplexParameterMapping(bodyHandling, true, parameter.LocalName, MicroflowExpression.FromString(string.Format("${0}", name)), (ExportMappingIdentifier)null, null));
                microflow.ObjectCollection.AddMicroflowObject(new MicroflowParameter(microflow.ObjectCollection, new Point(0, y), name, dataType));
                y += 100;
            }
        }

        /// <summary>
        /// An empty parameter name means the whole request (or header) element is the root;
        /// otherwise the named complex parameter is looked up. Returns null, and sets no root, when
        /// that parameter is missing or is not an object.
        /// </summary>
        Element CreateElementsFromParameter(ExportMapping mapping, XmlQualifiedName parameterName, bool isHeader, ImportedWebService connectorWebService)
        {
            Element rootElement;
            if (parameterName.IsEmpty)
            {
                var operationInfo = connectorWebService.FindOperation(mapping.ServiceName, mapping.OperationName);
                rootElement = operationInfo.GetRequestElement(isHeader);
            }
            else
            {
                // complex parameter
                var parameterInfo = connectorWebService.FindComplexParameter(mapping.ServiceName, mapping.OperationName, parameterName, XmlQualifiedName.Empty, isHeader);
                if (parameterInfo == null || parameterInfo.Element == null || !parameterInfo.Element.IsObjectType)
                    return null;
                rootElement = parameterInfo.Element;
            }

            var schemaNodeViewModel = new SchemaNodeViewModel(rootElement);
            // Every schema node is marked checked and expanded, so the generated export mapping
            // covers the full element tree.
            CheckAll(schemaNodeViewModel);
            mapping.RootElement = (ExportMappingObjectElement)new ExportMappingGenerator().CreateMappingElement(schemaNodeViewModel, null, mapping);
            return rootElement;
        }

        /// <summary>
        /// Walks the tree depth-first, marking each node checked and expanded.
        /// </summary>
        void CheckAll(SchemaNodeViewModel node)
        {
            node.IsChecked = true;
            node.IsExpanded = true;
            var children = node.Children;
            foreach (var child in children)
            {
                CheckAll(child);
            }
        }

        DataType CreateReturnMapping(OperationInfo operationInfo, ImportedWebService importedWebService, Module connectorModule, WebServiceCallAction callAction, SystemEntityType systemEntityType)
        {
            DataType objectType = DataType.Void;
            var fileId = importedWebService.Identifier;
            var serviceName = operationInfo.Container.Name;
            var operationName = operationInfo.Name;
            var outputElement = operationInfo.ResponseElement;
            if (outputElement != null)
            {
                if (outputElement.IsObjectType)
                {
                    // An object response with no children yields a void return and no import
                    // mapping.
                    if (!outputElement.Children.Any())
                        return DataType.Void;
                    // For example, "Order_Return_Mapping" for operation Order; the WSDL reference
                    // below ties it to this file, service and operation.
                    var mappingName = string.Format("{0}_Return_Mapping", operationName);
                    var mapping = new ImportMapping(connectorModule, mappingName);
                    connectorModule.AddDocument(mapping, false, false);

                    var schemaRef = new ImportMappingWsdlRef(mapping);
                    mapping.SchemaRef = schemaRef;
                    schemaRef.WsdlFileId = fileId;
                    schemaRef.ServiceName = serviceName;
                    schemaRef.OperationName = operationName;
                    var elementObject = CreateMappingElement(mapping, outputElement, systemEntityType) as ImportMappingObjectElement;
                    // The mapping document is already added at this point even when no element
                    // could be built and Void is returned.
                    if (elementObject == null)
                        return DataType.Void;

                    mapping.SetElements(ObjectUtil.Singleton<ImportMappingObjectElement>(elementObject));
                    var generatorStrategy = domainModelMappingStrategy as DomainModelGeneratorStrategy;
                    if (generatorStrategy != null)
                    {
                        generatorStrategy.RootElement = outputElement;
                        generatorStrategy.SystemEntityType = systemEntityType;
                    }
                    // No predefined parameter entities are passed for return mappings.
                    domainModelMappingStrategy.Map(mapping.Elements.ToList<IObjectMappingElement>(), connectorModule.DomainModel, null);
                    callAction.ResultHandling.ImportMappingCall = new Zenranix.Modeler.Integration.MicroflowActions.ImportMappingCall(callAction.ResultHandling);
                    callAction.ResultHandling.ImportMappingCall.MappingId = mapping.Identifier;

                    var element = mapping.Elements[0];
                    // A repeating root element gives a list return type; otherwise an object of
                    // the mapped entity.
                    objectType = element.IsMany ? DataType.List(element.EntityId, element) : DataType.Object(element.EntityId, element);
                }
                if (outputElement.IsValueType)
                {
                    objectType = outputElement.XmlPrimitiveType.ToDataType();
                }
            }

            if (!objectType.IsVoid)
            {
                // Any non-void result is stored as "output" and returned by the end event, so the
                // variable name and the expression must match.
                callAction.ResultHandling.SetStoreInVariable(true, "output");
                var end = callAction.GetMicroflow().ObjectCollection.Objects.OfType<EndEvent>().First();
                end.ReturnValue = MicroflowExpression.FromString("$output");
            }
            return objectType;
        }

        ImportMappingElement CreateMappingElement(IImportMappingElementContainer container, Element element, SystemEntityType systemEntityType)
        {
            if (element == null)
                return null;

            switch (element.Type)
            {
                case ElementType.Object:
                    IList<Element> children = element.Children;
                    Element firstChild = children.FirstOrDefault();
                    // A single-occurrence wrapper with exactly one non-value child is skipped, and
                    // the child becomes the root. For example, a response holding only an Order
                    // object maps Order directly, and this repeats through nested wrappers.
                    if (children.Count == 1 && firstChild != null && !firstChild.IsValueType && element.MaxOccurs == 1)
                        return CreateMappingElement(container, firstChild, systemEntityType);
                    return CreateObjectMappingElement(container, element, systemEntityType);

                case ElementType.Value:
                    return CreateValueMappingElement(container, element);

                default:
                    return null;
            }
        }

        ImportMappingObjectElement CreateObjectMappingElement(IImportMappingElementContainer container, Element element, SystemEntityType systemEntityType)
        {
            if (element == null || !element.IsObjectType)
                return null;

            var impotMappingObjectElement = new ImportMappingObjectElement(container, element.Path, element.IsMany, element.Occurrence);

            foreach (var childElement in element.Children)
            {
                // For a system entity, children named after the blocked system attributes are left
                // out; every child is kept when the type is None.
                if (systemEntityType != SystemEntityType.None && !IsSystemEntityWritableAttribute(childElement.LocalName))
                    continue;

                ImportMappingElement childMappingElement;
                if (childElement.IsObjectType)
                    childMappingElement = CreateMappingElement(impotMappingObjectElement, childElement, systemEntityType);
                else
                    childMappingElement = CreateValueMappingElement(impotMappingObjectElement, childElement);
                if (childMappingElement != null)
                    impotMappingObjectElement.AddChild(childMappingElement);
            }

            return impotMappingObjectElement;
        }

        /// <summary>
        /// Returns false only for the three listed system attribute names, compared by exact,
        /// case-sensitive string equality; the list is rebuilt on every call.
        /// </summary>
        bool IsSystemEntityWritableAttribute(string attributeName)
        {
            List<string> blockerAttributes = new List<string>
                                                 {
                                                     SystemModule.FileDocumentFileIDId.Name,
                                                     SystemModule.FileDocumentHasContentsId.Name,
                                                     SystemModule.ImagePublicThumbnailPathId.Name
                                                 };

            return !blockerAttributes.Contains(attributeName);
        }


        ImportMappingValueElement CreateValueMappingElement(IImportMappingElementContainer container, Element element)
        {
            if (element == null || !element.IsValueType)
                return null;
            // Value elements can only sit inside an object element; under any other container this
            // returns null.
            var objectContainer = container as ImportMappingObjectElement;
            return objectContainer == null ? null : new ImportMappingValueElement(objectContainer, element.Path, element.IsMany, element.Occurrence, element.XmlPrimitiveType.ToDataType(), element.IsXmlAttribute, element.IsContent);
        }
    }
}
