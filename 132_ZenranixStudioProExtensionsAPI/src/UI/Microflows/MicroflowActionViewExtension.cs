using Zenranix.StudioPro.ExtensionsAPI.Drawing;
using Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;
using Zenranix.StudioPro.ExtensionsAPI.UI.Dialogs;
using System;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.Microflows;

/// <summary>
/// Bridges the untyped host interface to a strongly typed action, so implementers only handle
/// TMicroflowAction.
/// </summary>
public abstract class MicroflowActionViewExtension<TMicroflowAction> : UIExtensionBase, IMicroflowActionViewExtension where TMicroflowAction : IMicroflowAction
{
    /// <summary>
    /// The caption of the action in the Toolbox and action selector.
    /// </summary>
    public abstract string Caption { get; }

    /// <summary>
    /// The weight is used to prioritize the order in which categories are displayed.
    /// A higher weight means the category is shown higher in the list of categories.
    /// Native Zenranix categories are located between 0 and 1, Marketplace has a weight of 2, Scripting 3, and TorreTix 4.
    /// </summary>
    public abstract MicroflowActionCategory Category { get; }

    /// <summary>
    /// The image of the action in the action selector, which is displayed when the user tries to add something to the microflow.
    /// </summary>
    public abstract StudioProImage ActionSelectorIcon { get; }

    /// <summary>
    /// The image of the action displayed in the Toolbox.
    /// </summary>
    public abstract StudioProImage ToolboxImage { get; }

    /// <summary>
    /// The host uses this type to decide which actions this extension is given.
    /// </summary>
    Type IMicroflowActionViewExtension.MicroflowActionType => typeof(TMicroflowAction);

    /// <summary>
    /// A hard cast: an action of another type throws InvalidCastException instead of returning
    /// null.
    /// </summary>
    ModalDialogViewModelBase? IMicroflowActionViewExtension.GetPropertiesViewModel(IMicroflowAction microflowAction) =>
        GetPropertiesViewModel((TMicroflowAction) microflowAction);

    /// <summary>
    /// The view model of the properties for an action within a microflow. This can be implemented in similar fashion as a second tab extension, or a completely different modal.
    /// The caller of this method will use <see cref="ModalDialogViewModelBase.ShowAsync()"/> to show the modal.
    /// </summary>
    /// <param name="microflowAction">The action to visualize.</param>
    public abstract ModalDialogViewModelBase? GetPropertiesViewModel(TMicroflowAction microflowAction);
}
