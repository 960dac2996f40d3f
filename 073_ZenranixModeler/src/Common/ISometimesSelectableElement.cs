#nullable enable

namespace Zenranix.Modeler.Common
{
	/// <summary>
	/// Canvas elements that might be selectable based on some conditions (f.ex. when they're actually visible).
	/// </summary>
	public interface ISometimesSelectableElement
	{
		/// <summary>
		/// Read each time it is needed, because selectability can change, e.g. with visibility.
		/// </summary>
		bool IsSelectable { get; }
	}
}
