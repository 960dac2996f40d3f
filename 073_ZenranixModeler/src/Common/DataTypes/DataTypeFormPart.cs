/*
 * Lets a form edit a DataType by splitting it into a kind, a range flag and an enumeration or
 * entity identifier, and later putting these back together. SetDataType breaks a value down into
 * these fields. CollectControls binds form controls to the fields, and GetDataType rebuilds a
 * DataType from them. Every control setter raises DataTypeChanged. CollectControls reads kind at
 * the moment it is called, so the range checkbox and the selector it adds depend on the kind at
 * that point.
 */
using System.Collections.Generic;
using System.Linq;

using Zenranix.Common;
using Zenranix.Modeler.Common.DataTypes.Utils;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common.DataTypes {
	public class DataTypeFormPart {
		private readonly IHasContext context;
		private readonly IList<DataTypeKind> allowedKinds;
		private readonly IEnumerable<DataTypeKind> dataTypeSelectableKinds;

		private DataTypeKind kind;
		private EnumerationIdentifier enumerationId;
		private EntityIdentifier entityId;
		private bool isRange;

		/// <summary>
		/// The event starts with an empty handler, so invoking it when nobody has subscribed does
		/// not throw.
		/// </summary>
		public event System.Action DataTypeChanged = () => {};

		public DataTypeFormPart(IHasContext context, DataType dataType, IList<DataTypeKind> allowedKinds) {
			this.context = context;
			// Legacy kinds are dropped unless the incoming type already uses them. With allowed
			// [Integer, IntegerRange] and a plain Integer, IntegerRange is removed, so
			// IsRangeAllowed later returns false. With an IntegerRange value, it is kept.
			this.allowedKinds = allowedKinds.Where(k => !k.IsLegacy() || k == dataType.Kind).ToList();
			// Each allowed kind is mapped through FromRangeKind, the same mapping SetDataType
			// applies to kind. Duplicates are then removed so the combo box lists each resulting
			// kind once.
			dataTypeSelectableKinds = this.allowedKinds.Select(DataType.FromRangeKind).Distinct();
			SetDataType(dataType);
		}

		public void CollectControls(IGroup form) {
			form.AddComboBox("Type", dataTypeSelectableKinds, GetCaption)
				.Get(() => kind)
				.Set(SetKind);
			// The range checkbox appears only when the range counterpart of the current kind
			// survived the filtering in the constructor.
			if (IsRangeAllowed()) {
				form.AddCheckBox("Is range")
					.Get(() => isRange)
					.Set(v => { isRange = v; DataTypeChanged(); });
			}

			if (kind == DataTypeKind.Enumeration) {
				form.AddIdentifierSelector<EnumerationIdentifier, Enumeration>(context, "Enumeration", SelectEnumeration)
					.Get(() => enumerationId)
					.Set(v => { enumerationId = v; DataTypeChanged(); })
					.Validate(GetValidation);
			} else if (kind == DataTypeKind.Object || kind == DataTypeKind.List) {
				form.AddIdentifierSelector<EntityIdentifier, IEntity>(context, "Entity", SelectEntity)
					.Get(() => entityId)
					.Set(v => { entityId = v; DataTypeChanged(); })
					.Validate(GetValidation);
			}
		}

		private static string GetCaption(DataTypeKind kind) {
			string caption = kind.GetCaption();
			if (kind == DataTypeKind.Float) {
				caption += " (deprecated)";
			}
			return caption;
		}

		private SelectorResult<Enumeration> SelectEnumeration(Enumeration currentEnumeration) {
			return CommonSelectors.SelectDocument(context, currentEnumeration, false);
		}

		private SelectorResult<IEntity> SelectEntity(IEntity currentEntity) {
			return CommonSelectors.SelectEntity(context, currentEntity, false);
		}

		/// <summary>
		/// Choosing the kind that is already selected does nothing, and isRange keeps its value.
		/// Choosing another kind clears isRange but keeps both identifiers, so switching back
		/// restores the earlier selection.
		/// </summary>
		private void SetKind(DataTypeKind newKind) {
			if (newKind == kind) {
				return;
			}

			isRange = false;
			kind = newKind;

			DataTypeChanged();
		}

		public DataType GetDataType() {
			// While a required enumeration or entity is missing, the caller gets Unknown instead
			// of a half-built type.
			if (GetValidation() != null) {
				return DataType.Unknown;
			}
			switch (kind) {
				case DataTypeKind.Void: return DataType.Void;
				case DataTypeKind.Boolean: return DataType.Boolean;
				case DataTypeKind.Binary: return DataType.Binary;
				// For example, kind Integer with isRange true returns IntegerRange. Boolean,
				// Binary, String and Void ignore the flag.
				case DataTypeKind.Integer: return isRange ? DataType.IntegerRange : DataType.Integer;
				case DataTypeKind.Float: return isRange ? DataType.FloatRange : DataType.Float;
				case DataTypeKind.Decimal: return isRange ? DataType.DecimalRange : DataType.Decimal;
				case DataTypeKind.DateTime: return isRange ? DataType.DateTimeRange : DataType.DateTime;
				case DataTypeKind.String: return DataType.String;
				case DataTypeKind.Enumeration: return DataType.FromEnumerationId(enumerationId);
				case DataTypeKind.Object: return DataType.Object(entityId);
				case DataTypeKind.List: return DataType.List(entityId);
				default:
					return DataType.Unknown;
			}
		}

		/// <summary>
		/// A null result means the fields are complete. The same check gates GetDataType and
		/// validates both selectors.
		/// </summary>
		private Validation GetValidation() {
			if (kind == DataTypeKind.Enumeration) {
				if (enumerationId == null) {
					return Validation.BlockingError("Please select an enumeration.");
				}
			} else if (kind == DataTypeKind.Object || kind == DataTypeKind.List) {
				if (entityId == null) {
					return Validation.BlockingError("Please select an entity.");
				}
			}
			return null;
		}

		private bool IsRangeAllowed() {
			switch (kind) {
				case DataTypeKind.Integer: return allowedKinds.Contains(DataTypeKind.IntegerRange);
				case DataTypeKind.Float: return allowedKinds.Contains(DataTypeKind.FloatRange);
				case DataTypeKind.Decimal: return allowedKinds.Contains(DataTypeKind.DecimalRange);
				case DataTypeKind.DateTime: return allowedKinds.Contains(DataTypeKind.DateTimeRange);
				default: return false;
			}
		}

		/// <summary>
		/// Only the identifier that matches the new type is overwritten, and the other one keeps
		/// its old value. This method does not raise DataTypeChanged.
		/// </summary>
		public void SetDataType(DataType dataType) {
			kind = DataType.FromRangeKind(dataType.Kind);
			if (dataType.IsEnumeration) {
				enumerationId = dataType.EnumerationId;
			} else if(dataType.IsObjectOrList) {
				entityId = dataType.EntityId;
			}
			isRange = dataType.IsRange;
		}
	}
}
