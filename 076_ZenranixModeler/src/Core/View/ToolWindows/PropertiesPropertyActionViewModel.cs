/*
 * Backs a property whose value is edited through a separate editor that a button opens. The
 * constructor picks the editor and builds a command that runs it, with the command enabled only
 * while the property is not read-only. Running the command stores the editor's result in Value,
 * which commits at once, and then announces Text and HasChangedValue.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using Eto.Forms;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Properties;


namespace Zenranix.Modeler.Core.View.ToolWindows
{
	internal class PropertiesPropertyActionViewModel : PropertiesPropertyViewModel<object>
	{
		private readonly RelayCommand command;
		private readonly bool supportsReadOnlyMode;
		private readonly PropertyChangeMonitor propertyChangeMonitor = new PropertyChangeMonitor();

		private IPropertyEditor Editor { get; }

		public ICommand Command => this.command;

		public virtual string Text => Value?.ToString() ?? string.Empty;

		/// <summary>
		/// This ignores the setter check the base uses: the property counts as read-only only when
		/// it is not editable and its view state does not support read-only mode.
		/// </summary>
		public override bool IsReadOnly => !PropertyInfo.IsEditable && !supportsReadOnlyMode;

		public PropertiesPropertyActionViewModel(IPropertyContext propertyContext, IPropertyEditorFactory propertyEditorFactory) :
			base(propertyContext, commitOnValueChanged: true)
		{

			// Base construction has already run, so the property must carry an action-button view
			// state or construction fails here.
			if (!(propertyContext.PropertyInfo.ViewState is ActionButtonPropertyViewState viewState))
			{
				throw new InvalidOperationException();
			}
			supportsReadOnlyMode = viewState.SupportsReadOnlyMode;
			Type propertyEditorType = PropertyInfo.PropertyEditorType;
			// A non-null editor type with a public parameterless constructor is created through
			// the factory. Otherwise the editor object on the property is used, and having neither
			// throws.
			Editor = propertyEditorType?.GetConstructor(Type.EmptyTypes) != null ?
				(IPropertyEditor)propertyEditorFactory.CreateInstance(propertyEditorType) :
				PropertyInfo.PropertyEditor ??
					throw new InvalidOperationException($"Property {PropertyInfo.PropertyName} is required to provide an editor.");

			this.command = new RelayCommand(Execute, () => !IsReadOnly);
			// Makes the command re-check CanExecute each time IsReadOnly is reported as changed.
			this.propertyChangeMonitor.AddPropertyEvent(this, nameof(PropertiesPropertyViewModel.IsReadOnly),
				this.command.UpdateCanExecute);


		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.propertyChangeMonitor.ClearPropertyEvents();
			}
			base.Dispose(disposing);
		}

		private void Execute()
		{
			// The base was built with commitOnValueChanged true, so this assignment commits when
			// the edited value differs.
			Value = Editor.EditValue(new PropertyContext(PropertyInfo, PropertiesObject));
			OnPropertyChanged(nameof(Text));
			OnPropertyChanged(nameof(HasChangedValue));
		}
	}
}
