/*
 * Adds a button beside the text box of a TextBoxSpec. TextBoxAndButton puts the text box in a
 * styled, expanding panel and the button after it. The spec stores its action in the button's Tag
 * and subscribes one click handler, which runs the action found in Tag and then rebuilds the
 * properties control. Text handling is delegated to the base with only the inner text box. As a
 * property editor, EditValue runs the action inside an undo transaction when an undo manager
 * exists, then returns the current value.
 */
using System;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework.Properties;

namespace Zenranix.Modeler.UIFramework
{
	internal class TextBoxAndButton : StackLayout
	{
		public TextBoxAndButton()
		{
			Button = new Button();
			TextBox = new TextBox();
			Style = "TextBoxAndButtonStyle";

			// Expand gives the text-box panel the spare space along the stack, while the button
			// keeps its own size.
			Items.Add(new StackLayoutItem
			{
				Control = new Panel
				{
					Style = "TextBoxAndButtonTextBoxStyle",
					Content = TextBox
				},
				Expand = true
			});
			Items.Add(Button);
		}

		public Button Button { get; }
		public TextBox TextBox { get; }
	}

	public sealed class TextBoxAndButtonSpec : TextBoxSpec, IPropertyEditor
	{
		private readonly LocalizableString buttonCaption;
		private readonly bool isButtonEnabled;
		private readonly bool readOnly;

		public TextBoxAndButtonSpec(LocalizableString name, LocalizableString buttonCaption, [NotNull] Action buttonAction, bool isButtonEnabled, bool rebuildContentsOnTextChange, bool readOnly = false) : base(name,
			rebuildContentsOnTextChange)
		{
			this.buttonCaption = buttonCaption;
			this.isButtonEnabled = isButtonEnabled;
			this.readOnly = readOnly;
			ButtonAction = buttonAction;
		}

		public Action ButtonAction { get; }

		protected override PropertyKind Kind => PropertyKind.Text;

		internal override Control CreateInnerControl(IUIFrameworkControlInner propertiesControl)
		{
			// Stored because OnButtonClick uses PropertiesControl to rebuild after the action
			// runs.
			PropertiesControl = propertiesControl;
			var button = new TextBoxAndButton();
			// The base initialises only the inner text box, not the whole layout.
			InitTextControl(button.TextBox);
			return button;
		}

		/// <summary>
		/// The button gets this spec's caption, state, action and click handler on every update,
		/// because a reused control loses the old spec's handler when that spec is disposed; the
		/// base gets the inner text box.
		/// </summary>
		internal override void UpdateInnerControl(IUIFrameworkControlInner propertiesControl, Control innerControl, FormElement oldElement)
		{
			var control = (TextBoxAndButton)innerControl;
			if (oldElement is TextBoxAndButtonSpec oldSpec)
			{
				control.Button.Click -= oldSpec.OnButtonClick;
			}
			control.Button.Text = buttonCaption;
			control.Button.Enabled = isButtonEnabled;
			// The action travels in Tag, so the shared click handler runs the action of whichever
			// spec last updated this control.
			control.Button.Tag = ButtonAction;
			control.Button.Click += OnButtonClick;
			// The base receives the inner TextBox rather than the composite control it cannot
			// cast.
			base.UpdateInnerControl(propertiesControl, control.TextBox, oldElement);
		}

		protected override void SetEditability(TextControl textControl, bool isEditable)
		{
			// readOnly forces the text box read-only even for an editable property; the button
			// instead follows isButtonEnabled.
			base.SetEditability(textControl, isEditable && !readOnly);
		}

		[CanBeNull]
		public object EditValue(IPropertyContext propertyContext)
		{
			// The properties object must be a PropertiesObjectFromFormSpec; without an undo
			// manager the transaction is null and the action runs unwrapped.
			var transaction = ((PropertiesObjectFromFormSpec)propertyContext.PropertiesObject).UndoManagerProvider.GetUndoManager()?.BeginTransaction(Localizations.I18n("edit {0}", Name));
			try
			{
				ButtonAction();
				transaction?.Commit();
			}
			catch
			{
				// On any exception the transaction is rolled back and the exception rethrown, so a
				// failed action leaves no partial undo step.
				transaction?.Rollback();
				throw;
			}

			// The value is read after the action, so whatever the action stored through the
			// property is returned.
			return GetValue();
		}
		
		protected override IPropertyViewState GetPropertyViewState()
		{
			return new ActionButtonPropertyViewState(true);
		}

		protected override void DisposeInnerFormElement(Control innerControl)
		{
			var control = (TextBoxAndButton)innerControl;
			var textBox = control.TextBox;
			control.Button.Click -= OnButtonClick;
			// The base gets the text box, matching the control it was given in create and update.
			base.DisposeInnerFormElement(textBox);
		}

		private void OnButtonClick(object sender, EventArgs e)
		{
			(((Button)sender).Tag as Action)?.Invoke();
			PropertiesControl.RebuildContents();
		}
	}
}
