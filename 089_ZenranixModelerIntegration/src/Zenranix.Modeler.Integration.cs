/*
 * Models published web services. SystemIdDataAttribute is a read-only integer ID member for an
 * entity. VersionedService is one version of a published service: its settings and operations are
 * kept in UndoAware fields and saved through their ModelProperty attributes, Check validates them,
 * and WsdlBuilder turns them into WSDL or XSD text under the application root plus "ws/".
 * WebServiceRouteInfoProvider gives the deployment build its web service routes once a project
 * holds any published service. Both model classes create every field with its default first; only
 * then do the public constructors set their own values.
 */
using Zenranix.Modeler.Utility;
namespace Zenranix.Modeler.Integration {
	
	[Zenranix.Modeler.Common.SelectableElement]
	[Zenranix.Modeler.Storage.ModelClass("WebServices", "SystemIdDataAttribute", SdkName = "WebServices$SystemIdDataAttribute")]
	public sealed class SystemIdDataAttribute : DataMember, IDataMember, ISystemIdDataAttribute, IHasPublicDocumentation, Zenranix.Modeler.Common.IHasUsages {
		
		public const string DEFAULT_SUMMARY = "";
		
		public const string DEFAULT_DESCRIPTION = "";
		
		/// <summary>
		/// A plain field, not UndoAware, so writes through EntityId bypass the UndoAware wrapper
		/// that Summary and Description go through.
		/// </summary>
		private Zenranix.Modeler.DomainModels.EntityIdentifier entityId;
		
		private readonly Zenranix.Modeler.Utility.UndoAware<string> _summary;
		
		private readonly Zenranix.Modeler.Utility.UndoAware<string> _description;
		
		/// <summary>
		/// Chains to the container-only constructor first, so the UndoAware fields exist before
		/// EntityId and ExposedName are assigned.
		/// </summary>
		public SystemIdDataAttribute(Zenranix.Modeler.Common.IDocumentObject container, Zenranix.Modeler.DomainModels.EntityIdentifier entityId) : 
				this(container) {
			this.EntityId = entityId;
			this.ExposedName = "ID";
		}
		
		public SystemIdDataAttribute(Zenranix.Modeler.Common.IDocumentObject container) : 
				base(container) {
			// Built this way, EntityId stays null until it is set, and DataMemberId then returns
			// null too.
			this.entityId = null;
			this._summary = new Zenranix.Modeler.Utility.UndoAware<string>(this, DEFAULT_SUMMARY, false);
			this._description = new Zenranix.Modeler.Utility.UndoAware<string>(this, DEFAULT_DESCRIPTION, false);
		}
		
		/// <summary>
		/// The type is Integer whatever entity the attribute belongs to.
		/// </summary>
		public override Zenranix.Modeler.Common.DataType DataType {
			get {
				return Zenranix.Modeler.Common.DataType.Integer;
			}
		}
		
		/// <summary>
		/// The member's identity is the entity identifier, so two attributes of the same entity
		/// count as the same member in Compare.
		/// </summary>
		public override Zenranix.Modeler.Common.Identifier DataMemberId {
			get {
				return this.EntityId;
			}
		}
		
		/// <summary>
		/// Only DescriptionType.Type gets the short fixed text. Every other type gets localized
		/// text with the container's EntityId filled in, not this attribute's EntityId. The cast
		/// throws InvalidCastException when the container is not an IDataEntityBase.
		/// </summary>
		public Zenranix.Modeler.Internationalization.LocalizableString GetCustomDescription(Zenranix.Modeler.Utility.DescriptionType descriptionType) {
			if ((descriptionType != Zenranix.Modeler.Utility.DescriptionType.Type)) {
				return Zenranix.Modeler.Internationalization.Localizations.I18n("System ID of entity {0}", ((IDataEntityBase)(this.Container)).EntityId);
			}
			else {
				return "System ID";
			}
		}
		
		/// <summary>
		/// Another kind of member, or null, never matches. Two system ID attributes match when
		/// their identifiers are equal under the identifier type's == operator.
		/// </summary>
		public override bool Compare(IDataMember otherDataMember) {
			SystemIdDataAttribute sysIdAttributeB = (otherDataMember as SystemIdDataAttribute);
			if ((sysIdAttributeB == null)) {
				return false;
			}
			return (sysIdAttributeB.DataMemberId == this.DataMemberId);
		}
		
		/// <summary>
		/// This member adds no problems of its own.
		/// </summary>
		public override void Check(Zenranix.Modeler.Common.IProblems problems) {
		}
		
		public override string DisplayName {
			get {
				return "ID";
			}
		}
		
		/// <summary>
		/// IsKey comes from the base class and only picks between the key icon and the plain
		/// attribute icon.
		/// </summary>
		public override Eto.Drawing.Image EtoImage {
			get {
				if (this.IsKey) {
					return Zenranix.Modeler.Theming.EtoIcons.KeyAttribute;
				}
				else {
					return Zenranix.Modeler.Theming.EtoIcons.Attribute;
				}
			}
		}
		
		public override bool IsSortable {
			get {
				return true;
			}
		}
		
		public override bool IsFilterable {
			get {
				return true;
			}
		}
		
		/// <summary>
		/// These explicit interface members forward to the public properties, so both paths read
		/// the same UndoAware values.
		/// </summary>
		string Zenranix.Modeler.Integration.IDataMember.Summary {
			get {
				return this.Summary;
			}
		}
		
		string Zenranix.Modeler.Integration.IDataMember.Description {
			get {
				return this.Description;
			}
		}
		
		/// <summary>
		/// Optional, so a stored model may lack the entity and leave EntityId null.
		/// </summary>
		[Zenranix.Modeler.Storage.ModelProperty("Entity", Zenranix.Modeler.Storage.RetentionType.DesignTime, SdkName = "entity", Optional = true)]
		public Zenranix.Modeler.DomainModels.EntityIdentifier EntityId {
			get {
				return this.entityId;
			}
			set {
				this.entityId = value;
			}
		}
		
		[Zenranix.Modeler.Storage.ModelProperty("Summary", Zenranix.Modeler.Storage.RetentionType.DesignTime, SdkName = "summary")]
		public string Summary {
			get {
				return this._summary.Value;
			}
			set {
				this._summary.Value = value;
			}
		}
		
		[Zenranix.Modeler.Storage.ModelProperty("Description", Zenranix.Modeler.Storage.RetentionType.DesignTime, SdkName = "description")]
		public string Description {
			get {
				return this._description.Value;
			}
			set {
				this._description.Value = value;
			}
		}
		
		/// <summary>
		/// Reports the entity reference under the label "Entity", even when EntityId is null.
		/// </summary>
		public void CollectUsages(Zenranix.Modeler.Common.AddUsageCallback addUsage) {
			addUsage(this, this.EntityId, "Entity");
		}
	}
	
	/// <summary>
	/// The container is the published service document; Name and the exposed-name check read the
	/// container rather than a field of their own.
	/// </summary>
	[Zenranix.Modeler.Common.SelectableElement]
	[Zenranix.Modeler.Utility.UIName("Published web service")]
	[Zenranix.Modeler.Storage.ModelClass("WebServices", "VersionedServiceImpl", SdkName = "WebServices$VersionedService")]
	public class VersionedService : Zenranix.Modeler.Common.DocumentObject<IPublishedServiceBase>, Zenranix.Modeler.Common.ICheckable, Zenranix.Modeler.Storage.IStorageObject, Zenranix.Modeler.Common.IHasUsages {
		
		public const string DEFAULT_DOCUMENTATION = "";
		
		/// <summary>
		/// Check warns while TargetNamespace still equals this value, so that users replace it.
		/// </summary>
		public const string DEFAULT_TARGET_NAMESPACE = "http://www.example.com/";
		
		public const Zenranix.Modeler.Integration.HeaderAuthentication DEFAULT_HEADER_AUTHENTICATION = Zenranix.Modeler.Integration.HeaderAuthentication.None;
		
		public const bool DEFAULT_OPTIMIZED_XML = true;
		
		public const Zenranix.Modeler.Integration.ObjectHandlingBackupEnum DEFAULT_OBJECT_HANDLING_BACKUP = Zenranix.Modeler.Integration.ObjectHandlingBackupEnum.Create;
		
		public const int DEFAULT_VERSION_NUMBER = 0;
		
		public const string DEFAULT_CAPTION = "";
		
		public const string DEFAULT_DESCRIPTION = "";
		
		public const bool DEFAULT_VALIDATE = false;
		
		public const Zenranix.Modeler.Integration.AppServiceState DEFAULT_APP_SERVICE_STATE = Zenranix.Modeler.Integration.AppServiceState.Draft;
		
		private readonly Zenranix.Modeler.Utility.UndoAware<string> _documentation;
		
		private readonly Zenranix.Modeler.Utility.UndoAware<string> _targetNamespace;
		
		private readonly Zenranix.Modeler.Utility.UndoAware<Zenranix.Modeler.Integration.HeaderAuthentication> _headerAuthentication;
		
		/// <summary>
		/// Operations hands out this list directly. Items added through it keep whatever Container
		/// they had, unlike items added through AddOperation.
		/// </summary>
		private readonly Zenranix.Modeler.Undo.UndoAwareList<PublishedOperation> operations;
		
		private readonly Zenranix.Modeler.Utility.UndoAware<bool> _optimizedXml;
		
		private readonly Zenranix.Modeler.Utility.UndoAware<Zenranix.Modeler.Integration.ImportMappingIdentifier> _headerImportMappingId;
		
		private readonly Zenranix.Modeler.Utility.UndoAware<Zenranix.Modeler.Integration.ObjectHandlingBackupEnum> _objectHandlingBackup;
		
		private readonly Zenranix.Modeler.Utility.UndoAware<Zenranix.Modeler.Microflows.MicroflowIdentifier> _headerMicroflowId;
		
		private readonly Zenranix.Modeler.Utility.UndoAware<int> _versionNumber;
		
		private readonly Zenranix.Modeler.Utility.UndoAware<string> _caption;
		
		private readonly Zenranix.Modeler.Utility.UndoAware<string> _description;
		
		private readonly Zenranix.Modeler.Utility.UndoAware<Zenranix.Modeler.Images.ImageIdentifier> _imageId;
		
		private readonly Zenranix.Modeler.Utility.UndoAware<bool> _validate;
		
		private readonly Zenranix.Modeler.Utility.UndoAware<Zenranix.Modeler.Integration.AppServiceState> _appServiceState;
		
		/// <summary>
		/// The private constructor sets every default first. Then a single UndoManager.JustDo call
		/// sets the caption from the container's name run through DeCamelCase, the box-plus image,
		/// and the optimizedXml argument.
		/// </summary>
		public VersionedService(Zenranix.Modeler.Integration.IPublishedServiceBase container, bool optimizedXml = true) : 
				this(container) {
			Zenranix.Modeler.Undo.UndoManager.JustDo(this, delegate() {
						this.Caption = Zenranix.Modeler.Utility.StringUtil.DeCamelCase(container.Name);
						this.ImageId = Zenranix.Modeler.Projects.SystemModule.BoxPlusImage;
						this.OptimizedXml = optimizedXml;
					});
		}
		
		/// <summary>
		/// The identifier fields (header import mapping, header microflow, image) start as null and
		/// every other field starts at its DEFAULT_ constant.
		/// </summary>
		private VersionedService(Zenranix.Modeler.Integration.IPublishedServiceBase container) : 
				base(container) {
			this._documentation = new Zenranix.Modeler.Utility.UndoAware<string>(this, DEFAULT_DOCUMENTATION, false);
			this._targetNamespace = new Zenranix.Modeler.Utility.UndoAware<string>(this, DEFAULT_TARGET_NAMESPACE, false);
			this._headerAuthentication = new Zenranix.Modeler.Utility.UndoAware<Zenranix.Modeler.Integration.HeaderAuthentication>(this, DEFAULT_HEADER_AUTHENTICATION, false);
			this.operations = new Zenranix.Modeler.Undo.UndoAwareList<PublishedOperation>(this);
			this._optimizedXml = new Zenranix.Modeler.Utility.UndoAware<bool>(this, DEFAULT_OPTIMIZED_XML, false);
			this._headerImportMappingId = new Zenranix.Modeler.Utility.UndoAware<Zenranix.Modeler.Integration.ImportMappingIdentifier>(this, null, false);
			this._objectHandlingBackup = new Zenranix.Modeler.Utility.UndoAware<Zenranix.Modeler.Integration.ObjectHandlingBackupEnum>(this, DEFAULT_OBJECT_HANDLING_BACKUP, false);
			this._headerMicroflowId = new Zenranix.Modeler.Utility.UndoAware<Zenranix.Modeler.Microflows.MicroflowIdentifier>(this, null, false);
			this._versionNumber = new Zenranix.Modeler.Utility.UndoAware<int>(this, DEFAULT_VERSION_NUMBER, false);
			this._caption = new Zenranix.Modeler.Utility.UndoAware<string>(this, DEFAULT_CAPTION, false);
			this._description = new Zenranix.Modeler.Utility.UndoAware<string>(this, DEFAULT_DESCRIPTION, false);
			this._imageId = new Zenranix.Modeler.Utility.UndoAware<Zenranix.Modeler.Images.ImageIdentifier>(this, null, false);
			this._validate = new Zenranix.Modeler.Utility.UndoAware<bool>(this, DEFAULT_VALIDATE, false);
			this._appServiceState = new Zenranix.Modeler.Utility.UndoAware<Zenranix.Modeler.Integration.AppServiceState>(this, DEFAULT_APP_SERVICE_STATE, false);
		}
		
		public string Name {
			get {
				return base.Container.Name;
			}
		}
		
		/// <summary>
		/// Builds a new list on each read, so changing it does not touch the operations. AddEntry
		/// uses it to pick a name not yet taken.
		/// </summary>
		public System.Collections.Generic.IList<string> OperationNames {
			get {
				return System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(this.operations, delegate(PublishedOperation o) {
									return o.Name;
								}));
			}
		}
		
		/// <summary>
		/// This is the public face of HeaderImportMappingIdStorage; it carries no ModelProperty
		/// attribute itself.
		/// </summary>
		public Zenranix.Modeler.Integration.ImportMappingIdentifier HeaderImportMappingId {
			get {
				return this.HeaderImportMappingIdStorage;
			}
			set {
				// An unchanged value returns early, so ObjectHandlingBackup keeps any choice the
				// user already made.
				if ((this.HeaderImportMappingIdStorage == value)) {
					return;
				}
				this.HeaderImportMappingIdStorage = value;
				// Copies the root object handling from the new mapping. If the value is null or
				// does not resolve, the result is default(ObjectHandlingBackupEnum), the enum's
				// zero value, not DEFAULT_OBJECT_HANDLING_BACKUP. For example, choosing mapping M
				// whose RootObjectHandlingBackup is X sets ObjectHandlingBackup to X.
				this.ObjectHandlingBackup = (((((value == null)) ? (default(ObjectHandlingBackupEnum?)) : Zenranix.Modeler.Common.IdentifierUtil.Resolve(value, this)?.RootObjectHandlingBackup)) ?? default(Zenranix.Modeler.Integration.ObjectHandlingBackupEnum));
			}
		}
		
		[Zenranix.Modeler.Storage.ModelProperty("Documentation", Zenranix.Modeler.Storage.RetentionType.DesignTime, SdkName = "documentation")]
		public string Documentation {
			get {
				return this._documentation.Value;
			}
			set {
				this._documentation.Value = value;
			}
		}
		
		[Zenranix.Modeler.Storage.ModelProperty("TargetNamespace", Zenranix.Modeler.Storage.RetentionType.Runtime, SdkName = "targetNamespace")]
		public string TargetNamespace {
			get {
				return this._targetNamespace.Value;
			}
			set {
				this._targetNamespace.Value = value;
			}
		}
		
		[Zenranix.Modeler.Storage.ModelProperty("HeaderAuthentication", Zenranix.Modeler.Storage.RetentionType.Runtime, SdkName = "headerAuthentication")]
		public Zenranix.Modeler.Integration.HeaderAuthentication HeaderAuthentication {
			get {
				return this._headerAuthentication.Value;
			}
			set {
				this._headerAuthentication.Value = value;
			}
		}
		
		/// <summary>
		/// Mergeable marks the operation list for merging at the storage level.
		/// </summary>
		[Zenranix.Modeler.Storage.ModelProperty("Operations", Zenranix.Modeler.Storage.RetentionType.Runtime, SdkName = "operations", Mergeable = true)]
		public System.Collections.Generic.IList<PublishedOperation> Operations {
			get {
				return this.operations;
			}
		}
		
		[Zenranix.Modeler.Storage.ModelProperty("OptimizedXml", Zenranix.Modeler.Storage.RetentionType.Runtime, SdkName = "optimizedXml")]
		public bool OptimizedXml {
			get {
				return this._optimizedXml.Value;
			}
			set {
				this._optimizedXml.Value = value;
			}
		}
		
		/// <summary>
		/// This persisted property holds the mapping. Writes through it skip the
		/// ObjectHandlingBackup reset that the public HeaderImportMappingId setter performs.
		/// </summary>
		[Zenranix.Modeler.Storage.ModelProperty("ImportMapping", Zenranix.Modeler.Storage.RetentionType.Runtime, SdkName = "headerImportMapping", Optional = true)]
		private Zenranix.Modeler.Integration.ImportMappingIdentifier HeaderImportMappingIdStorage {
			get {
				return this._headerImportMappingId.Value;
			}
			set {
				this._headerImportMappingId.Value = value;
			}
		}
		
		[Zenranix.Modeler.Storage.ModelProperty("ObjectHandlingBackup", Zenranix.Modeler.Storage.RetentionType.Runtime, SdkName = "objectHandlingBackup")]
		public Zenranix.Modeler.Integration.ObjectHandlingBackupEnum ObjectHandlingBackup {
			get {
				return this._objectHandlingBackup.Value;
			}
			set {
				this._objectHandlingBackup.Value = value;
			}
		}
		
		[Zenranix.Modeler.Storage.ModelProperty("HeaderMicroflow", Zenranix.Modeler.Storage.RetentionType.Runtime, SdkName = "headerMicroflow", Optional = true)]
		public Zenranix.Modeler.Microflows.MicroflowIdentifier HeaderMicroflowId {
			get {
				return this._headerMicroflowId.Value;
			}
			set {
				this._headerMicroflowId.Value = value;
			}
		}
		
		[Zenranix.Modeler.Storage.ModelProperty("VersionNumber", Zenranix.Modeler.Storage.RetentionType.Runtime, SdkName = "versionNumber")]
		public int VersionNumber {
			get {
				return this._versionNumber.Value;
			}
			set {
				this._versionNumber.Value = value;
			}
		}
		
		[Zenranix.Modeler.Storage.ModelProperty("Caption", Zenranix.Modeler.Storage.RetentionType.DesignTime, SdkName = "caption")]
		public string Caption {
			get {
				return this._caption.Value;
			}
			set {
				this._caption.Value = value;
			}
		}
		
		[Zenranix.Modeler.Storage.ModelProperty("Description", Zenranix.Modeler.Storage.RetentionType.DesignTime, SdkName = "description")]
		public string Description {
			get {
				return this._description.Value;
			}
			set {
				this._description.Value = value;
			}
		}
		
		[Zenranix.Modeler.Storage.ModelProperty("Image", Zenranix.Modeler.Storage.RetentionType.DesignTime, SdkName = "image", Optional = true)]
		public Zenranix.Modeler.Images.ImageIdentifier ImageId {
			get {
				return this._imageId.Value;
			}
			set {
				this._imageId.Value = value;
			}
		}
		
		[Zenranix.Modeler.Storage.ModelProperty("Validate", Zenranix.Modeler.Storage.RetentionType.Runtime, SdkName = "validate")]
		public bool Validate {
			get {
				return this._validate.Value;
			}
			set {
				this._validate.Value = value;
			}
		}
		
		/// <summary>
		/// The state of a version of a published app service: a draft can still change, a consumable
		/// or deprecated version is what its consumers were given (the deployment writes metadata for
		/// consumable versions only). Set it through SetAppServiceState.
		/// </summary>
		[Zenranix.Modeler.Storage.ModelProperty("AppServiceState", Zenranix.Modeler.Storage.RetentionType.Runtime, SdkName = "appServiceState")]
		public Zenranix.Modeler.Integration.AppServiceState AppServiceState {
			get {
				return this._appServiceState.Value;
			}
			// The setter is protected, so outside code must go through SetAppServiceState.
			protected set {
				this._appServiceState.Value = value;
			}
		}
		
		public bool IsDraft {
			get {
				return (this.AppServiceState == Zenranix.Modeler.Integration.AppServiceState.Draft);
			}
		}
		
		public void SetAppServiceState(Zenranix.Modeler.Integration.AppServiceState newState) {
			// Setting the current state again writes nothing to the undo-aware field.
			if ((this.AppServiceState == newState)) {
				return;
			}
			this.AppServiceState = newState;
		}
		
		/// <summary>
		/// Version number 0 means no version was given; it reads "(unversioned)".
		/// </summary>
		public string Version {
			get {
				// For example, VersionNumber 3 gives "3", and 0 gives the unversioned text.
				return ((this.VersionNumber == 0) ? "(unversioned)" : this.VersionNumber.ToString());
			}
		}
		
		/// <summary>
		/// The operation is moved to this service before it joins the list, so it belongs here once
		/// it is in it.
		/// </summary>
		public void AddOperation(PublishedOperation operation) {
			// A null operation throws NullReferenceException here, before the list changes.
			operation.Container = this;
			this.operations.Add(operation);
		}
		
		/// <summary>
		/// These RuntimeOnly properties store nothing; each read builds the WSDL or XSD again with
		/// the fixed root used by GetWsdl and GetXsd.
		/// </summary>
		[Zenranix.Modeler.Storage.ModelProperty("Wsdl", Zenranix.Modeler.Storage.RetentionType.RuntimeOnly, SdkName = "wsdl")]
		private string Wsdl {
			get {
				return this.GetWsdl();
			}
		}
		
		[Zenranix.Modeler.Storage.ModelProperty("Xsd", Zenranix.Modeler.Storage.RetentionType.RuntimeOnly, SdkName = "xsd")]
		private string Xsd {
			get {
				return this.GetXsd();
			}
		}
		
		public string GetWsdl() {
			// Uses a fixed local root, so the WSDL's service address is that local URL rather than
			// a deployed one.
			return this.GenerateWsdlString("http://localhost:8080/");
		}
		
		///<summary>Generate a WSDL string for the service</summary>
		///<param name="applicationRootUrl">application root</param>
		///<returns>string</returns>
		public string GenerateWsdlString(string applicationRootUrl) {
			// A new WsdlBuilder is made for every call, so the result reflects the service as it
			// is at that moment.
			WsdlBuilder builder = new WsdlBuilder(WsUrl(applicationRootUrl), this);
			return builder.GetWsdlResult();
		}
		
		/// <summary>
		/// Calls GenerateXsd passing in a default url.
		/// </summary>
		/// <returns>string</returns>
		public string GetXsd() {
			return this.GenerateXsd("http://localhost:8080/");
		}
		
		/// <summary>
		/// Generates an XSD for the service.
		/// </summary>
		/// <param name="applicationRootUrl">The application root URL.</param>
		/// <returns>string</returns>
		public string GenerateXsd(string applicationRootUrl) {
			WsdlBuilder builder = new WsdlBuilder(WsUrl(applicationRootUrl), this);
			return builder.GetXsdResult();
		}
		
		private static string WsUrl(string applicationRootUrl) {
			// Adds a slash only when one is missing, so "abc" and "abc/" both give "abc/ws/".
			return (Zenranix.Modeler.Utility.StringUtil.EnsureEndsWith(applicationRootUrl, "/") + "ws/");
		}
		
		/// <summary>
		/// See <see cref="M:Zenranix.Modeler.Common.ICheckable.Check(Zenranix.Modeler.Common.IProblems)"/>
		/// </summary>
		/// <param name="problems"/>
		public void Check(Zenranix.Modeler.Common.IProblems problems) {
			// Reports an error for each duplicated operation name that Duplicates yields, all
			// placed on the service.
			foreach (string name in Zenranix.Modeler.Utility.EnumerableUtil.Duplicates(this.operations, delegate(PublishedOperation op) {
						return op.Name;
					})) {
				problems.AddError(Zenranix.Modeler.Common.ProblemDescriptions.CE0371__DUPLICATE_ENTRIES_WITH_NAME_IN_PUBLISHED_SERVICE(name)).At(this);
			}
			// The container's name is checked as the exposed name.
			Zenranix.Modeler.Utility.Result nameCheck = WsdlUtil.CheckExposedName("the published web service", this.Container.Name, "exposed name");
			Zenranix.Modeler.Common.ProblemsUtil.AddErrorIfFailed(problems, nameCheck).At(this);
			Zenranix.Modeler.Utility.Option<Zenranix.Modeler.Common.ProblemDescription> tnsCheck = WsdlUtil.CheckTargetNamespace(this.TargetNamespace);
			Zenranix.Modeler.Common.ProblemsUtil.AddErrorIfHasValue(problems, tnsCheck).At(this);
			// Only an exact match with the default namespace gives the warning; any other value
			// passes this step.
			if ((this.TargetNamespace == DEFAULT_TARGET_NAMESPACE)) {
				problems.AddWarning(Zenranix.Modeler.Common.ProblemDescriptions.CW0188__TARGET_NAMESPACE_IS_DEFAULT(DEFAULT_TARGET_NAMESPACE)).At(this);
			}
			// The remaining checks apply only to Custom header authentication. Each failing step
			// returns, so later steps, which index into the mapping and microflow, never run on a
			// broken setup.
			if ((this.HeaderAuthentication != Zenranix.Modeler.Integration.HeaderAuthentication.Custom)) {
				return;
			}
			if ((this.HeaderImportMappingId == null)) {
				problems.AddError(Zenranix.Modeler.Common.ProblemDescriptions.CE0373__IMPORT_MAPPING_MUST_BE_SELECTED_FOR_SECURITY_HEADER).At(this);
				return;
			}
			if ((this.HeaderMicroflowId == null)) {
				problems.AddError(Zenranix.Modeler.Common.ProblemDescriptions.CE0374__MICROFLOW_MUST_BE_SELECTED_TO_PROCESS_SECURITY_HEADER).At(this);
				return;
			}
			ImportMapping im = Zenranix.Modeler.Common.IdentifierUtil.Resolve(this.HeaderImportMappingId, this);
			// Exactly one root element is required, because the parameter check below reads
			// RootMappingElements[0].
			if ((im.RootMappingElements.Count != 1)) {
				problems.AddError(Zenranix.Modeler.Common.ProblemDescriptions.CE0375__NUMBER_OF_MAPPINGS_IN_IMPORT_MAPPING_MUST_BE_EQUAL_TO_ONE).At(im);
				return;
			}
			Zenranix.Modeler.Microflows.Microflow microflow = ((Zenranix.Modeler.Microflows.Microflow)(Zenranix.Modeler.Common.IdentifierUtil.Resolve(this.HeaderMicroflowId, this)));
			System.Collections.Generic.List<Zenranix.Modeler.Microflows.Variable> parameters = System.Linq.Enumerable.ToList(microflow.GetInputVariables());
			// Exactly one input parameter is required, because it receives the object the header
			// mapping produces.
			if ((parameters.Count != 1)) {
				problems.AddError(Zenranix.Modeler.Common.ProblemDescriptions.CE0376__SECURITY_HEADER_MICROFLOW_MUST_CONTAIN_EXACTLY_ONE_INPUT_PARAMETER).At(microflow);
				return;
			}
			Zenranix.Modeler.Microflows.Variable parameter = parameters[0];
			IObjectMappingElement im_rme = im.RootMappingElements[0];
			// The parameter must be an object type that the mapping's root entity can be passed
			// as, so it is that entity or a generalization of it.
			if ((!parameter.DataType.IsObject || !Zenranix.Modeler.Common.DataType.Object(im_rme.EntityId).CanBeUsedAs(this, parameter.DataType))) {
				problems.AddError(Zenranix.Modeler.Common.ProblemDescriptions.CE0377__PARAMETER_TYPE_OF_SECURITY_HEADER_MICROFLOW_MUST_OF_TYPE_OR_GENERALIZATION_THEREOF(im_rme.EntityId.Name)).At(microflow);
				return;
			}
			// The result must be usable as the system user entity. This step does not return, so
			// the object handling check still runs after it fails.
			if ((!microflow.ReturnType.IsObject || !microflow.ReturnType.CanBeUsedAs(this, Zenranix.Modeler.Common.DataType.Object(Zenranix.Modeler.Projects.SystemModule.UserId)))) {
				problems.AddError(Zenranix.Modeler.Common.ProblemDescriptions.CE0378__RETURN_TYPE_OF_SECURITY_HEADER_MICROFLOW_MUST_BE_EQUAL_TO_OR_SPECIALIZATION_THEREOF(Zenranix.Modeler.Projects.SystemModule.UserId.Name)).At(microflow);
			}
			// Checked only when the mapping allows an override; the service's ObjectHandlingBackup
			// must then be one of the mapping's allowed values.
			if ((im.RootObjectHandlingBackupAllowOverride && !System.Linq.Enumerable.Contains(im.AllowedRootObjectHandlingBackupEnums, this.ObjectHandlingBackup))) {
				problems.AddError(Zenranix.Modeler.Common.ProblemDescriptions.CE6701__OBJECT_BACKUP_HANDLING_IS_NOT_SET).At(this);
			}
		}
		
		/// <summary>
		/// A call through an IHasUsages reference lands here and reports the header references only
		/// under Custom authentication. A call on a VersionedService variable uses the public
		/// CollectUsages, which reports all three.
		/// </summary>
		void Zenranix.Modeler.Common.IHasUsages.CollectUsages(Zenranix.Modeler.Common.AddUsageCallback addUsage) {
			addUsage(this, this.ImageId, "Image");
			if ((this.HeaderAuthentication == Zenranix.Modeler.Integration.HeaderAuthentication.Custom)) {
				addUsage(this, this.HeaderImportMappingIdStorage, "Header import mapping");
				addUsage(this, this.HeaderMicroflowId, "Header microflow");
			}
		}
		
		public void CollectUsages(Zenranix.Modeler.Common.AddUsageCallback addUsage) {
			addUsage(this, this.HeaderImportMappingIdStorage, "Header import mapping");
			addUsage(this, this.HeaderMicroflowId, "Header microflow");
			addUsage(this, this.ImageId, "Image");
		}
		
		public string GetCustomAuthenticationSchema() {
			// The null-conditional gives a null schema when the mapping does not resolve, so the
			// empty string is returned.
			MxXmlSchema schema = Zenranix.Modeler.Common.IdentifierUtil.Resolve(this.HeaderImportMappingId, this)?.MxXmlSchema;
			if ((schema != null)) {
				// With no schema entries, FirstOrDefault returns null, not the empty string.
				return System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.Select(schema.DbSchemaEntries, s => s.Contents));
			}
			return string.Empty;
		}
		
		public string GetCustomAuthenticationSchemaRootElementName() {
			ImportMapping schema = Zenranix.Modeler.Common.IdentifierUtil.Resolve(this.HeaderImportMappingId, this);
			if ((schema != null)) {
				return schema.RootElementName;
			}
			return string.Empty;
		}
		
		/// <summary>
		/// Adds an operation for the microflow, named "Action" (app services) or "Operation" and made
		/// unique. With edit the operation editor opens and the operation is added only when it is
		/// confirmed; the new operation is returned either way.
		/// </summary>
		public PublishedOperation AddEntry(Zenranix.Modeler.Microflows.Microflow microflow, bool edit) {
			// App services name the operation "Action", others "Operation". The unique name is
			// chosen ignoring case against OperationNames.
			string operationName = ((this.Container is PublishedAppService) ? "Action" : "Operation");
			// The operation is created before the undo step, so it is returned even when it never
			// joins the list.
			PublishedOperation newOperation = new PublishedOperation(this, Zenranix.Modeler.Utility.StringUtil.GetUniqueNameIgnoreCase(operationName, this.OperationNames));
			// The undo step is recorded on the container document, not on this service.
			Zenranix.Modeler.Undo.UndoManager.Do(this.Container, "add operation", delegate() {
						if ((microflow != null)) {
							newOperation.Microflow = microflow;
						}
						// Without edit, the operation is added at once; with edit, it is added
						// only when the editor returns true.
						if ((!edit || this.EditEntry(newOperation))) {
							this.AddOperation(newOperation);
						}
					});
			return newOperation;
		}
		
		/// <summary>
		/// Opens the operation editor (registered as ViewType.PublishedOperationEditor); true when it
		/// was confirmed.
		/// </summary>
		public bool EditEntry(PublishedOperation operation) {
			ViewParameters viewParameters = new ViewParameters();
			viewParameters.AddParameter("PublishedOperation", operation);
			// The view result is unboxed as bool, so a non-bool result throws
			// InvalidCastException.
			return (bool)ViewFactory.CreateView(ViewType.PublishedOperationEditor, viewParameters);
		}
		
		public void RemoveEntry(PublishedOperation operation) {
			// Removal runs inside an undoable step labelled "remove entry".
			Zenranix.Modeler.Undo.UndoManager.Do(this, "remove entry", delegate() {
						this.operations.Remove(operation);
					});
		}
		
		/// <summary>
		/// An empty path (a cancelled save dialog) writes nothing.
		/// </summary>
		public void SaveWsdl(string path) {
			if (string.IsNullOrEmpty(path)) {
				return;
			}
			// File.WriteAllText replaces any existing file at the path.
			System.IO.File.WriteAllText(path, this.GetWsdl());
		}
		
		/// <summary>
		/// Works like SaveWsdl but writes the XSD: an empty path writes nothing, and an existing
		/// file is replaced.
		/// </summary>
		public void SaveXsd(string path) {
			if (string.IsNullOrEmpty(path)) {
				return;
			}
			System.IO.File.WriteAllText(path, this.GetXsd());
		}
		
		/// <summary>
		/// A new version starts with every parameter and return type required.
		/// </summary>
		public void SetToNonOptional() {
			// Changes every operation and parameter in place; this method records no undo step of
			// its own.
			foreach (PublishedOperation operation in this.operations) {
				operation.ReturnTypeIsOptional = false;
				foreach (IPublishedParameter parameter in operation.Parameters) {
					parameter.IsOptional = false;
				}
			}
		}
		
		public VersionedService GetCopy() {
			// The copy is made by Replicator.MakeCopy with the same container, and the result is
			// returned as a VersionedService.
			return Zenranix.Modeler.Common.Replicator.MakeCopy(this, this.Container, typeof(PublishedServiceBase));
		}
		
		public override string GetHelpPageName() {
			return "published-web-services";
		}
	}
	
	/// <summary>
	/// Gives the deployment build two routes, but only when the project holds at least one
	/// published service document of any module type.
	/// </summary>
	[Zenranix.Modeler.Utility.Service]
	internal class WebServiceRouteInfoProvider : Zenranix.Modeler.Deployment.Build.IRouteInfoProvider {
		
		public System.Collections.Generic.IEnumerable<Zenranix.Modeler.Deployment.Build.RouteInfo> GetRoutesInfo(Zenranix.Modeler.Core.IProject project) {
			// Being an iterator, the project query runs only when the caller enumerates the
			// result.
			if (System.Linq.Enumerable.Any(Zenranix.Modeler.Projects.ProjectUtil.GetDocuments<IPublishedServiceBase>(project, Zenranix.Modeler.Projects.ModuleTypeFilter.All, Zenranix.Modeler.Projects.AppStoreModuleFilter.Both, false))) {
				yield return new Zenranix.Modeler.Deployment.Build.RouteInfo("/ws/", true, false);
				yield return new Zenranix.Modeler.Deployment.Build.RouteInfo("/ws-doc/", false, false);
			}
		}
	}
}
