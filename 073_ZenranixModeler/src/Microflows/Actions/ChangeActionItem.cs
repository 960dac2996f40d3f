/*
 * Describes one member change on the object handled by the containing ChangeItemsAction: either an
 * attribute or an association, plus an operation type and an expression for the new value. Each
 * stored property sits in an UndoAware wrapper owned by this item. The member is resolved against
 * the container's entity, and GetMemberProblem checks whether it can be changed.
 * GetMicroflowExpressionContext builds the result types the value expression may have. Check,
 * Postprocess and MemberTypeImage all build on these two helpers, and the invariants require
 * exactly one of attribute or association to be set.
 */
using System;
using Zenranix.Modeler.Undo;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Projects.Postprocessing;

namespace Zenranix.Modeler.Microflows.Actions {
	[ModelClass("Microflows", "ChangeActionItem", SdkName = "Microflows$MemberChange")]
	[UINameAttribute("Change")]
	public sealed class ChangeActionItem : DocumentObject<ChangeItemsAction>, IPostprocess, IHasInvariants, IStorageObject, IDescribable, IHasUsages {
		/// <summary>
		/// Same value the private constructor gives the Type property.
		/// </summary>
		public const ChangeActionItemType DEFAULT_TYPE = ChangeActionItemType.Set;

		private static readonly Image attributeImage = EtoIcons.Attribute;
		private static readonly Image associationImage = EtoIcons.Association;
		private static readonly Image errorImage = EtoIcons.Error;

		/// <summary>
		/// Backing stores for the model properties, each created in the constructor with this item
		/// as owner.
		/// </summary>
		private readonly UndoAware<AttributeIdentifier> _attributeId;
		private readonly UndoAware<AssociationIdentifier> _associationId;
		private readonly UndoAware<ChangeActionItemType> _type;
		private readonly UndoAware<MicroflowExpression> _value;
		private readonly UndoAware<Expression> _valueModel;

		#region Model properties

		/// <summary>
		/// Refers to the attribute to be changed. Mutually exclusive with the Association property.
		/// </summary>
		[ModelProperty("Attribute", RetentionType.Default, SdkName = "attribute", Optional = true)]
		public AttributeIdentifier AttributeId {
			get { return _attributeId.Value; }
			set { _attributeId.Value = value; }
		}

		public IAttr Attribute {
			// Only the identifier is stored, so the getter resolves the attribute again on every
			// read, relative to this item.
			get { return IdentifierUtil.Resolve<IAttr>(AttributeId, this); }
			set { AttributeId = ObjectUtil.Apply(value, v => v.Identifier); }
		}

		/// <summary>
		/// Refers to the association to be changed. Mutually exclusive with the Attribute property.
		/// </summary>
		[ModelProperty("Association", RetentionType.Default, SdkName = "association", Optional = true)]
		public AssociationIdentifier AssociationId {
			get { return _associationId.Value; }
			set { _associationId.Value = value; }
		}

		public IAssociation Association {
			get { return IdentifierUtil.Resolve<IAssociation>(AssociationId, this); }
			set { AssociationId = ObjectUtil.Apply(value, v => v.Identifier); }
		}

		/// <summary>
		/// Specifies the nature of the change.
		/// </summary>
		[ModelProperty("Type", RetentionType.Default, SdkName = "type")]
		public ChangeActionItemType Type {
			get { return _type.Value; }
			set { _type.Value = value; }
		}

		/// <summary>
		/// Expression used to compute the new value of the member.
		/// </summary>
		[ModelProperty("Value", RetentionType.Default, SdkName = "value", Optional = true)]
		public MicroflowExpression Value {
			get { return _value.Value; }
			set { _value.Value = value; }
		}

		/// <summary>
		/// Extended representation of the Value property.
		/// </summary>
		[ModelProperty("ValueModel", RetentionType.Lazy, SdkName = "valueModel")]
		public Expression ValueModel {
			get { return _valueModel.Value; }
			// Null is rejected, and the constructor starts this with a NoExpression, so the value
			// model is never null; assigning one also makes this item its container.
			set {
				if (value == null)
					throw new ArgumentNullException("value");
				_valueModel.Value = value;
				value.Container = this;
			}
		}

		public Image MemberTypeImage {
			get {
				// Postprocessing is run on this item's tree before the error checks below.
				Postprocessor.PostprocessElementTreeStatic(this);

				// The error icon wins whenever the value is missing, fails to check against the
				// expected member types, or the member itself has a problem. Otherwise the icon
				// follows the member kind, with an attribute taking priority.
				if (Value == null || Value.CheckForErrors(GetMicroflowExpressionContext(Attribute, Association, AttributeId != null)).HasErrors)
					return errorImage;

				if (GetMemberProblem().HasValue)
					return errorImage;

				return AttributeId != null ? attributeImage : associationImage;
			}
		}

		public string MemberAsString {
			// Attribute name when one is set, otherwise the association identifier's string form.
			get { return AttributeId != null ? AttributeId.Name : AssociationId.ToString(); }
		}

		public string MemberType {
			get {
				// Stays empty when the attribute or the other side entity cannot be resolved. For
				// associations it reports the entity on the far side, not the association.
				var result = "";

				if (AttributeId != null) {
					IAttr attr = IdentifierUtil.Resolve(AttributeId, this);
					if (attr != null)
						result = attr.Type.ToString();
				}
				else {
					IEntity entity = GetOtherSideEntity(Association);
					if (entity != null)
						result = entity.Identifier.ToString();
				}

				return result;
			}
		}

		public string Operator {
			get {
				var result = "";

				// Enum values not listed here give an empty string.
				switch (Type) {
					case ChangeActionItemType.Set:
						result = "Set";
						break;
					case ChangeActionItemType.Add:
						result = "Add";
						break;
					case ChangeActionItemType.Remove:
						result = "Remove";
						break;
				}

				return result;
			}
		}
#endregion

		/// <summary>
		/// useAttr is chosen by callers from AttributeId != null, not from which object resolved.
		/// For an attribute the only allowed type is its own data type. For an association whose
		/// other side is entity E, the allowed types are Id(E), plus IdList(E) when it is a
		/// reference set. If nothing resolves, the array is empty.
		/// </summary>
		public IMicroflowExpressionContext GetMicroflowExpressionContext(IAttr attr, IAssociation assoc, bool useAttr) {
			var types = new List<DataType>();
			if (useAttr) {
				if (attr != null)
					types.Add(DataType.FromAttribute(attr));
			}
			else {
				IEntity otherSideEntity = GetOtherSideEntity(assoc);
				if (otherSideEntity != null) {
					types.Add(DataType.Id(otherSideEntity));
					// assoc is non-null here, because GetOtherSideEntity returns null for a null
					// association.
					if (assoc.Type == AssociationType.ReferenceSet)
						types.Add(DataType.IdList(otherSideEntity));
				}
			}

			return Container.CreateExpressionContext(types.ToArray());
		}

		[CanBeNull]
		private IEntity GetOtherSideEntity(IAssociation assoc) {
			if (assoc == null)
				return null;

			IEntity currentSideEntity = Container.Entity;
			if (currentSideEntity == null)
				return null;

			return assoc.OtherSide(currentSideEntity);
		}

		/// <summary>
		/// Checks run in order and the first failure is returned. For an attribute: unknown, not on
		/// the entity (system attributes included), not writable, or binary. For an association:
		/// unknown, not owned by the entity, or not writable from the entity's side. Checks that
		/// need the entity are skipped when it is null.
		/// </summary>
		private Option<ProblemDescription> GetMemberProblem() {
			IEntity entity = Container.Entity;

			if (AttributeId != null) {
				IAttr attr = IdentifierUtil.Resolve(AttributeId, this);
				if (attr == null)
					return ProblemDescriptions.CE0850__UNKNOWN_DESCRIPTION(Description.TypeAndName(AttributeId, appendUuid: true));

				if (entity != null && entity.GetAttributes(includeSystem: true)
				                            .All(a => a != attr))
					return ProblemDescriptions.CE0226__DOES_NOT_CONTAIN(Description.TypeAndName(entity), Description.TypeAndName(attr, appendUuid: true));

				var attrCanWrite = attr.Capabilities.CanWrite;
				if (!attrCanWrite.Successful)
					return ProblemDescriptions.CE0852__DESCRIPTION_CANNOT_BE_CHANGED(Description.TypeAndName(attr), attrCanWrite.ErrorMessage);

				if (attr.Type is BinaryAttributeType)
					return ProblemDescriptions.CE0797__ATTRIBUTES_OF_TYPE_BINARY_CANNOT_BE_CHANGED;
			}
			else {
				IAssociation association = IdentifierUtil.Resolve(AssociationId, this);
				if (association == null)
					return ProblemDescriptions.CE1050__UNKNOWN_ASSOCIATION(Description.TypeAndName(AssociationId, appendUuid: true));

				if (entity != null && !entity.IsOwnerOf(association))
					return ProblemDescriptions.CE0854__DESCRIPTION_NOT_REACHABLE_FROM_DESCRIPTION(Description.TypeAndName(association), Description.TypeAndName(entity, appendUuid: true));

				// entity may be null here and is passed on as is.
				var associationCanWrite = association.Capabilities.CanWriteFromTheSideOf(entity);
				if (!associationCanWrite.Successful)
					return ProblemDescriptions.CE1060__ASSOCIATION_CANNOT_BE_CHANGED(Description.TypeAndName(association), associationCanWrite.ErrorMessage);
			}

			return Option.None;
		}

		internal void RenameVariable(string oldName, string newName) {
			// Recorded as a single named undo step; a null value stays null.
			UndoManager.Do(this, "rename variable '" + oldName + "' to '" + newName + "'", () =>
				Value = Value?.RenameVariable(oldName, newName));
		}

		/// <summary>
		/// A new list on each call, empty when there is no value expression.
		/// </summary>
		internal List<string> GetUsedVariables() {
			var usedVariables = new List<string>();
			if (Value != null)
				usedVariables.AddRange(Value.GetReferredVariables());

			return usedVariables;
		}

		public void Postprocess() {
			// Uses the same expression context as MemberTypeImage, so postprocessing and checking
			// agree on the expected types.
			Value?.PostProcess(GetMicroflowExpressionContext(Attribute, Association, AttributeId != null));
		}

		public void Check(IProblems problems) {
			// Used to locate every error this method reports.
			var location = "Member '" + MemberAsString + "'";

			Option<ProblemDescription> memberProblem = GetMemberProblem();
			// A broken member stops all later checks, so only one error is reported for it.
			if (memberProblem.HasValue) {
				problems.AddError(memberProblem.Value).At(this, location);
				return;
			}

			// GetMemberProblem has already resolved the association at this point. Only reference
			// set associations allow Add or Remove; attributes and single references must use Set.
			bool isReferenceSet = AssociationId != null && IdentifierUtil.Resolve(AssociationId, this).Type == AssociationType.ReferenceSet;
			if (!isReferenceSet && Type != ChangeActionItemType.Set) {
				problems.AddError(ProblemDescriptions.CE0033__TYPE_PROPERTY_OF_THIS_MEMBER_CANNOT_BE(Type.ToString())).At(this, location);
			}

			// The value is checked with this item as its owner, and a missing value is reported as
			// an error.
			if (Value != null) {
				Value.Check(this, problems, location);
			}
			else {
				problems.AddError(ProblemDescriptions.CE0034__VALUE_PROPERTY_REQUIRED_FOR_THIS_MEMBER).At(this, location);
			}
		}

		/// <summary>
		/// Exactly one of the two identifiers must be set; each violation adds its own message.
		/// </summary>
		public void CollectInvariantViolations(IList<string> messages) {
			if (AttributeId == null && AssociationId == null) {
				messages.Add("it specifies neither an attribute nor an association");
			}
			if (AttributeId != null && AssociationId != null) {
				messages.Add("it specifies both an attribute and an association");
			}
		}

		Zenranix.Modeler.Internationalization.LocalizableString IDescribable.GetCustomDescription(DescriptionType descriptionType) {
			StringBuilder sb = new StringBuilder();
			// Always begins with the type name of this item.
			sb.Append(Description.Type(GetType()));

			// Member names are appended only at the Instance level or higher, so lower levels give
			// just the type name.
			if (descriptionType >= DescriptionType.Instance) {
				if (AttributeId != null)
					sb.Append(" attribute '" + AttributeId.Name + "'");
				else if (AssociationId != null)
					sb.Append(" association '" + AssociationId.Name + "'");
			}

			return sb.ToString();
		}

		/// <summary>
		/// Starts with type Set, no value expression, and a NoExpression value model.
		/// </summary>
		private ChangeActionItem(ChangeItemsAction container, AttributeIdentifier attributeId, AssociationIdentifier associationId) : base(container) {
			_attributeId = new UndoAware<AttributeIdentifier>(this, attributeId, false);
			_associationId = new UndoAware<AssociationIdentifier>(this, associationId, false);
			_type = new UndoAware<ChangeActionItemType>(this, ChangeActionItemType.Set, false);
			_value = new UndoAware<MicroflowExpression>(this, null, false);
			_valueModel = new UndoAware<Expression>(this, new NoExpression(this), false);
		}

		[UsedImplicitly]
		public ChangeActionItem(ChangeItemsAction container) : this(container, null, null) {
		}

		/// <summary>
		/// Wraps the callback so both interface and direct callers share one implementation.
		/// </summary>
		void IHasUsages.CollectUsages(AddUsageCallback addUsage) => CollectUsages(new UsagesInfo(addUsage));
		public void CollectUsages(UsagesInfo usages) {
			// Both identifiers are passed, even when one of them is null, each under its property
			// name.
			usages.AddUsage(this, AttributeId, "Attribute");
			usages.AddUsage(this, AssociationId, "Association");

			// Usages inside the value expression are collected under "Value".
			if (Value != null) {
				Value.CollectUsages(this, usages, "Value");
			}
		}
	}
}
