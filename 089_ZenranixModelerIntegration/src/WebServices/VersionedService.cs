/*
 * Models one version of a published service whose persisted properties each sit in an UndoAware
 * wrapper created in the constructor with a default value. The WSDL, XSD, metadata JSON,
 * domain-model JSON and the combined Msd are not stored. They are rebuilt on every read from the
 * current state and the project's active application root URL, and the Save methods write them to
 * disk. Check validates the service name and target namespace. For custom header authentication it
 * then checks the mapping and microflow pair, stopping at the first failure. Adding and removing
 * operations runs inside UndoManager steps, and changing the app service state re-locks or unlocks
 * every operation.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Utility.UIFramework.Forms;
using DataType = Zenranix.Modeler.Common.DataType;
using Zenranix.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.WebServices
{
    [ModelClass("WebServices", "VersionedService")]
    [FocusObject]
    public class VersionedService : DocumentObject<PublishedServiceBase>, IHasCheck, IHasUsages, ICopyable, IDeletable, IDescribable
    {
        private const string DEFAULT_TARGET_NAMESPACE = "http://www.example.com/";
        /// <summary>
        /// Needs a leading letter or underscore, then any of letters, digits, dots, hyphens or
        /// underscores. For example, "Orders_v2" matches, but "2Orders" and "my service" fail.
        /// </summary>
        private const string NCNAME_PATTERN = "^[_a-zA-Z][-._a-zA-Z0-9]*$";
        /// <summary>
        /// Each value lives in an UndoAware or UndoAwareList bound to this object. Reads and writes
        /// go through the properties below, and the wrappers themselves are never replaced.
        /// </summary>
        private readonly UndoAware<int> _versionNumber;
        private readonly UndoAware<string> _caption;
        private readonly UndoAware<string> _description;
        private readonly UndoAware<AppServiceState> _appServiceState;
        private readonly UndoAware<ImageIdentifier> _imageId;
        private readonly UndoAware<string> _documentation;
        private readonly UndoAware<string> _targetNamespace;
        private readonly UndoAware<HeaderAuthentication> _headerAuthentication;
        private readonly UndoAwareList<PublishedOperation> operations;
        private readonly UndoAware<ImportMappingIdentifier> _importMappingId;
        private readonly UndoAware<MicroflowIdentifier> _headerMicroflowId;

        public VersionedService(PublishedServiceBase container)
            : base(container)
        {
            _versionNumber = new UndoAware<int>(this, 0);
            // The default caption is the container's name passed through DeCamelCase, taken once
            // at construction and not kept in step with later renames.
            _caption = new UndoAware<string>(this, container.Name.DeCamelCase());
            _description = new UndoAware<string>(this, "");
            _appServiceState = new UndoAware<AppServiceState>(this, AppServiceState.Draft);
            _imageId = new UndoAware<ImageIdentifier>(this, SystemModule.BoxPlusImage);
            _documentation = new UndoAware<string>(this, "");
            _targetNamespace = new UndoAware<string>(this, DEFAULT_TARGET_NAMESPACE);
            _headerAuthentication = new UndoAware<HeaderAuthentication>(this, HeaderAuthentication.None);
            operations = new UndoAwareList<PublishedOperation>(this);
            _importMappingId = new UndoAware<ImportMappingIdentifier>(this, (ImportMappingIdentifier)null);
            _headerMicroflowId = new UndoAware<MicroflowIdentifier>(this, (MicroflowIdentifier)null);
        }

        /// <summary>
        /// Not stored: it is the container's name, so renaming the container renames every version
        /// it holds.
        /// </summary>
        public string Name
        {
            get { return Container.Name; }
        }

        [ModelProperty(Name = "Documentation", RetentionType = RetentionType.Documentation)]
        public string Documentation
        {
            get { return _documentation.Value; }
            set { _documentation.Value = value; }
        }

        [ModelProperty(Name = "TargetNamespace", RetentionType = RetentionType.Default)]
        public string TargetNamespace
        {
            get { return _targetNamespace.Value; }
            set { _targetNamespace.Value = value; }
        }

        [ModelProperty(Name = "HeaderAuthentication", RetentionType = RetentionType.Default)]
        public HeaderAuthentication HeaderAuthentication
        {
            get { return _headerAuthentication.Value; }
            set { _headerAuthentication.Value = value; }
        }

        /// <summary>
        /// Returns the same list as Operations. This one carries the model property attribute
        /// marked Mergeable, while Operations is the plain public view.
        /// </summary>
        [ModelProperty(Name = "Operations", RetentionType = RetentionType.Default, Mergeable = true)]
        protected IList<PublishedOperation> DbOperations
        {
            get { return operations; }
        }

        public IList<PublishedOperation> Operations
        {
            get { return operations; }
        }

        /// <summary>
        /// Builds a fresh snapshot of the names on each read; AddEntry uses it to avoid name
        /// clashes.
        /// </summary>
        private IList<string> OperationNames
        {
            get { return operations.Select(o => o.Name).ToList(); }
        }

        [ModelProperty(Name = "ImportMapping", RetentionType = RetentionType.Default)]
        public ImportMappingIdentifier ImportMappingId
        {
            get { return _importMappingId.Value; }
            set { _importMappingId.Value = value; }
        }

        [ModelProperty(Name = "HeaderMicroflow", RetentionType = RetentionType.Default)]
        public MicroflowIdentifier HeaderMicroflowId
        {
            get { return _headerMicroflowId.Value; }
            set { _headerMicroflowId.Value = value; }
        }

        [ModelProperty(Name = "VersionNumber", RetentionType = RetentionType.Default)]
        public int VersionNumber
        {
            get { return _versionNumber.Value; }
            set { _versionNumber.Value = value; }
        }

        [ModelProperty(Name = "Caption", RetentionType = RetentionType.Documentation)]
        public string Caption
        {
            get { return _caption.Value; }
            set { _caption.Value = value; }
        }

        [ModelProperty(Name = "Description", RetentionType = RetentionType.Documentation)]
        public string Description
        {
            get { return _description.Value; }
            set { _description.Value = value; }
        }

        [ModelProperty(Name = "AppServiceState", RetentionType = RetentionType.Default)]
        public AppServiceState AppServiceState
        {
            get { return _appServiceState.Value; }
            // The setter is protected; outside callers go through SetAppServiceState so that
            // operation locks follow the new state.
            protected set { _appServiceState.Value = value; }
        }

        [ModelProperty(Name = "Image", RetentionType = RetentionType.Documentation)]
        public ImageIdentifier ImageId
        {
            get { return _imageId.Value; }
            set { _imageId.Value = value; }
        }

        public bool IsDraft
        {
            get
            {
                return AppServiceState == AppServiceState.Draft;
            }
        }

        [ModelProperty(Name = "AvailableAsAppService", RetentionType = RetentionType.Temporary)]
        public bool AvailableAsAppService
        {
            // Because All is used, a service with no operations counts as available.
            get { return Operations.All(operation => operation.AvailableAsAppService); }
        }

        public string Version
        {
            // 0 is the sentinel for no version. For example, 0 gives "(unversioned)" and 3 gives
            // "3".
            get { return (VersionNumber == 0 ? "(unversioned)" : VersionNumber.ToString()); }
        }

        [ModelProperty(Name = "MsdVersionJsonString", RetentionType = RetentionType.Temporary)]
        public string MsdVersionJsonString
        {
            get
            {
                var msdVersion = new MsdVersion(1);
                return SerializationHelper.Serialize(msdVersion);
            }
        }

        [ModelProperty(Name = "MciFile", RetentionType = RetentionType.Temporary)]
        public string MetadataJsonString
        {
            get
            {
                // Each read builds a new Msd and builder, serializes only the metadata part and
                // then drops the Msd.
                MsdMetadata metaData = new MsdBuilder(new Msd(1)).BuildMetadata(this);
                return SerializationHelper.Serialize(metaData);
            }
        }

        [ModelProperty(Name = "DomainModelJsonString", RetentionType = RetentionType.Temporary)]
        public string DomainModelJsonString
        {
            get
            {
                MsdDomainModel domainModel = new MsdBuilder(new Msd(1)).BuildDomainModel(this);
                return SerializationHelper.Serialize(domainModel);
            }
        }

        /// <summary>
        /// Fills one Msd with metadata, domain model and WSDL. Reading WsdlString here needs the
        /// project and its active configuration to resolve.
        /// </summary>
        public Msd GetMsd()
        {
            Msd msd = new Msd(1);
            MsdBuilder builder = new MsdBuilder(msd);
            builder.BuildMetadata(this);
            builder.BuildDomainModel(this);
            builder.BuildWsdl(WsdlString);
            return msd;
        }

        [ModelProperty(Name = "Wsdl", RetentionType = RetentionType.Temporary)]
        public string WsdlString
        {
            get
            {
                // A new builder is created on every read, so WsdlString and Xsd each rebuild from
                // scratch with the current operations and URL.
                var builder = new WsdlBuilder(WsUrl, this);
                return builder.GetWsdlResult();
            }
        }

        [ModelProperty(Name = "Xsd", RetentionType = RetentionType.Temporary)]
        public string Xsd
        {
            get
            {
                var builder = new WsdlBuilder(WsUrl, this);
                return builder.GetXsdResult();
            }
        }

        private string WsUrl
        {
            get
            {
                // EnsureEndsWith makes roots with and without a trailing slash give the same
                // result: both "app" and "app/" become "app/ws/".
                string baseUrl = GetProject().Settings.ActiveConfiguration.ApplicationRootUrl.EnsureEndsWith("/");
                return string.Format("{0}ws/", baseUrl);
            }
        }

        /// <summary>
        /// Runs the whole project check, not just this service. Only errors block the change;
        /// warnings are allowed.
        /// </summary>
        public bool CanSetAppServiceStateToConsumable(IProjectCheckProvider projectCheckProvider)
        {
            var problems = projectCheckProvider.Check(GetProject());
            return problems.ErrorCount == 0;
        }

        public void SetAppServiceState(AppServiceState newState)
        {
            // Returning early on an unchanged state skips the relocking pass.
            if (AppServiceState == newState)
            {
                return;
            }

            AppServiceState = newState;
            SetIsLockedByContract();
        }

        private void SetIsLockedByContract()
        {
            // Operations are locked only when the container is an app service and the state is not
            // Draft; in every other case each operation is unlocked.
            bool isSetToConsumable = Container is PublishedAppService && !IsDraft;
            foreach (var operation in Operations)
            {
                operation.SetIsLockedByContract(isSetToConsumable);
            }
        }

        public void SaveWsdl(string path)
        {
            // A null or empty path silently does nothing. An existing file is removed before the
            // new text is written.
            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            if (File.Exists(path))
            {
                File.Delete(path);
            }

            File.WriteAllText(path, WsdlString);
        }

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

            File.WriteAllText(path, Xsd);
        }

        public void SaveMsd(string path)
        {
            // Builds the full Msd, including the WSDL, and hands its contents to MsdFile to write
            // at the path.
            var fileToSave = new MsdFile { FileContents = GetMsd().GetFileContents() };
            fileToSave.Save(path);
        }

        /// <summary>
        /// Points the operation at this service before adding it. Unlike AddEntry, it opens no
        /// UndoManager step of its own.
        /// </summary>
        public void AddOperation(PublishedOperation operation)
        {
            operation.Container = this;
            operations.Add(operation);
        }

        public override string GetHelpPageName()
        {
            return "Published+Web+Services";
        }

        public virtual void Check(Problems problems)
        {
            // Each name that occurs more than once yields one error, however many copies it has.
            foreach (string duplicateName in operations.Duplicates(op => op.Name))
            {
                problems.AddError("Duplicate entries with name {0} in published service", duplicateName).At(this);
            }

            // The container name becomes the WSDL name, so it must pass the NCName rule above.
            Result checkResult = CheckWsdlName("the published web service", Container.Name);
            if (checkResult.Failed)
            {
                problems.AddError(checkResult).At(this);
            }

            // A valid namespace that is still the default only earns a warning; an invalid one is
            // an error and skips the warning.
            checkResult = CheckTargetNamespace(TargetNamespace);
            if (checkResult.Failed)
            {
                problems.AddError(checkResult).At(this);
            }
            else if (TargetNamespace == DEFAULT_TARGET_NAMESPACE)
            {
                problems.AddWarning("Target namespace is '{0}'. Please provide a target namespace specific to your published web service.", DEFAULT_TARGET_NAMESPACE).At(this);
            }

            // Everything below applies only to custom header authentication. Each failure returns
            // at once, so later errors surface only after earlier ones are resolved.
            if (HeaderAuthentication != HeaderAuthentication.Custom)
            {
                return;
            }

            if (Container is PublishedAppService)
            {
                problems.AddError("Custom authentication is no longer supported for App Services. Please select another authentication method.").At(this);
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

            // Resolution happens only after both identifiers are known to be set.
            var mapping = ImportMappingId.ApplyResolve(this);
            if (mapping.Elements.Count != 1)
            {
                problems.AddError("The number of mappings in the XML-to-domain mapping must be equal to one").At(mapping);
                return;
            }

            var microflow = HeaderMicroflowId.ApplyResolve(this);
            var inputs = microflow.GetInputVariables().ToList();
            if (inputs.Count() != 1)
            {
                problems.AddError("The security header microflow must contain exactly one input parameter.").At(microflow);
                return;
            }

            Variable input = inputs[0];
            ImportMappingObjectElement mappingElement = mapping.Elements[0];
            DataType dataType = input.DataType;
            // The mapping's entity type must be usable as the parameter type. The parameter may
            // therefore be that entity or a generalization of it, and it must be an object type.
            if (!dataType.IsObject || !DataType.Object(mappingElement.EntityId, this).CanBeUsedAs(input.DataType))
            {
                problems.AddError("The parameter type of the security header microflow must of type '{0}' or a generalization thereof.", mappingElement.EntityId.Name).At(microflow);
                return;
            }

            var resultType = microflow.ReturnType;

            var userId = DataType.Object(SystemModule.UserId, this);

            // The return value must be an object type usable as the system user type, so a
            // specialization of it also passes.
            if (!resultType.IsObject || !(microflow.ReturnType.CanBeUsedAs(userId)))
            {
                problems.AddError("The return type of the security header microflow must be equal to '{0}' or a specialization thereof.", SystemModule.UserId.Name).At(microflow);
            }
        }

        /// <summary>
        /// This is static so callers outside this class can reuse it. forWhat only fills the
        /// message text.
        /// </summary>
        public static Result CheckWsdlName(string forWhat, string wsdlName)
        {
            if (string.IsNullOrEmpty(wsdlName))
            {
                return Result.Failure("The WSDL name for {0} cannot be empty.", forWhat);
            }

            if (!Regex.IsMatch(wsdlName, NCNAME_PATTERN))
            {
                return Result.Failure("Invalid WSDL name '{0}' for {1}. WSDL names should start with a letter or an underscore and can contain letters, digits, underscores, dots, and hyphens.", wsdlName, forWhat);
            }

            return Result.Success();
        }

        public static Result CheckTargetNamespace(string targetNamespace)
        {
            if (string.IsNullOrEmpty(targetNamespace))
            {
                return Result.Failure("Target namespace not specified.");
            }

            // Needs a well-formed absolute URI, so a relative value such as "services/orders"
            // fails.
            if (!Uri.IsWellFormedUriString(targetNamespace, UriKind.Absolute))
            {
                return Result.Failure("Target namespace is not a valid URI.");
            }
            return Result.Success();
        }

        public PublishedOperation AddEntry(Microflow microflow, bool edit)
        {
            // The base name depends on the container kind. GetUniqueName then makes it distinct
            // from the current operation names.
            var name = Container is PublishedAppService ? "Action" : "Operation";

            var usages = GetProject().CollectUsages();
            var uniqueName = usages.GetUniqueName(name, OperationNames, null);

            // The operation is created outside the undo step and returned either way. When edit is
            // true, it joins the list only if the dialog is confirmed.
            var newOperation = new PublishedOperation(this, uniqueName);
            UndoManager.Do(Container, "add operation", () =>
            {
                if (microflow != null)
                {
                    newOperation.Microflow = microflow;
                }

                if (edit)
                {
                    var spec = new PublishedOperationEditor(newOperation, true, (Container is PublishedAppService));
                    if (spec.ShowDialogInTransaction(newOperation, "add operation"))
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
            var spec = new PublishedOperationEditor(operation, editable, Container is PublishedAppService);
            spec.ShowDialogInTransaction(operation, "edit entry");
        }

        public void RemoveEntry(PublishedOperation operation)
        {
            // The removal runs as one undo step recorded on this service.
            UndoManager.Do(this, "remove entry", () => Operations.Remove(operation));
        }

        void IHasUsages.CollectUsages(UsagesInfo usages)
        {
            // Usages are reported only under custom authentication, the same case in which Check
            // looks at these references.
            if (HeaderAuthentication != HeaderAuthentication.Custom)
            {
                return;
            }

            usages.AddUsage(this, HeaderMicroflowId);
            usages.AddUsage(this, ImportMappingId);
        }

        public void Delete()
        {
            Container.DeleteVersionedService(this);
        }

        public bool CanBeDeleted()
        {
            return true;
        }

        public ICopyable GetCopy()
        {
            // Copies through Replicator, with the copy placed under the same container typed as
            // PublishedServiceBase.
            return Replicator.MakeCopy(this, Container, typeof(PublishedServiceBase));
        }

        public string GetDescription(bool includeName, bool lower, bool includeContainer = false)
        {
            // includeName, lower and includeContainer do not affect the result. An app service
            // named Orders at version 2 gives "Orders (version 2)"; other services give just the
            // name.
            string description = Name;
            if (Container is PublishedAppService)
            {
                description += $" (version {VersionNumber})";
            }
            return description;
        }
    }

    /// <summary>
    /// It is registered under the model name "PublishedNewService" and only overrides the help
    /// page; all other behaviour comes from VersionedService.
    /// </summary>
    [ModelClass("WebServices", "PublishedNewService")]
    [UINameAttribute("Published service")]
    public class OldServiceBlueprint : VersionedService
    {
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
}
