/*
 * Edits the summary and description of any object with public documentation, binding both text
 * boxes directly to that object. OdataResourceForm opens it inside a transaction for each member.
 */
namespace Zenranix.Modeler.Integration.View
{
	using Zenranix.Modeler.UIFramework;
	using Zenranix.Modeler.Utility;
	using Zenranix.Modeler.Common;



	public class PublicDocumentationEditor : DefaultFormSpec
	{
		private readonly IHasPublicDocumentation publicDocumentation;

		public PublicDocumentationEditor(IHasPublicDocumentation publicDocumentation)
		{
			this.publicDocumentation = publicDocumentation;
		}

		public override string Title
		{
			get
			{ return "Public documentation"; }
		}

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			grp.AddTextBox("&Summary", 120, true).
				Get(() => this.publicDocumentation.Summary).
				Set(v => this.publicDocumentation.Summary = v)
				.Validate(ValidateSummary);

			grp.AddMultilineTextBox("&Description", 5).
				Get(() => this.publicDocumentation.Description).
				Set(v => this.publicDocumentation.Description = v)
				.Resizable(true);
		}

		/// <summary>
		/// A null summary passes, as do summaries of up to 120 characters. A 121-character summary
		/// returns a blocking error, and the limit is written into the message. Returning null
		/// means valid.
		/// </summary>
		public Validation ValidateSummary()
		{
			if (publicDocumentation.Summary != null && publicDocumentation.Summary.Length > 120)
			{
				return Validation.BlockingError(ProblemDescriptions.CE6525__FOR_MAXIMUM_READABILITY_SUMMARY_SHOULD_NOT_BE_LONGER_THAN(120.ToString()).Message);
			}

			return null;
		}
	}
}
