using Zenranix.Common;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.WebUI.Pages;
using PageVariable = Zenranix.Modeler.WebUI.Pages.PageVariable;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.Variables
{
	/// <summary>
	/// A path resolved from a page variable. Source may be null, while Path is never null.
	/// </summary>
	public interface IPathOfVariable<out T> where T : IPath
	{
		/// <summary>
		/// Gets the source.
		/// </summary>
		[CanBeNull]
		PageVariable? Source { get; }

		/// <summary>
		/// Gets the path.
		/// </summary>
		[NotNull]
		T Path { get; }
	}
}
