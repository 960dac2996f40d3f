/*
 * Models one version of a published web or app service as an undo-aware document object inside a
 * PublishedServiceBase container. It stores the service settings and a list of PublishedOperation
 * entries, and derives from them the JSON metadata (MciFile), the WSDL and the XSD, which are
 * rebuilt on each read and can be written to disk or packed into a zip. Check validates names, the
 * target namespace, each operation and the custom security header setup. AddEntry, EditEntry and
 * RemoveEntry change the operation list through dialogs and undo transactions. A subclass
 * registered under another model class name, a form spec that hands its work to
 * VersionedServiceControl, and a data node for a root entity complete the file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Integration.AppServices;
using Zenranix.Modeler.Integration.ImportMappings;
using Zenranix.Modeler.Integration.ImportMappings.MappingElements;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Utility.UIFramework;
using Zenranix.Modeler.Utility.UIFramework.Controls;
using Zenranix.Modeler.Utility.UIFramework.Forms;
using System.IO;
using Ionic.Zip;
using Zenranix.Common;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Integration.View;

namespace Zenranix.Modeler.Integration.WebServices.Publish
{
    /// <summary>
    /// Every persisted setting lives in an UndoAware field that is registered on this object, so
    /// property setters take part in undo and redo. The ModelProperty retention types separate
    /// values stored only locally (Local), values carried in packages (Package) and values computed
    /// for remote readers (Remote).
    /// </summary>
    [FocusObject]
    [ModelClass("WebServices", "VersionedService")]
    public class VersionedService : DocumentObject<PublishedServiceBase>, IHasCheck, IHasUsages, ICopyable, IDeletable, IDescribable
    {
        /// <summary>
        /// Used both as the initial target namespace and in Check, which warns when the namespace
        /// still equals this value. It passes CheckTargetNamespace because it is a well-formed
        /// absolute URI.
        /// </summary>
        private const string DEFAULT_TARGET_NAMESPACE = "http://www.example.com/";

        private readonly UndoAware<int> _versionNumber;
        private readonly UndoAware<string> _caption;
        private readonly UndoAware<string> _description;

        private readonly UndoAware<AppServiceState> _appServiceState;
        private readonly UndoAware<ImageIdentifier> _imageId;
        private readonly UndoAware<DateTime> _publishDateTime;
        private readonly UndoAware<string> _documentation;
        private readonly UndoAware<string> _targetNamespace;
        private readonly UndoAware<HeaderAuthentication> _headerAuthentication;
        private readonly UndoAwareList<PublishedOperation> operations; 
        /// <summary>
        /// The import mapping and header microflow are only consulted by Check and CollectUsages
        /// when HeaderAuthentication is Custom. Both start as null.
        /// </summary>
        private readonly UndoAware<ImportMappingIdentifier> _importMappingId;
        private readonly UndoAware<MicroflowIdentifier> _headerMicroflowId;

        public VersionedService(PublishedServiceBase container)
            : base(container)
        {
            _versionNumber = new UndoAware<int>(this, 0);
            // The default caption is built from the container's name, so it follows the service
            // name at creation time but does not track later renames.
            _caption = new UndoAware<string>(this, container.Name.DeCamelCase());
            _description = new UndoAware<string>(this, string.Empty);

            _appServiceState = new UndoAware<AppServiceState>(this, AppServiceState.Draft);
            // BoxPlusImage is the default image, and GetMciFile treats it like a missing image by
            // writing an empty ImageBase64.
            _imageId = new UndoAware<ImageIdentifier>(this, SystemModule.BoxPlusImage);
            // The publish time defaults to the moment of construction, and GetMciFile writes it in
            // the "R" (RFC 1123) format.
            _publishDateTime = new UndoAware<DateTime>(this, DateTime.Now);
            _documentation = new UndoAware<string>(this, string.Empty);
            _targetNamespace = new UndoAware<string>(this, DEFAULT_TARGET_NAMESPACE);
            _headerAuthentication = new UndoAware<HeaderAuthentication>(this, HeaderAuthentication.None);

            // The list is created on this object, like the other
            // undo-aware fields.
            operations = new UndoAwareList<PublishedOperation>(this);
            _importMappingId = new UndoAware<ImportMappingIdentifier>(this, null);
            _headerMicroflowId = new UndoAware<MicroflowIdentifier>(this, null);
        }

        public string Name
        {
            get
            {
                // The service name is not stored on the version; every version reports its
                // container's name.
                return Container.Name;
            }
        }

        [ModelProperty("Documentation", RetentionType.Package)]
        public string Documentation
        {
            get
            {
                return _documentation.Value;
            }
            set
            {
                _documentation.Value = value;
            }
        }

        [ModelProperty("TargetNamespace", RetentionType.Local)]
        public string TargetNamespace
        {
            get
            {
                return _targetNamespace.Value;
            }
            set
            {
                _targetNamespace.Value = value;
            }
        }

        [ModelProperty("HeaderAuthentication", RetentionType.Local)]
        public HeaderAuthentication HeaderAuthentication
        {
            get
            {
                return _headerAuthentication.Value;
            }
            set
            {
                _headerAuthentication.Value = value;
            }
        }

        [ModelProperty("Operations", RetentionType.Local, Mergeable = true)]
        protected IList<PublishedOperation> DbOperations
        {
            get
            {
                return operations;
            }
        }

        public IList<PublishedOperation> Operations
        {
            get
            {
                return operations;
            }
        }

        private IList<string> OperationNames
        {
            get
            {
                // Builds a new list on each call, so AddEntry passes a snapshot of the current
                // names to GetUniqueName.
                return operations.Select(o => o.Name).ToList();
            }
        }

        /// <summary>
        /// Gets or sets the import mapping used for the custom security header.
        /// </summary>
        [ModelProperty("ImportMapping", RetentionType.Local)]
        public ImportMappingIdentifier ImportMappingId
        {
            get
            {
                return _importMappingId.Value;
            }
            set
            {
                _importMappingId.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the microflow that is used to validate a custom SOAP header.
        /// </summary>
        [ModelProperty("HeaderMicroflow", RetentionType.Local)]
        public MicroflowIdentifier HeaderMicroflowId
        {
            get
            {
                return _headerMicroflowId.Value;
            }
            set
            {
                _headerMicroflowId.Value = value;
            }
        }

        [ModelProperty("VersionNumber", RetentionType.Local)]
        public int VersionNumber
        {
            get { return _versionNumber.Value; }
            set { _versionNumber.Value = value; }
        }

        [ModelProperty("Caption", RetentionType.Package)]
        public string Caption
        {
            get
            {
                return _caption.Value;
            }
            set
            {
                _caption.Value = value;
            }
        }

        [ModelProperty("Description", RetentionType.Package)]
        public string Description
        {
            get
            {
                return _description.Value;
            }
            set
            {
                _description.Value = value;
            }
        }

        [ModelProperty("AppServiceState", RetentionType.Local)]
        public AppServiceState AppServiceState
        {
            get
            {
                return _appServiceState.Value;
            }
            set
            {
                _appServiceState.Value = value;
            }
        }

        [ModelProperty("Image", RetentionType.Package)]
        public ImageIdentifier ImageId
        {
            get
            {
                return _imageId.Value;
            }
            set
            {
                _imageId.Value = value;
            }
        }

        [ModelProperty("PublishDateTime", RetentionType.Local)]
        public DateTime PublishDateTime
        {
            get
            {
                return _publishDateTime.Value;
            }
            set
            {
                _publishDateTime.Value = value;
            }
        }

        /// <summary>
        /// Gets a boolean indicating whether all operations are available as app service.
        /// </summary>
        [ModelProperty("AvailableAsAppService", RetentionType.Remote)]
        public bool AvailableAsAppService
        {
            get
            {
                // All returns true for an empty sequence, so a version with no operations reports
                // that it is available as an app service.
                return Operations.All(operation => operation.AvailableAsAppService);
            }
        }

        public string Version
        {
            get
            {
                // Zero is the initial version number and is shown as a label, so version 0 reads
                // "(unversioned)" and version 3 reads "3".
                if (VersionNumber == 0)
                {
                    return "(unversioned)";
                }
                return VersionNumber.ToString();
            }
        }

        /// <summary>
        /// Gets a JSON representation of the metadata of this published service.
        /// </summary>
        [ModelProperty("MciFile", RetentionType.Remote)]
        public string MciFile
        {
            get
            {
                // The metadata object is rebuilt from the current model state on every read and
                // then serialized, so the JSON is never stale but costs a full walk over the
                // operations.
                MciFile mciFile = GetMciFile();
                return SerializationHelper.Serialize(mciFile);
            }
        }

        private SystemEntityType GetSystemEntityType(DataType dataType)
        {
            // The exact equality tests run before the broader CanBeUsedAs tests, so the two system
            // entities get their own values before any derived match is tried. Because the Image
            // test comes before the FileDocument test, a type usable as both is reported as
            // DerivedFromImage.
            if (dataType.Equals(DataType.Object(SystemModule.ImageId, this)))
            {
                return SystemEntityType.Image;
            }
            if (dataType.Equals(DataType.Object(SystemModule.FileDocumentId, this)))
            {
                return SystemEntityType.FileDocument;
            }
            if (dataType.CanBeUsedAs(DataType.Object(SystemModule.ImageId, this)))
            {
                return SystemEntityType.DerivedFromImage;
            }
            if (dataType.CanBeUsedAs(DataType.Object(SystemModule.FileDocumentId, this)))
            {
                return SystemEntityType.DerivedFromFileDocument;
            }
            return SystemEntityType.None;
        }

        public MciFile GetMciFile()
        {
            List<MciMicroflow> mciMicroflows = new List<MciMicroflow>();
            // Each operation becomes one MciMicroflow. Every parameter records its element name,
            // its type text and its system entity classification, and the return type is
            // classified the same way.
            foreach (PublishedOperation operation in Operations)
            {
                List<MciMicroflowParameter> mciMicroflowParameters = new List<MciMicroflowParameter>();
                foreach (PublishedParameter param in operation.Parameters)
                {
                    var systemEntityType = GetSystemEntityType(param.Parameter.Type);
                    MciMicroflowParameter mciMicroflowParameter = new MciMicroflowParameter(param.ElementName, param.Parameter.Type.ToString(false), systemEntityType.ToString());
                    mciMicroflowParameters.Add(mciMicroflowParameter);
                }

                var returnSystemEntityType = GetSystemEntityType(operation.ReturnType);
                // Type names are written with ToString(false). The operation image is always
                // encoded, unlike the service image below, which is left empty when it is the
                // default.
                MciMicroflow mciMicroflow = new MciMicroflow(mciMicroflowParameters, operation.Name, operation.Documentation, operation.ReturnType.ToString(false), returnSystemEntityType.ToString()) {
                    Caption = operation.Caption, 
                    ImageBase64 = ImageUtil.ToImageBase64(operation.ImageId, operation), 
                    Description = operation.Description
                };
                mciMicroflows.Add(mciMicroflow);
            }

            {
                // ServiceGuid comes from the container and VersionGuid from this version, so all
                // versions of one service share ServiceGuid. InstanceGuid is always written as an
                // empty string here.
                MciFile mciFile = new MciFile {
                    Name = Container.Name, 
                    Caption = Caption, 
                    ImageBase64 =
                            (ImageId == null || ImageId.Equals(SystemModule.BoxPlusImage)
                                 ? string.Empty
                                 : ImageUtil.ToImageBase64(ImageId, this)), 
                    Description = Description, 
                    Documentation = Documentation, 
                    Version = VersionNumber, 
                    ServiceGuid = Container.ID.ToString(),
                    VersionGuid = this.ID.ToString(),
                    SupportedProtocols = PublishedServiceBase.SupportedProtocols, 
                    Microflows = mciMicroflows, 
                    InstanceGuid = "",
                    HeaderAuthentication = HeaderAuthentication.ToString(), 
                    PublishDateTime = PublishDateTime.ToString("R") 
                };
                return mciFile;
            }
        }

        /// <summary>
        /// Gets the WSDL, serialized to a string.
        /// </summary>
        [ModelProperty("Wsdl", RetentionType.Remote)]
        public string Wsdl
        {
            get
            {
                // A new WsdlBuilder is built on every access, so the WSDL reflects the current
                // operations and the active configuration's root URL.
                return new WsdlBuilder(WsUrl, this).GetWsdlResult();
            }
        }

        /// <summary>
        /// Gets the XSD, serialized to a string.
        /// </summary>
        [ModelProperty("Xsd", RetentionType.Remote)]
        public string Xsd
        {
            get
            {
                // Built the same way as Wsdl but returns the schema part of the builder's output.
                return new WsdlBuilder(WsUrl, this).GetXsdResult();
            }
        }

        private string WsUrl
        {
            get
            {
                string applicationRootUrl = GetProject().Settings.ActiveConfiguration.ApplicationRootUrl.EnsureEndsWith("/");
                return string.Format("{0}ws/", applicationRootUrl);
            }
        }

        /// <summary>
        /// Saves the WSDL as a file.
        /// </summary>
        public void SaveWsdl(string path)
        {
            // A null or empty path, such as a cancelled file dialog, returns without touching the
            // disk.
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            // Reading the Wsdl property here generates the document at save time.
            File.WriteAllText(path, Wsdl);
        }

        /// <summary>
        /// Saves the XSD as a file.
        /// </summary>
        public void SaveXsd(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            // The XSD is generated at save time, the same way SaveWsdl does it with the WSDL.
            File.WriteAllText(path, Xsd);
        }

        /// <summary>
        /// Writes a zip archive holding the JSON metadata as "metadata.json" and the WSDL as
        /// "wsdl.wsdl". An empty path returns without writing anything.
        /// </summary>
        public void SaveMsd(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            // Any existing file is removed first, so the archive opened below starts empty and
            // ends up holding only the two entries added here.
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            using (ZipFile zip = new ZipFile(path))
            {
                zip.AddEntry("metadata.json", MciFile);
                zip.AddEntry("wsdl.wsdl", Wsdl);
                zip.Save();
            }
        }

        public void AddOperation(PublishedOperation operation)
        {
            // The container is assigned before the operation joins the list, so the operation is
            // already attached to this version when it appears in the list.
            operation.Container = this;
            operations.Add(operation);
        }

        public override string GetHelpPageName()
        {
            return "Published+Web+Services";
        }

        /// <summary>
        /// Checks run in a fixed order: duplicate operation names, the WSDL name, the target
        /// namespace, then each operation. Custom header checks come last and stop at the first
        /// error, because each later check needs the objects that the earlier ones confirmed.
        /// </summary>
        public virtual void Check(Problems problems)
        {
            // Each operation name that occurs more than once produces one error, reporting the
            // repeated name.
            var duplicates = operations.Duplicates(op => op.Name);
            foreach (var duplicate in duplicates)
            {
                problems.AddError("Duplicate entries with name {0} in published service", duplicate).At(this);
            }

            Result wsdlNameResult = CheckWsdlName("the published web service", Container.Name);
            if (wsdlNameResult.Failed)
            {
                problems.AddError(wsdlNameResult).At(this);
            }

            Result targetNamespaceResult = CheckTargetNamespace(TargetNamespace);
            if (targetNamespaceResult.Failed)
            {
                problems.AddError(targetNamespaceResult).At(this);
            }
            else if (TargetNamespace == DEFAULT_TARGET_NAMESPACE)
            {
                problems.AddWarning("Target namespace is '{0}'. Please provide a target namespace specific to your published web service.", DEFAULT_TARGET_NAMESPACE).At(this);
            }

            foreach (PublishedOperation operation in operations)
            {
                operation.Check(problems);
            }

            // The remaining checks apply only to custom header authentication. Other modes need no
            // mapping or microflow.
            if (this.HeaderAuthentication != HeaderAuthentication.Custom)
            {
                return;
            }
            if (ImportMappingId == null)
            {
                problems.AddError("An XML-to-domain mapping must be selected for the security header.").At(this);
                return;
            }
            if (HeaderMicroflowId == null)
            {
                problems.AddError("A microflow must be selected to process the security header.").At(this);
                return;
            }
            ImportMapping importMapping = ImportMappingId.ApplyResolve(this);
            // The header XML must map to exactly one object, because its first element is paired
            // below with the microflow's single input.
            if (importMapping.Elements.Count != 1)
            {
                problems.AddError("The number of mappings in the XML-to-domain mapping must be equal to one").At(importMapping);
                return;
            }
            Microflow microflow = HeaderMicroflowId.ApplyResolve(this);
            List<Variable> microflowInputs = microflow.GetInputVariables().ToList();
            if (microflowInputs.Count() != 1)
            {
                problems.AddError("The security header microflow must contain exactly one input parameter.").At(microflow);
                return;
            }
            Variable microflowInput = microflowInputs[0];
            MappingObjectElement mapping = importMapping.Elements[0];
            {
                DataType importObjectType = microflowInput.DataType;
                // The entity produced by the mapping must be usable as the microflow's input type.
                // An input of the same entity or one of its generalizations passes, and a
                // non-object input fails before the compatibility test.
                if (!importObjectType.IsObject || !DataType.Object(mapping.EntityId, this).CanBeUsedAs(microflowInput.DataType))
                {
                    problems.AddError("The parameter type of the security header microflow must of type '{0}' or a generalization thereof.", mapping.EntityId.Name).At(microflow);
                    return;
                }
            }
            DataType microflowReturnType = microflow.ReturnType;
            // The microflow must return an object usable as the system User entity, that is User
            // itself or a specialization of it.
            if (!microflowReturnType.IsObject || !microflow.ReturnType.CanBeUsedAs(DataType.Object(SystemModule.UserId, this)))
            {
                problems.AddError("The return type of the security header microflow must be equal to '{0}' or a specialization thereof.", SystemModule.UserId.Name).At(microflow);
                return;
            }
        }

        /// <summary>
        /// Checks whether the specified WSDL name is valid.
        /// </summary>
        public static Result CheckWsdlName(string forWhat, string wsdlName)
        {
            if (string.IsNullOrEmpty(wsdlName))
            {
                return Result.Failure("The WSDL name for {0} cannot be empty.", forWhat);
            }

            // The name must start with a letter or an underscore, followed by letters, digits,
            // '-', '.' or '_'. For example, "Order.Service-1" passes, while "1Orders" and "My
            // Service" fail.
            if (!Regex.IsMatch(wsdlName, @"^[_a-zA-Z][-._a-zA-Z0-9]*$"))
            {
                return Result.Failure("Invalid WSDL name '{0}' for {1}. WSDL names should start with a letter or an underscore and can contain letters, digits, underscores, dots, and hyphens.", wsdlName, forWhat);
            }

            return Result.Success();
        }

        /// <summary>
        /// Checks whether the specified target namespace is valid.
        /// </summary>
        public static Result CheckTargetNamespace(string targetNamespace)
        {
            if (string.IsNullOrEmpty(targetNamespace))
            {
                return Result.Failure("Target namespace not specified.");
            }

            if (!Uri.IsWellFormedUriString(targetNamespace, UriKind.Absolute))
            {
                return Result.Failure("Target namespace is not a valid URI.");
            }

            return Result.Success();
        }

        public PublishedOperation AddEntry(Microflow microflow, bool edit)
        {
            // New entries are named "Action" in app services and "Operation" otherwise.
            // GetUniqueName then uses the project usages and the current operation names to
            // produce a name that does not clash with them.
            string operationName = Container is PublishedAppService ? "Action" : "Operation";
            Usages usages = ProjectUtil.CollectUsages(GetProject());
            string newName = usages.GetUniqueName(operationName, OperationNames);
            // The operation is created outside the undo block and is always returned, even when
            // the user cancels the editor and it is never added to the list.
            var newOperation = new PublishedOperation(this, newName);
            // The undo transaction is recorded on the container. With edit set, the operation is
            // only added when the in-transaction dialog reports success; without it, the operation
            // is added directly.
            UndoManager.Do(Container, "add operation", () => {
                // A null microflow leaves the new operation without one, so it can be chosen later
                // in the editor.
                if (microflow != null)
                {
                    newOperation.Microflow = microflow;
                }
                if (edit)
                {
                    PublishedOperationEditor editor = new PublishedOperationEditor(newOperation, true, Container is PublishedAppService);
                    if (editor.ShowDialogInTransaction(newOperation, "add operation"))
                    {
                        Operations.Add(newOperation);
                    }
                }
                else
                {
                    Operations.Add(newOperation);
                }
            });
            return newOperation;
        }

        public void EditEntry(PublishedOperation operation, bool editable)
        {
            PublishedOperationEditor editor = new PublishedOperationEditor(operation, editable, Container is PublishedAppService);
            // The dialog's result is ignored. Any changes are kept or discarded by the transaction
            // that ShowDialogInTransaction runs on the operation.
            editor.ShowDialogInTransaction(operation, "edit entry");
        }

        public void RemoveEntry(PublishedOperation operation)
        {
            // The removal runs as one undoable step recorded on this version.
            UndoManager.Do(this, "remove entry", () => {
                Operations.Remove(operation); 
            });
        }

        public void OpenMicroflow(object obj)
        {
            if (obj == null)
            {
                return;
            }
            // A non-null argument must be a PublishedOperation, because the direct cast throws for
            // any other type.
            var operation = (PublishedOperation)obj;
            var microflow = operation.Microflow;
            if (microflow != null)
            {
                DocumentUtil.Edit(microflow);
            }
            else
            {
                // An operation whose microflow reference no longer resolves shows an error instead
                // of opening an editor.
                Dialogs.Error("Microflow does not exist anymore");
            }
        }

        #region IHasUsages members

        public void CollectUsages(Usages usages)
        {
            // The header microflow and import mapping are only recorded as usages when custom
            // header authentication is active, matching the conditions in Check.
            if (this.HeaderAuthentication != HeaderAuthentication.Custom)
            {
                return;
            }
            usages.AddUsage(this, this.HeaderMicroflowId);
            usages.AddUsage(this, this.ImportMappingId);
        }

        #endregion

        #region ICopyable and IDeletable members

        public void Delete()
        {
            // Deletion is handed to the container, which owns the list of versions.
            Container.DeleteVersionedService(this);
        }

        public bool CanBeDeleted()
        {
            return true;
        }

        public ICopyable GetCopy()
        {
            // The copy is made against the same container, and the container type is passed to
            // Replicator.
            return Replicator.MakeCopy(this, Container, typeof(PublishedServiceBase));
        }
        #endregion

        #region IDescribable members

        public string GetDescription(bool includeName, bool lower, bool includeContainer = false)
        {
            // The description is the service name. App service versions add a suffix, for example
            // "Orders (version 2)".
            string description = Name;
            if (Container is PublishedAppService)
            {
                description += string.Format(" (version {0})", VersionNumber);
            }
            return description;
        }

        #endregion
    }

    /// <summary>
    /// Registered under the model class "PublishedNewService" with the UI name "Published service".
    /// It reuses all of VersionedService's behavior and overrides only the help page name, which
    /// returns the same value as the base.
    /// </summary>
    [ModelClass("WebServices", "PublishedNewService")]
    [UINameAttribute("Published service")]
    public class OldServiceBlueprint : VersionedService
    {
        /// <summary>
        /// Marked UsedImplicitly because instances are created through the model class registration
        /// rather than by direct calls.
        /// </summary>
        [UsedImplicitly]
        public OldServiceBlueprint(PublishedServiceBase container)
            : base(container)
        {
        }

        public override string GetHelpPageName()
        {
            return "Published+Web+Services";
        }
    }

    #region Forms

    /// <summary>
    /// Form spec for editing a versioned service. It builds one VersionedServiceControl in its
    /// constructor and hands control collection and OK handling to it. When it is given an
    /// operation, the form opens that operation's editor as soon as it is shown.
    /// </summary>
    public class VersionedServiceForm : DefaultFormSpec
    {
        private readonly VersionedService versionedService;
        private readonly PublishedOperation editOperation;
        private readonly bool editable;
        private readonly bool isAppService;
        private readonly VersionedServiceControl controlSpec;

        public VersionedServiceForm(VersionedService versionedService, PublishedOperation editOperation, bool editable, bool isAppService)
        {
            this.versionedService = versionedService;
            this.editOperation = editOperation;
            this.editable = editable;
            this.isAppService = isAppService;
            this.controlSpec = new VersionedServiceControl(versionedService, editable, isAppService);
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            // Controls are taken from the shared control spec, so the form and BeforeCommit work
            // on the same control instance.
            controlSpec.CollectControls(grp, uiForm);
        }

        public override void OnShown(IUIFrameworkForm form)
        {
            // The base handling runs first, so the form is shown before the nested operation
            // editor opens on top of it.
            base.OnShown(form);
            if (editOperation != null)
            {
                versionedService.EditEntry(editOperation, editable);
            }
        }

        public override string Title
        {
            get
            {
                if (isAppService)
                {
                    // The title names the container, not this version, with wording chosen by the
                    // isAppService flag passed in.
                    return string.Format("Published App Service {0}", versionedService.Container.Name);
                }
                return string.Format("Published Web Service {0}", versionedService.Container.Name);
            }
        }

        public override int Width
        {
            get
            {
                return 840;
            }
        }

        public override bool OnOKPressed()
        {
            // The result of the control's BeforeCommit is returned directly as the form's answer
            // to the OK press.
            return controlSpec.BeforeCommit();
        }
    }

    #endregion

    #region Data

    /// <summary>
    /// Data node for a mapping's root entity. It always reports checked, takes its display name
    /// from the entity identifier and looks up its image in the image registry.
    /// </summary>
    public class RootEntityNode : DataNode
    {
        private readonly Entity rootEntity;

        public RootEntityNode(Entity rootEntity)
        {
            this.rootEntity = rootEntity;
        }

        [UsedImplicitly]
        public bool IsChecked
        {
            get
            {
                return true;
            }
        }

        public override string Name
        {
            get
            {
                // A null entity yields an empty name instead of throwing.
                return rootEntity != null ? rootEntity.Identifier.ToString() : string.Empty;
            }
        }

        [UsedImplicitly]
        public System.Drawing.Image Image
        {
            get
            {
                // The image is looked up for the stored entity on each read, without a null check
                // like the one in Name.
                return ImageRegistry.Get(rootEntity);
            }
        }
    }

    #endregion

}
