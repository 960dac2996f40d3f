/*
 * Describes a data type editor as UIFramework form controls: a kind combo box, an optional "Is
 * range" check box, and an enumeration or entity selector. State lives in four fields (kind, two
 * identifiers, range flag). Each setter raises DataTypeChanged, and GetDataType builds the result
 * from these fields, returning Unknown while a required identifier is missing. Range kinds are
 * folded into their base kind for the combo box, and the check box is offered only when the
 * matching range kind is allowed.
 */
using Zenranix.Modeler.Common.DataTypes.Utils;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.Linq;

using static Zenranix.Modeler.Internationalization.Localizations;

namespace Zenranix.Modeler.Common.DataTypes
{
    public class DataTypeFormPart
    {
        /// <summary>
        /// Starts with an empty handler so it can be invoked without a null check.
        /// </summary>
        public event Action DataTypeChanged = () => { };

        private readonly IHasContext context;
        /// <summary>
        /// Stored as a function and evaluated on each call, so the caller's allowed set is read
        /// fresh every time.
        /// </summary>
        private readonly Func<IEnumerable<DataTypeKind>> allowedKinds;
        private readonly Func<IEnumerable<DataTypeKind>> dataTypeSelectableKinds;
        private DataTypeKind kind;
        private EnumerationIdentifier enumerationId;
        private EntityIdentifier entityId;
        private bool isRange;
        
        /// <summary>
        /// Reads the initial value through the pointer and writes GetDataType back after each
        /// change, which writes Unknown while input is incomplete.
        /// </summary>
        public DataTypeFormPart(IHasContext context, Pointer<DataType> dataTypePointer, Func<IEnumerable<DataTypeKind>> allowedKinds)
            : this(context, dataTypePointer.Get(), allowedKinds)
        {
            DataTypeChanged += () => dataTypePointer.Set(GetDataType());
        }

        public DataTypeFormPart(IHasContext context, DataType dataType, Func<IEnumerable<DataTypeKind>> allowedKinds)
        {
            this.context = context;
            // Hides legacy kinds except the constructor's own kind, captured here, so an existing
            // legacy value stays selectable even after later SetDataType calls.
            this.allowedKinds = () => allowedKinds().Where(k => !k.IsLegacy() || k == dataType.Kind);
            // Folds each range kind into its base kind and removes duplicates; if integer range
            // maps to integer, [Integer, IntegerRange, String] becomes [Integer, String].
            this.dataTypeSelectableKinds = () => this.allowedKinds().Select(DataType.FromRangeKind).Distinct();
            // Must follow the allowedKinds assignment, because SetDataType calls it.
            SetDataType(dataType);
        }

        /// <summary>
        /// Which extra controls are added depends on kind at the time of this call; a later kind
        /// change does not add or remove them here.
        /// </summary>
        public void CollectControls(IGroup form, LocalizableString? caption = null)
        {
            form.AddComboBox(
                    caption ?? "Type",
                    dataTypeSelectableKinds(),
                    GetCaption
                )
                .Get(() => kind)
                .Set(SetKind);

            if (IsRangeAllowed())
            {
                form.AddCheckBox("Is range")
                    .Get(() => isRange)
                    .Set(v => { isRange = v; DataTypeChanged(); });
            }

            if (kind == DataTypeKind.DataTypeEnumeration)
            {
                form.AddIdentifierSelector<EnumerationIdentifier, Enumeration>(context, "Enumeration", (Enumeration currentEnumeration) => SelectEnumeration(currentEnumeration))
                    .Get(() => enumerationId)
                    .Set((EnumerationIdentifier v) => { enumerationId = v; DataTypeChanged(); })
                    .Validate(GetValidation);
            }
            else if (kind == DataTypeKind.DataTypeObject || kind == DataTypeKind.DataTypeList)
            {
                form.AddIdentifierSelector<EntityIdentifier, IEntity>(context, "Entity", (IEntity currentEntity) => SelectEntity(currentEntity))
                    .Get(() => entityId)
                    .Set((EntityIdentifier v) => { entityId = v; DataTypeChanged(); })
                    .Validate(GetValidation);
            }
        }

        /// <summary>
        /// Only the float kind gets the deprecated suffix, built as a localizable string.
        /// </summary>
        private static LocalizableString GetCaption(DataTypeKind kind)
        {
            var caption = kind.GetLocalizedCaption();
            return kind == DataTypeKind.DataTypeFloat
                ? I18n("{0} (deprecated)", caption)
                : caption;
        }

        private SelectorResult<Enumeration> SelectEnumeration(Enumeration currentEnumeration)
        {
            return CommonSelectors.SelectDocument(context, currentEnumeration);
        }

        private SelectorResult<IEntity> SelectEntity(IEntity currentEntity)
        {
            return CommonSelectors.SelectEntity(context, currentEntity);
        }

        /// <summary>
        /// A repeated value is ignored so no change event fires; a new kind always starts with
        /// range off, while the identifiers are kept.
        /// </summary>
        private void SetKind(DataTypeKind newKind)
        {
            if (newKind == kind)
            {
                return;
            }
            isRange = false;
            kind = newKind;
            DataTypeChanged();
        }

        /// <summary>
        /// Do not return null.
        /// </summary>
        public DataType GetDataType()
        {
            // Any blocking validation gives Unknown, which keeps the promise of never returning
            // null.
            if (GetValidation() != null)
            {
                return DataType.Unknown;
            }
            switch (kind)
            {
                case DataTypeKind.DataTypeBoolean:
                    return DataType.Boolean;
                case DataTypeKind.DataTypeEmpty:
                    return DataType.Void;
                case DataTypeKind.DataTypeEnumeration:
                    return DataType.FromEnumerationId(enumerationId);
                case DataTypeKind.DataTypeObject:
                    return DataType.Object(entityId);
                case DataTypeKind.DataTypeList:
                    return DataType.List(entityId);
                case DataTypeKind.DataTypeDecimal:
                    return isRange ? DataType.DecimalRange : DataType.Decimal;
                case DataTypeKind.DataTypeFloat:
                    return isRange ? DataType.FloatRange : DataType.Float;
                case DataTypeKind.DataTypeString:
                    return DataType.String;
                case DataTypeKind.DataTypeBinary:
                    return DataType.Binary;
                case DataTypeKind.DataTypeDateTime:
                    return isRange ? DataType.DateTimeRange : DataType.DateTime;
                case DataTypeKind.DataTypeInteger:
                    return isRange ? DataType.IntegerRange : DataType.Integer;
                default:
                    return DataType.Unknown;
            }
        }

        /// <summary>
        /// Returns null when the state is complete; the selectors' Validate uses the same method,
        /// so the form and GetDataType agree on what is missing.
        /// </summary>
        private Validation GetValidation()
        {
            if (kind == DataTypeKind.DataTypeEnumeration && enumerationId == null)
            {
                return Validation.BlockingError("Please select an enumeration.");
            }
            if (kind == DataTypeKind.DataTypeObject || kind == DataTypeKind.DataTypeList)
            {
                if (entityId == null)
                {
                    return Validation.BlockingError("Please select an entity.");
                }
            }
            return null;
        }

        /// <summary>
        /// Checks the filtered list, so a legacy range kind counts only when it is the
        /// constructor's kind.
        /// </summary>
        private bool IsRangeAllowed()
        {
            var kinds = allowedKinds().ToList();
            switch (kind)
            {
                case DataTypeKind.DataTypeInteger:
                    return kinds.Contains(DataTypeKind.DataTypeIntegerRange);
                case DataTypeKind.DataTypeFloat:
                    return kinds.Contains(DataTypeKind.DataTypeFloatRange);
                case DataTypeKind.DataTypeDecimal:
                    return kinds.Contains(DataTypeKind.DataTypeDecimalRange);
                case DataTypeKind.DataTypeDateTime:
                    return kinds.Contains(DataTypeKind.DataTypeDateTimeRange);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Works on the base kind. A kind missing from the allowed list is replaced by the first
        /// allowed kind, or the enum's default value if the list is empty, and the method returns
        /// before copying identifiers or the range flag.
        /// </summary>
        public void SetDataType(DataType dataType)
        {
            kind = DataType.FromRangeKind(dataType.Kind);
            var enumerable = allowedKinds();
            var kinds = enumerable.ToList();
            if (!kinds.Contains(kind))
            {
                kind = kinds.FirstOrDefault();
                return;
            }

            if (dataType.IsEnumeration)
            {
                enumerationId = dataType.EnumerationId;
            }
            else if (dataType.IsObjectOrList)
            {
                entityId = dataType.EntityId;
            }
            // Identifiers that do not fit the new type are not cleared, so an earlier selection
            // comes back if the user switches kind again.
            isRange = dataType.IsRange;
        }
    }
}
