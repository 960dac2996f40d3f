using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.WebUI.Forms.Actions
{
	/// <summary>
	/// Client actions that are to be merged into a microflow element propertiy editor and show up in sequence
	/// should implement this interface. Such actions are expected to be dissolvable; their actual value is
	/// part of a complex structure in one or more documents — such as a return value or an associated flow.
	/// </summary>
	public interface IClientActionFormPart
	{
		/// <summary>
		/// Collects the controls that should be displayed.
		/// </summary>
		void CollectControls(IGroup grp);
	}
}
