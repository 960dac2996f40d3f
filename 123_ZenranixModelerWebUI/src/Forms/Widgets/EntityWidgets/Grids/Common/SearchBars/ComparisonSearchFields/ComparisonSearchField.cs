/*
 * A grid search-bar field that compares one attribute against an operator, accepts six attribute
 * types, and reports errors when string-only operators meet other types. The private constructor
 * sets Operator to Contains, then the public one runs Init with the language code, each step
 * inside UndoManager.JustDo.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.WebUI.Forms.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SearchBars.SingleSearchFields;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SearchBars.ComparisonSearchFields
{
	[ModelClass("Forms", "ComparisonSearchField", SdkName = "Pages$ComparisonSearchField")]
	public sealed class ComparisonSearchField : SingleSearchField
	{
		/// <summary>
		/// Chains to the private constructor first, so Operator is already Contains when Init runs.
		/// </summary>
		public ComparisonSearchField(SearchBar searchBar, string languageCode) : this(searchBar)
		{
			UndoManager.JustDo(this, () => Init(languageCode));
		}

		private static readonly Type[] allowedTypes = new[]
		{
			typeof(AutoNumberAttributeType),
			typeof(IntegerAttributeType),
			typeof(LongAttributeType),
			typeof(StringAttributeType),
			typeof(DateTimeAttributeType),
			typeof(DecimalAttributeType)
		};
		
		/// <summary>
		/// Returns the same six types whether or not the path has steps.
		/// </summary>
		public override IEnumerable<Type> GetAllowedTypes(bool hasSteps)
		{
			return allowedTypes;
		}

		public override void Check(IProblems problems)
		{
			base.Check(problems);

			// Without an attribute path nothing can be resolved, so only the base checks apply.
			if (AttributePath == null)
				return;

			var attr = AttributePath.Resolve(this);

			if (!(attr.Type is StringAttributeType))
			{
				if (Operator == SearchFieldOperator.Contains)
					problems.AddError(ProblemDescriptions.CE0451__OPERATOR_CONTAINS_ONLY_VALID_FOR_ATTRIBUTES_OF_TYPE_STRING).At(this);

				if (Operator == SearchFieldOperator.StartsWith)
					problems.AddError(ProblemDescriptions.CE0452__OPERATOR_STARTS_WITH_ONLY_VALID_FOR_ATTRIBUTES_OF_TYPE_STRING).At(this);
			}

			// A date attribute using Contains also fails the non-string check above, so it gets
			// two errors.
			if (attr.Type is DateTimeAttributeType && Operator == SearchFieldOperator.Contains)
				problems.AddError(ProblemDescriptions.CE0453__OPERATOR_CONTAINS_NOT_VALID_FOR_SEARCH_FIELDS_COMPARING_DATE).At(this);
		}

		private ComparisonSearchField(IControlBar container) : base(container)
		{
			UndoManager.JustDo(this, () => Operator = SearchFieldOperator.Contains);
		}

		public override string GetHelpPageName()
		{
			return "search-bar";
		}
	}
}
