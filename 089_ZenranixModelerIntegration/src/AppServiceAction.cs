/*
 * Models one action of a consumed app service as an object owned by that service. It holds a name,
 * caption, description, an ordered parameter list, an optional microflow reference, a return type
 * kept as a DataTypeStorage child, a flag saying whether the return may be empty, and a base64
 * image string. The members tagged ModelProperty are the model's properties; the Transient ones
 * (qualified name and runtime return type) are computed from other state on each read. ReturnType,
 * Image, Microflow and Identifier derive their values from the stored fields. The identifier
 * combines the container's identifier with Name, so renaming the action changes its qualified
 * name.
 */
using Zenranix.Modeler.Undo;
namespace Zenranix.Modeler.Integration
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using Zenranix.Common;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.DataTypes;
    using Zenranix.Modeler.Expressions;
    using Zenranix.Modeler.Images;
    using Zenranix.Modeler.Integration.DataContract;
    using Zenranix.Modeler.Microflows;
    using Zenranix.Modeler.Microflows.Actions;
    using Zenranix.Modeler.Microflows.Expressions;
    using Zenranix.Modeler.Projects;
    using Zenranix.Modeler.Storage;
    using Zenranix.Modeler.Theming;
    using Zenranix.Modeler.Utility;

    [ModelClass("AppServices", "AppServiceActionImpl", SdkName = "AppServices$AppServiceAction")]
    public sealed class AppServiceAction : DocumentObject<IConsumedAppService>, IAppServiceAction
    {
        public const string DEFAULT_NAME = "";
        public const string DEFAULT_CAPTION = "";
        public const string DEFAULT_DESCRIPTION = "";
        public const bool DEFAULT_RETURN_TYPE_CAN_BE_EMPTY = false;
        public const string DEFAULT_IMAGE = "";

        private string name;
        private string caption;
        private string description;
        private readonly UndoAwareList<AppServiceActionParameter> parameters;
        private MicroflowIdentifier microflowId;
        private DataTypeStorage actionReturnType;
        private bool returnTypeCanBeEmpty;
        private string image;

        /// <summary>
        /// Starts with an UnknownType owned by this action, so the return type storage is never
        /// null, and with no microflow reference. The parameter list is created with this action as
        /// owner, so list changes go through the undo-aware list.
        /// </summary>
        public AppServiceAction(IConsumedAppService container, string name)
            : base(container)
        {
            this.name = name;
            this.caption = DEFAULT_CAPTION;
            this.description = DEFAULT_DESCRIPTION;
            this.parameters = new UndoAwareList<AppServiceActionParameter>(this);
            this.microflowId = null;
            this.actionReturnType = new UnknownType(this);
            this.returnTypeCanBeEmpty = DEFAULT_RETURN_TYPE_CAN_BE_EMPTY;
            this.image = DEFAULT_IMAGE;
        }

        /// <summary>
        /// Marked UsedImplicitly because it has no direct caller in code; it chains to the main
        /// constructor with DEFAULT_NAME.
        /// </summary>
        [UsedImplicitly]
        private AppServiceAction(IConsumedAppService container)
            : this(container, DEFAULT_NAME)
        {
        }

        [ModelProperty("Name", RetentionType.Default, SdkName = "name", IsPublic = true)]
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        [ModelProperty("Caption", RetentionType.Default, SdkName = "caption")]
        public string Caption
        {
            get { return this.caption; }
            set { this.caption = value; }
        }

        [ModelProperty("Description", RetentionType.Default, SdkName = "description")]
        public string Description
        {
            get { return this.description; }
            set { this.description = value; }
        }

        /// <summary>
        /// Exposes the live list as the stored property, while the public Parameters property
        /// returns only a read-only view; edits go through AddParameter, RemoveParameter and
        /// SetParameters.
        /// </summary>
        [ModelProperty("Parameters", RetentionType.Container, SdkName = "parameters", IsPublic = true)]
        private IList<AppServiceActionParameter> ParametersStorage
        {
            get { return this.parameters; }
        }

        /// <summary>
        /// Transient, so it is never held in a field; each read rebuilds the name from Identifier,
        /// which reflects the current Name and container.
        /// </summary>
        [ModelProperty("QualifiedName", RetentionType.Transient, SdkName = "qualifiedName")]
        private string QualifiedName
        {
            get { return GetQualifiedName(); }
        }

        [ModelProperty("Microflow", RetentionType.Default, SdkName = "microflow", Optional = true)]
        public MicroflowIdentifier MicroflowId
        {
            get { return this.microflowId; }
            set { this.microflowId = value; }
        }

        [ModelProperty("ActionReturnType", RetentionType.Container, SdkName = "actionReturnType")]
        private DataTypeStorage ActionReturnTypeStorage
        {
            get
            {
                return this.actionReturnType;
            }
            set
            {
                // Rejecting null keeps ReturnType and GetActionReturnTypeRuntime from
                // dereferencing a missing storage object. Setting Container afterwards re-parents
                // the new storage object to this action; the ReturnType setter depends on both
                // steps.
                if (null == value)
                {
                    throw new ArgumentNullException("value");
                }

                this.actionReturnType = value;
                value.Container = this;
            }
        }

        /// <summary>
        /// Transient value: the stored type is converted to a DataType and back into its storage
        /// string form on every read.
        /// </summary>
        [ModelProperty("ReturnType", RetentionType.Transient, SdkName = "actionReturnTypeRuntime")]
        private string ActionReturnTypeRuntime
        {
            get { return GetActionReturnTypeRuntime(); }
        }

        [ModelProperty("ReturnTypeCanBeEmpty", RetentionType.Default, SdkName = "returnTypeCanBeEmpty")]
        public bool ReturnTypeCanBeEmpty
        {
            get { return this.returnTypeCanBeEmpty; }
            set { this.returnTypeCanBeEmpty = value; }
        }

        [ModelProperty("ImageString", RetentionType.Container, SdkName = "image")]
        public string ImageString
        {
            get { return this.image; }
            set { this.image = value; }
        }

        /// <summary>
        /// The microflow reference is passed to the callback under the property name "Microflow"
        /// even when it is null; the callback decides what to record.
        /// </summary>
        public void CollectUsages(AddUsageCallback usages)
        {
            usages(this, MicroflowId, "Microflow");
        }

        public override string GetHelpPageName()
        {
            return "consumed-app-services";
        }

        public DataType ReturnType
        {
            // Each read converts the storage object to a fresh DataType. A write builds new
            // storage from the current storage and the given type, then assigns it through
            // ActionReturnTypeStorage, which rejects null and sets the container.
            get { return ActionReturnTypeStorage.ToDataType(); }
            set { ActionReturnTypeStorage = DataTypeStorageUtil.FromDataType(ActionReturnTypeStorage, value); }
        }

        private string GetActionReturnTypeRuntime()
        {
            return ActionReturnTypeStorage.ToDataType().ToStorage();
        }

        public void SetMicroflowId(MsdMicroflow msdMicroflow)
        {
            // The reference text is "<service name>.<microflow name>"; for example, a service
            // "Orders" and a microflow "GetAll" give "Orders.GetAll". If FromString returns null,
            // the earlier MicroflowId is kept unchanged.
            MicroflowIdentifier microflowIdentifier = MicroflowIdentifier.FromString($"{Container.Name}.{msdMicroflow.Name}");
            if(microflowIdentifier != null)
            {
                MicroflowId = microflowIdentifier;
            }
        }

        public string GetQualifiedName()
        {
            return Identifier.ToString();
        }

        public IMicroflow Microflow
        {
            get { return this.MicroflowId.Resolve(this); }
        }

        /// <summary>
        /// A new identifier is built on each read. The cast requires the container's identifier to
        /// be a ConsumedAppServiceIdentifier.
        /// </summary>
        public AppServiceActionIdentifier Identifier { get { return new AppServiceActionIdentifier((ConsumedAppServiceIdentifier)Container.Identifier, Name); } }
        Identifier IIdentifiable.Identifier { get { return Identifier; } }

        public Image Image
        {
            // When the conversion from ImageString yields null, the Hammer icon is shown instead,
            // so callers always get an image.
            get { return Zenranix.Modeler.Images.ImageUtil.FromBase64String(ImageString) ?? Icons.Hammer; }
        }

        public IList<AppServiceActionParameter> Parameters
        {
            get { return this.parameters.ReadOnly(); }
        }

        public void AddParameter(AppServiceActionParameter parameter)
        {
            this.parameters.Add(parameter);
        }

        public void RemoveParameter(AppServiceActionParameter parameter)
        {
            this.parameters.Remove(parameter);
        }

        /// <summary>
        /// The list is cleared and then filled, so the new list takes the order of newParameters
        /// and the old entries are dropped.
        /// </summary>
        public void SetParameters(IEnumerable<AppServiceActionParameter> newParameters)
        {
            this.parameters.Clear();
            this.parameters.AddRange(newParameters);
        }
    }
}
