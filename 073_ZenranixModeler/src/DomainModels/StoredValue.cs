/*
 * Plain stored attribute value with a default value kept in an undo-aware wrapper. Filtering is
 * refused for binary and hashed string types, and sorting only for binary. Check validates the
 * default against the attribute type, and CollectUsages asks that type which usages the default
 * implies.
 */
using System;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Common;
using ValueType = Zenranix.Modeler.DomainModels.ValueType;

namespace Zenranix.Modeler.DomainModels
{
    [ModelClass("DomainModels", "StoredValue", SdkName = "DomainModels$StoredValue")]
    public sealed class StoredValue : ValueType, IHasUsages, IHasDefaultValue
    {
        public const string DEFAULT_DEFAULT_VALUE = "";

        #region Private fields

        private readonly UndoAware<string> _defaultValue;

        #endregion

        #region Constructors

        /// <summary>
        /// Used when created without arguments; starts with the empty default.
        /// </summary>
        [UsedImplicitly]
        private StoredValue(Attr container) : this(container, DEFAULT_DEFAULT_VALUE)
        {
        }

        public StoredValue(Attr container, string defaultValue) : base(container)
        {
            _defaultValue = new UndoAware<string>(this, defaultValue);
        }

        #endregion

        #region Storage related

        [ModelProperty("DefaultValue", Storage.RetentionType.Stored, SdkName = "defaultValue")]
        public string DefaultValue
        {
            get { return _defaultValue.Value; }
            set { _defaultValue.Value = value; }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// A hashed string fails here but passes IsSortable; either failure makes
        /// AttributeCapabilities.CanBeUsedInOql false.
        /// </summary>
        public override Result IsFilterable
        {
            get
            {
                if (Container.Type is BinaryAttributeType)
                {
                    return Result.Failure(", because this is a binary attribute.");
                }
                if (Container.Type is HashedStringAttributeType)
                {
                    return Result.Failure(", because this is a hashed string attribute.");
                }
                return Result.Success();
            }
        }

        public override Result IsSortable
        {
            get
            {
                if (Container.Type is BinaryAttributeType)
                {
                    return Result.Failure(", because this is a binary attribute.");
                }
                return Result.Success();
            }
        }

        /// <summary>
        /// Unlike MappedValue, the default is checked in every case. An empty default is passed to
        /// CheckValue as is, and the type decides whether it is valid.
        /// </summary>
        public override void Check(IProblems problems)
        {
            var checkResult = Container.Type.CheckValue(DefaultValue);
            problems.AddErrorIfFailed(checkResult).AtProperty(this, "Default value");
        }

        /// <summary>
        /// The attribute type decides what, if anything, in the default value counts as a usage.
        /// </summary>
        public void CollectUsages(AddUsageCallback addUsage)
        {
            Container.Type.CollectUsagesForValue(addUsage, DefaultValue);
        }

        #endregion

        public override string GetHelpPageName()
        {
            return "attributes";
        }
    }
}
