/*
 * Model element for a REST value that points at a constant by identifier rather than holding
 * literal text. The identifier lives in an undo-aware field, and GetValue returns its full name.
 * The owning element passes itself and a property name to Check and CollectUsages, so errors and
 * usages are reported against that owner and not against this value.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
	[ModelClass("Rest", "ConstantValue", SdkName = "Rest$ConstantValue")]
	[SelectableElement]
	public sealed class ConstantValue : Value
	{
		private readonly UndoAware<ConstantIdentifier> _valueId;

		[ModelProperty("Value", RetentionType.IdCache, SdkName = "value", Optional = true)]
		public ConstantIdentifier ValueId
		{
			get => _valueId.Value;
			set => _valueId.Value = value;
		}

		/// <summary>
		/// Returns null when no constant is chosen, instead of throwing.
		/// </summary>
		public override string GetValue() => ValueId?.FullName;

		public void Check(IProblems problems, IDocumentObject origin, string propertyName)
		{
			// An unset constant is the only error raised, and it is placed on the owner's
			// property.
			if (ValueId == null)
				problems.AddError(ProblemDescriptions.CE7073__CONSTANT_NEEDS_TO_BE_DEFINED)
					.At(origin, propertyName);
		}

		public void CollectUsages(AddUsageCallback addUsage, IDocumentObject obj, string propertyName)
		{
			// Nothing is recorded while unset, so usage callbacks never receive a null identifier.
			if (ValueId != null)
				addUsage(obj, ValueId, propertyName);
		}

		public ConstantValue(IDocumentObject container) : base(container)
		{
			_valueId = new UndoAware<ConstantIdentifier>(this, null);
		}

		public override string GetHelpPageName() => "consumed-rest-service";
	}
}
