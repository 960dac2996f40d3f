/*
 * Chooses and wires the editor control for a property according to its Kind. Each branch casts the
 * view model to the type that kind expects, so a view model of another type throws an
 * InvalidCastException. The bindings go through BindDataContext, which means they read the view
 * model from the DataContext set by the surrounding row rather than from the argument. Most
 * controls are returned as items that expand to fill the row.
 */
using System;
using System.Runtime.InteropServices;
using Eto.Forms;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Buttons;
using Zenranix.Modeler.Controls.ToggleControl;
using Zenranix.Modeler.UIFramework.Properties;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	internal static class PropertiesPropertyViewFactory
	{
		internal static StackLayoutItem CreateView(PropertiesPropertyViewModel propertiesPropertyViewModel)
		{
			switch (propertiesPropertyViewModel.Kind)
			{
				case PropertyKind.Calculated:
				{
					var label = new Label();
					// A calculated value is shown read-only as a label, with the full text also
					// set as the tooltip, so this kind needs a view model typed on string.
					label.TextBinding.BindDataContext((PropertiesPropertyViewModel<string> vm) => vm.Value);
					label.BindDataContext(l => l.ToolTip, (PropertiesPropertyViewModel<string> vm) => vm.Value, mode: DualBindingMode.OneWay);

					return new StackLayoutItem(label, true);
				}
				case PropertyKind.PlainText:
				case PropertyKind.TranslatableText:
				{
					// Plain and translatable text share one text control, built from the text view
					// model.
					var item = PropertiesTextControlBuilder.CreateTextControl((PropertiesPropertyTextViewModel)propertiesPropertyViewModel);
					return new StackLayoutItem(item, true);
				}
				case PropertyKind.Boolean:
				{
					var unityToggle = new Toggle()
					{
						ID = propertiesPropertyViewModel.Name.OriginalValue
					};
					unityToggle.OnBinding.BindDataContext((PropertiesPropertyViewModel<bool> vm) => vm.Value);
					unityToggle.BindDataContext(t => t.Enabled, (PropertiesPropertyViewModel<bool> vm) => !vm.IsReadOnly, mode: DualBindingMode.OneWay);

					// The toggle and the numeric stepper are converted to items without the expand
					// flag, so unlike the other kinds they do not stretch across the row.
					return (StackLayoutItem)unityToggle;
				}
				case PropertyKind.NumericStepper:
				{
					var item = new PropertiesNumericStepper((PropertiesPropertyNumericStepperViewModel)propertiesPropertyViewModel);

					return (StackLayoutItem)item;
				}
				case PropertyKind.ActionButton:
				{
					var viewModel = (PropertiesPropertyActionViewModel)propertiesPropertyViewModel;
					// The button runs the view model's command, whose CanExecute also follows
					// IsReadOnly, and Enabled is bound to the same rule.
					var actionButton = new ActionButton(viewModel.Command)
					{
						ID = propertiesPropertyViewModel.Name.OriginalValue
					};
					actionButton.BindDataContext(b => b.Text, (PropertiesPropertyActionViewModel vm) => vm.Text, mode: DualBindingMode.OneWay);
					// IsDefaultValue is the inverse of HasChangedValue. For example, a value equal
					// to the default, or a property with no default, shows as the default.
					actionButton.BindDataContext(b => b.IsDefaultValue, (PropertiesPropertyActionViewModel vm) => !vm.HasChangedValue, mode: DualBindingMode.OneWay);
					actionButton.BindDataContext(b => b.Enabled, (PropertiesPropertyActionViewModel vm) => !vm.IsReadOnly, mode: DualBindingMode.OneWay);

					return new StackLayoutItem(actionButton, true);
				}
				case PropertyKind.ImageActionButton:
				{
					var viewModel = (PropertiesPropertyImageActionViewModel) propertiesPropertyViewModel;
					var imageActionButton = new ImageActionButton(viewModel.Command)
					{
						ID = propertiesPropertyViewModel.Name.OriginalValue
					};
					imageActionButton.BindDataContext(b => b.Text, (PropertiesPropertyImageActionViewModel vm) => vm.Text, mode: DualBindingMode.OneWay);
					imageActionButton.BindDataContext(b => b.IsDefaultValue,
						(PropertiesPropertyImageActionViewModel vm) => !vm.HasChangedValue, mode: DualBindingMode.OneWay);
					imageActionButton.BindDataContext(b => b.Enabled,
						(PropertiesPropertyImageActionViewModel vm) => !vm.IsReadOnly, mode: DualBindingMode.OneWay);
					// PreviewImage follows the view model's Image, which is announced again after
					// each change to Value.
					imageActionButton.BindDataContext(b => b.PreviewImage,
						(PropertiesPropertyImageActionViewModel vm) => vm.Image, mode: DualBindingMode.OneWay);

					return new StackLayoutItem(imageActionButton, true);
				}
				case PropertyKind.RadioButtonList:
				{
					Control listControl;
					// On macOS the radio list is wired here, including a two-way SelectedValue
					// binding that writes the chosen item back and commits it. On other systems
					// the list control receives the view model directly, and only Enabled is bound
					// here.
					if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
					{
						var radioButtonListEx = new RadioButtonListEx((PropertiesPropertyRadioButtonViewModel)propertiesPropertyViewModel);
						radioButtonListEx.BindDataContext(wp => wp.DataStore,
							(PropertiesPropertyRadioButtonViewModel vm) => vm.DataSource, mode: DualBindingMode.OneWay);
						radioButtonListEx.BindDataContext(wp => wp.SelectedValue,
							(PropertiesPropertyRadioButtonViewModel vm) => vm.SelectedValue, mode: DualBindingMode.TwoWay);
						radioButtonListEx.BindDataContext(wp => wp.Enabled,
							(PropertiesPropertyRadioButtonViewModel vm) => !vm.IsReadOnly, mode: DualBindingMode.OneWay);
						radioButtonListEx.BindDataContext(wp => wp.Orientation,
							(PropertiesPropertyRadioButtonViewModel vm) => vm.Orientation, mode: DualBindingMode.OneWay);

						listControl = radioButtonListEx;
					}
					else
					{
						var radioButtonList = new PropertiesRadioButtonList((PropertiesPropertyRadioButtonViewModel)propertiesPropertyViewModel);
						radioButtonList.BindDataContext(wp => wp.Enabled,
							(PropertiesPropertyRadioButtonViewModel vm) => !vm.IsReadOnly, mode: DualBindingMode.OneWay);
						listControl = radioButtonList;
					}

					return new StackLayoutItem(listControl, true);
				}
				case PropertyKind.Choice:
				{
					// The combo box takes the untyped view model. Its two-way SelectedValue
					// binding goes through the choice view model's setter, which writes and
					// commits Value.
					var comboBox = new PropertiesComboBox(propertiesPropertyViewModel);
					comboBox.BindDataContext(dd => dd.DataStore,
						(PropertiesPropertyChoiceViewModel vm) => vm.DataSource, mode: DualBindingMode.OneWay);
					comboBox.BindDataContext(dd => dd.SelectedValue,
						(PropertiesPropertyChoiceViewModel vm) => vm.SelectedValue, mode: DualBindingMode.TwoWay);
					comboBox.BindDataContext(dd => dd.Enabled,
						(PropertiesPropertyChoiceViewModel vm) => !vm.IsReadOnly, mode: DualBindingMode.OneWay);

					return new StackLayoutItem(comboBox, true);
				}
			}
			// A kind that no case handles ends here.
			throw new NotImplementedException();
		}
	}
}
