/*
 * A document object that reports whether it holds a page variable and whether a given non-null
 * variable can be used.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Pages
{
	using Zenranix.Modeler.Undo;

	public interface IPageVariableContainer : IDocumentObject
	{
		bool ContainsPageVariable { get; }

		bool CanUseVariable([NotNull] PageVariable variable);
	}
}
