/*
 * Holds one filter condition of an offline database source: an attribute id, an operator and a
 * value string, each kept in an undo-aware field and stored as a model property. Setting a
 * different attribute through AttributeId resets the operator to the first one allowed for the new
 * type and the value to the type's default. Allowed attributes come from the container's entity.
 * Check reports problems under the option's position in the filter list, and usage collection
 * records the attribute reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.Offline
{
	[ModelClass("Forms", "OfflineFilterOption")]
	public class OfflineFilterOption : DocumentObject<OfflineDatabaseSource>, IHasUsages
	{
		/// <summary>
		/// Created in the constructor with the initial values null, Equals and an empty string.
		/// </summary>
		private readonly UndoAware<AttributeIdentifier> _attributeId;
		private readonly UndoAware<OfflineFilterOperator> _operator;
		private readonly UndoAware<string> _value;
		/// <summary>
		/// Writes straight to the field without the reset done by AttributeId, so the stored
		/// operator and value stay as they are.
		/// </summary>
		[ModelProperty("Attribute", RetentionType.DefaultOn)]
		private AttributeIdentifier StorageAttributeId
		{
			get
			{
				return this._attributeId.Value;
			}
			set
			{
				this._attributeId.Value = value;
			}
		}
		public AttributeIdentifier AttributeId
		{
			get
			{
				return this.StorageAttributeId;
			}
			set
			{
				// Only a real change resets the other fields, so assigning the same id keeps the
				// current operator and value. For example, switching to a boolean attribute sets
				// Operator to the first boolean operator and Value to that type's default.
				if (this.StorageAttributeId != value)
				{
					this.StorageAttributeId = value;
					IAttr attr = Zenranix.Modeler.Common.IdentifierUtil.Resolve<IAttr>(value, this);
					this.Operator = OfflineFilterOperatorsByType.GetOperatorsFor(attr.Type).FirstOrDefault<OfflineFilterOperator>();
					this.Value = attr.Type.GetDefaultDefaultValue();
				}
			}
		}
		[ModelProperty("Operator", RetentionType.DefaultOn)]
		public OfflineFilterOperator Operator
		{
			get
			{
				return this._operator.Value;
			}
			set
			{
				this._operator.Value = value;
			}
		}
		[ModelProperty("Value", RetentionType.DefaultOn)]
		public string Value
		{
			get
			{
				return this._value.Value;
			}
			set
			{
				this._value.Value = value;
			}
		}
		public OfflineFilterOption(OfflineDatabaseSource container) : base(container)
		{
			this._attributeId = new UndoAware<AttributeIdentifier>(this, null);
			this._operator = new UndoAware<OfflineFilterOperator>(this, OfflineFilterOperator.Equals);
			this._value = new UndoAware<string>(this, "");
		}
		public IEnumerable<AttributeIdentifier> GetAllowedAttributes()
		{
			// With no entity, the attribute combo gets an empty list.
			if (base.Container.Entity == null)
			{
				return new AttributeIdentifier[0];
			}
			return from a in base.Container.Entity.GetAttributes(true, true, false)
			select a.Identifier;
		}
		public void Check(IProblems problems)
		{
			// The label uses a 1-based position, so the third option is reported as "Property
			// 'Filter' (item 3)".
			string propertyName = string.Format("Property 'Filter' (item {0})", this.Container.FilterOptions.IndexOf(this) + 1);
			// A missing attribute or an unfilterable type stops the check early. The operator and
			// value checks after that both run and can each add an error.
			if (this.AttributeId == null)
			{
				problems.LegacyAddError("No attribute specified.", new object[0]).At(this, propertyName);
				return;
			}
			IAttr attr = Zenranix.Modeler.Common.IdentifierUtil.Resolve<IAttr>(this.AttributeId, this.Container);
			OfflineFilterOperator[] operatorsFor = OfflineFilterOperatorsByType.GetOperatorsFor(attr.Type).ToArray<OfflineFilterOperator>();
			if (!operatorsFor.Any<OfflineFilterOperator>())
			{
				problems.LegacyAddError("Attributes of type '{0}' cannot be used for filtering.", new object[]
				{
					attr.Type
				}).At(this, propertyName);
				return;
			}
			if (!operatorsFor.Contains(this.Operator))
			{
				problems.LegacyAddError("Operator '{0}' is not valid for {1} of type '{2}'", new object[]
				{
					this.Operator,
					Description.TypeAndName(attr, true, true),
					attr.Type
				}).At(this, propertyName);
			}
			// The value is checked even when the operator was rejected above.
			Result result = attr.Type.CheckValue(this.Value);
			if (result.Failed)
			{
				problems.LegacyAddError("The filter value '{0}' is not valid for {1} of type '{2}'. {3}", new object[]
				{
					this.Value,
					Description.TypeAndName(attr, true, true),
					attr.Type,
					result.ErrorMessage
				}).At(this, propertyName);
			}
		}
		/// <summary>
		/// The explicit interface member wraps the callback in a UsagesInfo and hands it to the
		/// public overload.
		/// </summary>
		void IHasUsages.CollectUsages(AddUsageCallback addUsage)
		{
		    CollectUsages(new UsagesInfo(addUsage));
		}

		public void CollectUsages(UsagesInfo usages)
		{
			// The attribute id is recorded as a usage labelled "Filter".
			usages.AddUsage(this, this.AttributeId, "Filter");
		}
	}
}
