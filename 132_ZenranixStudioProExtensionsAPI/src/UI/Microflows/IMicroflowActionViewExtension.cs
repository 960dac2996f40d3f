using System;
using Zenranix.StudioPro.ExtensionsAPI.Drawing;
using Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;
using Zenranix.StudioPro.ExtensionsAPI.UI.Dialogs;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.Microflows
{
	/// <summary>
	/// <para>Mechanism that allows Studio Pro extensions to add View-specific implementations for a specific type of microflow action.</para>
	/// </summary>
	internal interface IMicroflowActionViewExtension
	{
		/// <summary>
		/// Caption of the microflow activity.
		/// </summary>
		string Caption { get; }
		/// <summary>
		/// The category where the microflow action is going to show in the Action Selector.
		/// </summary>
		MicroflowActionCategory Category { get; }
		/// <summary>
		/// The image that is going to be shown in the Action Selector.
		/// </summary>
		StudioProImage ActionSelectorIcon { get; }
		/// <summary>
		/// The image that is going to be shown in the toolbox.
		/// (Optional. If not provided, icon is taken from <see cref="StudioProImage"><c>paletteImage</c></see>.)
		/// </summary>
		StudioProImage ToolboxImage { get; }
		/// <summary>
		/// Gets the type of the microflow action.
		/// </summary>
		/// <value>
		/// The type of the microflow action.
		/// </value>
		Type MicroflowActionType { get; }

		/// <summary>
		/// Called by Studio Pro when showing the Properties dialog for the given microflow action of the microflow activity.
		/// </summary>
		/// <param name="microflowAction">The microflow action.</param>
		/// <returns>The <see cref="ModalDialogViewModelBase"/> that represents a view model for the microflow action properties dialog.</returns>
		ModalDialogViewModelBase GetPropertiesViewModel(IMicroflowAction microflowAction);
	}
}
