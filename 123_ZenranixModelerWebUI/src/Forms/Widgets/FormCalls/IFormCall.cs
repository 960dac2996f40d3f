using System.Collections.Generic;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.FormCalls
{
	using Zenranix.Modeler.Undo;

	/// <summary>
	/// A widget that opens another form. FindRecursionPath returns the first chain of forms found
	/// that leads back to this one. Form may be null, for example when FormId no longer resolves.
	/// </summary>
	public interface IFormCall : IFormsElementContainer
	{
		/// <summary>
		/// Finds the recursion path (the first found chain of forms that ends at this one).
		/// </summary>
		IList<IFormBase> FindRecursionPath();

		/// <summary>
		/// Gets the form.
		/// </summary>
		[CanBeNull]
		IFormBase Form { get; }

		/// <summary>
		/// Gets the form id.
		/// </summary>
		Identifier FormId { get; }

		/// <summary>
		/// The widgets given for the called form's placeholders, one per placeholder name.
		/// </summary>
		IEnumerable<FormCallArgument> Arguments { get; }

		void RemoveArgument(FormCallArgument argument);
	}
}
