/*
 * Holds the settings of a mapping document: the list of root mapping elements, plus identifiers
 * for the schema source the mapping is built on. That source can be an XML schema, a JSON
 * structure, a message definition, an imported web service operation or a generic mapping source
 * reference. Every stored value sits in an undo-aware wrapper bound to the document, so edits take
 * part in undo. The chosen source drives several things: the mapping type and the content types
 * derived from it, the root schema element resolved by GetRootElement, and the element trees built
 * for editing. Check validates the source first, then the mapping elements against that root, and
 * requires exactly one source to be set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Zenranix.Common;
using Zenranix.ModelSDK;
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.CodeGeneration;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.DataContract;
using Zenranix.Modeler.Integration.JsonSchema;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Properties;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Utility.Network;

namespace Zenranix.Modeler.Integration
{
	[ModelClass("Mappings", "MappingDocument", SdkName = "Mappings$MappingDocument")]
	public abstract class MappingDocument : NamedDocument, IMappingDocument, INamedDocument, IDocument, IDocumentBase, IHasContext, IUndoManagerProvider, IStorageUnit, IStorageObject, IDocumentObject, IHelpPageNameProvider, Zenranix.ModelSDK.Structures.IElement, INamedDocumentObject, INamedObject, IDocumentedObject, IIdentifiable, ICopyable, IDeletable, IRootMappingElementContainer, IMappingElementContainer, ICheckable, IHasUsages, UIFramework.Properties.ICustomPropertiesProvider
	{
		public const string DEFAULT_ROOT_ELEMENT_NAME = "";

		public const string DEFAULT_SERVICE_NAME = "";

		public const string DEFAULT_OPERATION_NAME = "";

		public const string DEFAULT_PUBLIC_NAME = "";

		/// <summary>
		/// The persisted root mapping elements. Public callers get either a read-only wrapper or a
		/// copied list; changes go through the child methods or SetMappingElements so that they are
		/// undoable.
		/// </summary>
		private readonly UndoAwareList<IObjectMappingElement> rootMappingElements;

		/// <summary>
		/// The source identifiers below start as null, and the names start at the class's default
		/// constants. A set identifier selects the kind of source.
		/// </summary>
		private readonly UndoAware<XmlSchemaIdentifier> _xmlSchemaId;

		private readonly UndoAware<JsonStructureIdentifier> _jsonStructureId;

		private readonly UndoAware<string> _rootElementName;

		private readonly UndoAware<ImportedWebServiceIdentifier> _importedWebServiceId;

		private readonly UndoAware<string> _serviceName;

		private readonly UndoAware<string> _operationName;

		private readonly UndoAware<MessageDefinitionIdentifier> _messageDefinitionId;

		private readonly UndoAware<MappingSourceReference> _mappingSourceReference;

		private readonly UndoAware<string> _publicName;

		/// <summary>
		/// A private view of the same undo-aware list, exposed only to persistence under the
		/// "Elements" model property.
		/// </summary>
		[ModelProperty("Elements", RetentionType.DbAndDocument, SdkName = "rootMappingElements")]
		private IList<IObjectMappingElement> DbRootMappingelements => rootMappingElements;

		[ModelProperty("XmlSchema", RetentionType.DbAndDocument, SdkName = "xmlSchema", Optional = true)]
		public XmlSchemaIdentifier XmlSchemaId
		{
			get
			{
				return _xmlSchemaId.Value;
			}
			set
			{
				_xmlSchemaId.Value = value;
			}
		}

		[ModelProperty("JsonStructure", RetentionType.DbAndDocument, SdkName = "jsonStructure", Optional = true)]
		public JsonStructureIdentifier JsonStructureId
		{
			get
			{
				return _jsonStructureId.Value;
			}
			set
			{
				_jsonStructureId.Value = value;
			}
		}

		[ModelProperty("XsdRootElementName", RetentionType.DbAndDocument, SdkName = "rootElementName")]
		public string RootElementName
		{
			get
			{
				return _rootElementName.Value;
			}
			set
			{
				_rootElementName.Value = value;
			}
		}

		[ModelProperty("WsdlFile", RetentionType.DbAndDocument, SdkName = "importedWebService", Optional = true)]
		public ImportedWebServiceIdentifier ImportedWebServiceId
		{
			get
			{
				return _importedWebServiceId.Value;
			}
			set
			{
				_importedWebServiceId.Value = value;
			}
		}

		[ModelProperty("ServiceName", RetentionType.DbAndDocument, SdkName = "serviceName")]
		public string ServiceName
		{
			get
			{
				return _serviceName.Value;
			}
			set
			{
				_serviceName.Value = value;
			}
		}

		[ModelProperty("OperationName", RetentionType.DbAndDocument, SdkName = "operationName")]
		public string OperationName
		{
			get
			{
				return _operationName.Value;
			}
			set
			{
				_operationName.Value = value;
			}
		}

		[ModelProperty("MessageDefinition", RetentionType.DbAndDocument, SdkName = "messageDefinition", Optional = true)]
		public MessageDefinitionIdentifier MessageDefinitionId
		{
			get
			{
				return _messageDefinitionId.Value;
			}
			set
			{
				_messageDefinitionId.Value = value;
			}
		}

		[ModelProperty("MappingSourceReference", RetentionType.DbOnly, SdkName = "mappingSourceReference", IsPublic = true, Optional = true)]
		public MappingSourceReference MappingSourceReference
		{
			get
			{
				return _mappingSourceReference.Value;
			}
			set
			{
				// The value is stored before its Container is pointed back at this document, so
				// the reference can reach its owner. Assigning null clears the value without
				// touching the old reference.
				_mappingSourceReference.Value = value;
				if (value != null)
				{
					value.Container = this;
				}
			}
		}

		[ModelProperty("PublicName", RetentionType.DbOnly, SdkName = "publicName")]
		public string PublicName
		{
			get
			{
				return _publicName.Value;
			}
			set
			{
				_publicName.Value = value;
			}
		}

		/// <summary>
		/// Supplied by subclasses, like ParameterDataTypes, IsImport and GetWebServiceRootElement
		/// below.
		/// </summary>
		public abstract IEntity ParameterEntity { get; set; }

		public abstract DataTypesList ParameterDataTypes { get; }

		[ModelProperty("SupportedContentTypesRuntime", RetentionType.SchemaOnly, SdkName = "supportedContentTypesRuntime")]
		private IList<ContentType> SupportedContentTypesRuntime => GetSupportedContentTypesRuntime();

		public IList<IObjectMappingElement> RootMappingElements => EnumerableUtil.ReadOnly<IObjectMappingElement>(rootMappingElements);

		/// <summary>
		/// Builds a new list on every read, so adding to or removing from the result does not
		/// change the document.
		/// </summary>
		public IList<IMappingElement> Children => DbRootMappingelements.Cast<IMappingElement>().ToList();

		public abstract bool IsImport
		{
			get;
		}

		public JSchema JSchema(JsonSchemaVersion version)
		{
			return this.GenerateJSchema(version);
		}

		/// <summary>
		/// Uses PublicName unless it is null or empty, then falls back to the resolved message
		/// definition's name. It is null when neither is available.
		/// </summary>
		public string SchemaName
		{
			get
			{
				if (!string.IsNullOrEmpty(PublicName))
				{
					return PublicName;
				}
				return this.MessageDefinition?.Name;
			}
		}

		public MxXmlSchema MxXmlSchema
		{
			get
			{
				// Resolves the stored identifier in the context of this document. The setter keeps
				// only the identifier, and assigning null clears the source.
				return IdentifierUtil.Resolve<MxXmlSchema>(XmlSchemaId, this);
			}
			set
			{
				XmlSchemaId = value?.Identifier;
			}
		}

		public JsonStructure JsonStructure
		{
			get
			{
				return IdentifierUtil.Resolve<JsonStructure>(JsonStructureId, this);
			}
			set
			{
				JsonStructureId = value?.Identifier;
			}
		}

		public MessageDefinition MessageDefinition
		{
			get
			{
				return IdentifierUtil.Resolve<MessageDefinition>(MessageDefinitionId, this);
			}
			set
			{
				MessageDefinitionId = value?.Identifier;
			}
		}

		public IImportedWebService ImportedWebService
		{
			get
			{
				return IdentifierUtil.Resolve<IImportedWebService>(ImportedWebServiceId, this);
			}
			set
			{
				ImportedWebServiceId = ((value == null) ? null : value.Identifier);
			}
		}

		public MappingType MappingType
		{
			get
			{
				// A mapping source reference or a JSON structure makes the mapping JSON. Without
				// those, no message definition means XML, which covers both XML schemas and web
				// services. Example: only MessageDefinitionId set gives Entity, and with
				// JsonStructureId also set the result is Json.
				if (MappingSourceReference != null || JsonStructureId != null)
				{
					return MappingType.Json;
				}
				if (!(MessageDefinitionId != null))
				{
					return MappingType.Xml;
				}
				return MappingType.Entity;
			}
		}

		public IEnumerable<ContentType> AllowedContentTypes
		{
			get
			{
				switch (MappingType)
				{
				case MappingType.Xml:
					return EnumerableUtil.From(ContentType.Xml);
				case MappingType.Json:
					return EnumerableUtil.From(ContentType.Json);
				// Entity mappings accept both JSON and XML.
				default:
					return EnumerableUtil.From(ContentType.Json, ContentType.Xml);
				}
			}
		}

		protected MappingDocument(IFolder container, string name)
			: base(container, name)
		{
			rootMappingElements = new UndoAwareList<IObjectMappingElement>(this);
			_xmlSchemaId = new UndoAware<XmlSchemaIdentifier>(this, null, false);
			_jsonStructureId = new UndoAware<JsonStructureIdentifier>(this, null, false);
			_rootElementName = new UndoAware<string>(this, "", false);
			_importedWebServiceId = new UndoAware<ImportedWebServiceIdentifier>(this, null, false);
			_serviceName = new UndoAware<string>(this, "", false);
			_operationName = new UndoAware<string>(this, "", false);
			_messageDefinitionId = new UndoAware<MessageDefinitionIdentifier>(this, null, false);
			_mappingSourceReference = new UndoAware<MappingSourceReference>(this, null, false);
			_publicName = new UndoAware<string>(this, "", false);
		}

		public IList<IMappingElement> GetChildren()
		{
			return Children;
		}

		public void AddChild(IMappingElement child)
		{
			// Elements that are not object mapping elements are ignored silently; the same holds
			// for InsertChild and RemoveChild.
			IObjectMappingElement objectMappingElement = child as IObjectMappingElement;
			if (objectMappingElement != null)
			{
				rootMappingElements.Add(objectMappingElement);
			}
		}

		public void InsertChild(int index, IMappingElement child)
		{
			IObjectMappingElement objectMappingElement = child as IObjectMappingElement;
			if (objectMappingElement != null)
			{
				rootMappingElements.Insert(index, objectMappingElement);
			}
		}

		public void RemoveChild(IMappingElement child)
		{
			IObjectMappingElement objectMappingElement = child as IObjectMappingElement;
			if (objectMappingElement != null)
			{
				rootMappingElements.Remove(objectMappingElement);
			}
		}

		public IMappingElement FindChild(IElementPath elementPath)
		{
			// Searches root elements in list order and returns the first match, or null when no
			// root element contains the path.
			foreach (IObjectMappingElement rootMappingElement in rootMappingElements)
			{
				IMappingElement mappingElement = rootMappingElement.FindMappingElement(elementPath);
				if (mappingElement != null)
				{
					return mappingElement;
				}
			}
			return null;
		}

		public IElement GetRootElement()
		{
			// When no source is selected, HasValidSource returns true, so the lookup falls through
			// to GetWebServiceRootElement.
			if (!HasValidSource())
			{
				return null;
			}
			// The order of checks sets the precedence: XML schema, then JSON structure, then
			// message definition, then mapping source reference, then web service. For an XML
			// schema, the root element whose qualified name text equals RootElementName is chosen,
			// or null if none matches.
			if (MxXmlSchema != null)
			{
				return MxXmlSchema.RootElements.FirstOrDefault((IElement e) => e.QualifiedName.ToString() == RootElementName);
			}
			if (JsonStructure != null)
			{
				return JsonStructure.RootElement;
			}
			if (MessageDefinition != null)
			{
				return MessageDefinition.RootElement;
			}
			if (MappingSourceReference != null)
			{
				return MappingSourceReference.MappingSource?.RootElement;
			}
			return GetWebServiceRootElement();
		}

		protected abstract IElement GetWebServiceRootElement();

		public void SetMappingElements(IEnumerable<IObjectMappingElement> newElements)
		{
			// Clearing and refilling run as a single undo step, so undo restores the previous list
			// as a whole.
			UndoManager.Do(this, "set elements of mapping", delegate
			{
				rootMappingElements.Clear();
				rootMappingElements.AddRange(newElements);
			});
		}

		public bool HasValidSource()
		{
			// Only the first source found is checked, in the same order as GetRootElement. Here,
			// though, an imported web service is tested before a mapping source reference. An
			// imported web service counts only if it is valid and contains the named service
			// operation.
			if (MxXmlSchema != null)
			{
				return MxXmlSchema.RootElements.Any();
			}
			if (JsonStructure != null)
			{
				return JsonStructure.RootElement != null;
			}
			if (MessageDefinition != null)
			{
				return MessageDefinition.HasRootElement;
			}
			if (ImportedWebService != null)
			{
				if (ImportedWebService.IsValid)
				{
					return HasValidWebServiceOperation();
				}
				return false;
			}
			if (MappingSourceReference != null)
			{
				return MappingSourceReference.HasValidSource();
			}
			// No source at all counts as valid; Check reports that case through the source count
			// instead.
			return true;
		}

		protected virtual bool HasValidWebServiceOperation()
		{
			// Subclasses may override how the service operation is validated; by default it is
			// looked up by ServiceName and OperationName.
			return ImportedWebService.FindOperation(ServiceName, OperationName) != null;
		}

		public void CheckAgainstSchema(IProblems problems)
		{
			IElement rootElement = GetRootElement();
			// Without a root element no element can be checked, so a single error is reported and
			// the per-element checks are skipped.
			if (rootElement == null)
			{
				problems.AddError(ProblemDescriptions.CE0270__NO_ROOT_ELEMENT_COULD_BE_FOUND_IN_SCHEMA).At(this);
				return;
			}
			foreach (IObjectMappingElement rootMappingElement in rootMappingElements)
			{
				rootMappingElement.CheckAgainstSchema(problems, rootElement);
			}
		}

		/// <summary>
		/// An empty list of root elements counts as mapped.
		/// </summary>
		public bool IsMapped()
		{
			foreach (IObjectMappingElement rootMappingElement in rootMappingElements)
			{
				if (!rootMappingElement.IsMapped())
				{
					return false;
				}
			}
			return true;
		}

		public override void Check(IProblems problems)
		{
			base.Check(problems);
			// An invalid source stops the check early, so no schema, emptiness or mapping errors
			// are added on top of it.
			if (!HasValidSource())
			{
				problems.AddError(ProblemDescriptions.CE0271__SELECTED_SOURCE_NOT_VALID).At(this);
				return;
			}
			CheckAgainstSchema(problems);
			if (rootMappingElements.Count == 0)
			{
				problems.AddWarning(ProblemDescriptions.CW0158__EMPTY_MAPPING_SCHEMA_ELEMENTS_SELECTED).At(this);
			}
			if (!IsMapped())
			{
				problems.AddError(ProblemDescriptions.CE0272__SOME_SCHEMA_ELEMENTS_HAVE_NO_MAPPING_DEFINED).At(this);
			}
			// Exactly one source must be set. Example: XmlSchemaId and JsonStructureId both set
			// give a count of 2, and no source at all gives 0; both cases report the error.
			if (new object[5]
			{
				MessageDefinitionId,
				JsonStructureId,
				XmlSchemaId,
				ImportedWebServiceId,
				MappingSourceReference
			}.Count((object v) => v != null) != 1)
			{
				problems.AddError(ProblemDescriptions.CE6896__MULTIPLE_MAPPING_TYPE_SOURCES_NOT_SUPPORTED).At(this);
			}
		}

		public void DoGenerateDomainModel(IDialogs dialogs, IGlobalTransactionManager globalTransactionManager, IOptionProvider optionProvider)
		{
			// Without a resolvable root element the user gets a message and nothing is generated.
			if (GetRootElement() == null)
			{
				dialogs.Info("Please select elements before generating a domain model.");
				return;
			}
			MapAutomaticallySettings mapAutomaticallySettings = new MapAutomaticallySettings
			{
				ShowLog = true
			};
			// Generation runs inside one global transaction with logging switched on, so the user
			// sees a summary of changes.
			globalTransactionManager.Do("Generate domain model", delegate
			{
				GenerateDomainModel(mapAutomaticallySettings, dialogs);
			});
		}

		public IElement GetElement(IElementPath elementPath)
		{
			IElement rootElement = GetRootElement();
			if (rootElement == null)
			{
				return null;
			}
			return ElementUtil.FindElement(rootElement, elementPath);
		}

		public void GenerateDomainModel(MapAutomaticallySettings mapAutomaticallySettings, IDialogs dialogs)
		{
			// Entities are generated into the domain model of the module that contains this
			// document. Positions are set once, after every root element has been processed.
			IDomainModel domainModel = this.GetModule().DomainModel;
			DomainModelGenerator domainModelGenerator = new DomainModelGenerator(this, domainModel, mapAutomaticallySettings);
			foreach (IObjectMappingElement item in RootMappingElements)
			{
				domainModelGenerator.Generate(item);
			}
			domainModelGenerator.SetPositions();
			if (!mapAutomaticallySettings.ShowLog)
			{
				return;
			}
			if (!domainModelGenerator.Messages.Any())
			{
				dialogs.Info("Nothing has been changed.");
				return;
			}
			// The generator's messages are joined with CRLF and shown as details. They are not
			// localized.
			string message = string.Join("\r\n", domainModelGenerator.Messages);
			dialogs.Info("See details for the changes that have been applied.", Localizations.NotI18n(message));
		}

		public LegacyElementNode LegacyGetRootElementNode(bool initializeFromMappingElements, IElement rootElement = null)
		{
			// A caller-supplied root element is used as given; otherwise the document's own root
			// is resolved.
			if (rootElement == null)
			{
				rootElement = GetRootElement();
			}
			if (rootElement == null)
			{
				return null;
			}
			LegacyElementNodeInitializer legacyElementNodeInitializer = new LegacyElementNodeInitializer(this);
			LegacyElementNode legacyElementNode = rootElement.LegacyCreateElementNode(IsImport);
			// Either the check states are taken from the existing mapping elements, or the root
			// node is expanded and Check is called on it.
			if (initializeFromMappingElements)
			{
				legacyElementNodeInitializer.InitChecks(legacyElementNode);
			}
			else
			{
				legacyElementNode.IsExpanded = true;
				legacyElementNode.Check();
			}
			return legacyElementNode;
		}

		/// <summary>
		/// The same tree as LegacyGetRootElementNode, built from ElementNode (JSON elements give
		/// JSON nodes, every other element an XML node) and initialized by ElementNodeInitializer.
		/// </summary>
		public ElementNode GetRootElementNode(bool initializeFromMappingElements = false, IElement rootElement = null)
		{
			// The root is resolved and initialized the same way as in LegacyGetRootElementNode.
			if (rootElement == null)
			{
				rootElement = GetRootElement();
			}
			if (rootElement == null)
			{
				return null;
			}
			ElementNode elementNode = rootElement is IJsonElement
				? new JsonElementNode(rootElement, IsImport)
				: new XmlElementNode(rootElement, IsImport);
			if (initializeFromMappingElements)
			{
				new ElementNodeInitializer(this).InitChecks(elementNode);
			}
			else
			{
				elementNode.SetIsExpanded(true);
				elementNode.Check();
			}
			return elementNode;
		}

		public virtual void ClearMappingElements()
		{
			// Each root element is cleared in place with the flag set to true. The elements
			// themselves stay in the list.
			foreach (IObjectMappingElement rootMappingElement in rootMappingElements)
			{
				rootMappingElement.Clear(true);
			}
		}

		public IPropertyCollection GetCustomProperties()
		{
			// The property view receives this document under the "MappingDocument" parameter, and
			// the created view is cast to a property collection.
			ViewParameters viewParameters = new ViewParameters();
			viewParameters.AddParameter("MappingDocument", this);
			return (IPropertyCollection)ViewFactory.CreateView(ViewType.MappingDocumentProperties, viewParameters);
		}

		public bool Persistable
		{
			get
			{
				// True when at least one child is persistable, so a document with no root elements
				// is not persistable.
				return Children.Any((IMappingElement child) => child.Persistable);
			}
		}

		/// <summary>
		/// Reports each source identifier as a usage, as subclasses may extend it.
		/// </summary>
		public virtual void CollectUsages(AddUsageCallback addUsage)
		{
			addUsage(this, XmlSchemaId, "Xml schema", null, null, true, false);
			addUsage(this, JsonStructureId, "Json structure", null, null, true, false);
			addUsage(this, ImportedWebServiceId, "Imported web service", null, null, true, false);
			addUsage(this, MessageDefinitionId, "Message definition", null, null, true, false);
		}

		/// <summary>
		/// The interface implementation adds the message definition's parent and, for a mapping
		/// source reference, its document. The usage for that document is described by the resolved
		/// type's name.
		/// </summary>
		void IHasUsages.CollectUsages(AddUsageCallback addUsage)
		{
			CollectUsages(addUsage);
			if (MessageDefinitionId != null)
			{
				addUsage(this, MessageDefinitionId.ParentId, "Message definition", null, null, true, false);
			}
			IMappingSourceIdentifier mappingSourceId = MappingSourceReference?.MappingSourceId;
			if (mappingSourceId != null)
			{
				addUsage(this, mappingSourceId.DocumentId, Description.Type(mappingSourceId.DocumentId.ResolvedType), null, null, true, false);
			}
		}

		public IList<ContentType> GetSupportedContentTypesRuntime()
		{
			return AllowedContentTypes.ToList();
		}

		public override string GetHelpPageName()
		{
			return "mapping-documents";
		}
	}
}
