/*
 * Abstract base for attribute values mapped from an external source; subclasses supply the remote
 * name. It keeps a design-time default value and derives runtime flags from it and from the owning
 * entity's source: an attribute counts as updatable or creatable at runtime when it is so itself
 * or when its entity's RemoteEntitySource allows local create and change. The default value is
 * validated only when the entity can be created.
 */
using System;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using ValueType = Zenranix.Modeler.DomainModels.ValueType;

namespace Zenranix.Modeler.DomainModels
{
    [ModelClass("DomainModels", "MappedValue", SdkName = "DomainModels$MappedValue")]
    public abstract class MappedValue : ValueType, IHasDefaultValue
    {
        public const string DEFAULT_DEFAULT_VALUE_DESIGN_TIME = "";

        #region Public properties

        public abstract string GetRemoteName();

        #endregion

        /// <summary>
        /// AttributeCapabilities.CanEditStringLength uses this instead of CanEdit for mapped
        /// values.
        /// </summary>
        public virtual bool CanEditStringLength { get { return false; } }

        private readonly UndoAware<string> _defaultValue;

        /// <summary>
        /// True only for a RemoteEntitySource whose flag is true; any other source casts to null
        /// and gives false.
        /// </summary>
        private bool AllowCreateChangeLocally => (Container.Container.Source as RemoteEntitySource)?.AllowCreateChangeLocally == true;

        private bool GetUpdatableRuntime()
        {
            return IsUpdatable || AllowCreateChangeLocally;
        }

        private bool GetCreatableRuntime()
        {
            return IsCreatable || AllowCreateChangeLocally;
        }

        private string GetDefaultValueRuntime()
        {
            return DefaultValue;
        }

        public override void Check(IProblems problems)
        {
            // The default is checked against the attribute type only when entities can be created,
            // which suggests that is when it takes effect.
            if (Container.Container.Capabilities.CanCreate.Successful)
            {
                var checkResult = Container.Type.CheckValue(DefaultValue);
                problems.AddErrorIfFailed(checkResult).AtProperty(this, "Default value");
            }
        }

        protected MappedValue(Attr container) : base(container)
        {
            _defaultValue = new UndoAware<string>(this, DEFAULT_DEFAULT_VALUE_DESIGN_TIME);
        }

        #region Bindable properties

        /// <summary>
        /// These derived properties are recomputed from current state on every read.
        /// </summary>
        [ModelProperty("UpdatableRuntime", Storage.RetentionType.Derived, SdkName = "updatableRuntime")]
        private bool UpdatableRuntime { get { return GetUpdatableRuntime(); } }

        [ModelProperty("CreatableRuntime", Storage.RetentionType.Derived, SdkName = "creatableRuntime")]
        private bool CreatableRuntime { get { return GetCreatableRuntime(); } }

        /// <summary>
        /// Kept under the name DefaultValueDesignTime; DefaultValueRuntime returns the same string.
        /// </summary>
        [ModelProperty("DefaultValueDesignTime", Storage.RetentionType.DesignTime, SdkName = "defaultValueDesignTime")]
        public string DefaultValue
        {
            get { return _defaultValue.Value; }
            set { _defaultValue.Value = value; }
        }

        [ModelProperty("DefaultValueRuntime", Storage.RetentionType.Derived, SdkName = "defaultValueRuntime")]
        private string DefaultValueRuntime { get { return GetDefaultValueRuntime(); } }

        #endregion
    }
}
