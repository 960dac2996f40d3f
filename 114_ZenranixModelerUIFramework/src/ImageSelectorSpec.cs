/*
 * Edits an image-valued property through a read-only text box paired with a button. Clicking the
 * button asks the selectImage callback for an image, keeps the result in a field and rebuilds the
 * properties control. GetControlValue returns that stored selection rather than reading the text
 * box, which only shows the image's description through SetControlValue. EditValue runs the same
 * callback inside an undo step named after the property, then returns the spec's current value.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Eto.Forms;
using Zenranix.Modeler.Controls.TextBoxes;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework.Properties;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.UIFramework
{
	public class ImageSelectorSpec : TextControlSpec<ImageInfo>, IPropertyEditor
	{
		private readonly LocalizableString selectImageButtonCaption;
		private readonly Func<ImageInfo> selectImage;
		private readonly bool isButtonEnabled;
        /// <summary>
        /// Holds the last image returned by the selection callback. It stays null until the button
        /// is first clicked, and GetControlValue hands it back as the control's value.
        /// </summary>
        private ImageInfo imageInfo;

        protected override PropertyKind Kind
		{
			get
			{
				return PropertyKind.Image;
			}
		}

        public ImageSelectorSpec(LocalizableString name, LocalizableString selectImageButtonCaption, Func<ImageInfo> selectImage, bool isButtonEnabled) : base(name, false)
        {
            this.selectImageButtonCaption = selectImageButtonCaption;
            this.selectImage = selectImage;
            this.isButtonEnabled = isButtonEnabled;
        }

        [SuppressMessage("ReSharper", "PossibleNullReferenceException")]
        protected override bool InnerEquals(PropertySpec<ImageInfo> other)
        {
            // Equality adds only a type check to the base comparison; the callback, the caption
            // and the button flag are not compared.
            return base.InnerEquals(other) && other is ImageSelectorSpec;
        }

        protected override TextControl CreateTextControl()
        {
            return new TextBox { ReadOnly = true };
        }

        protected override void SetEditability(TextControl textControl, bool isEditable)
        {
            var textBox = (TextBox)textControl;
            // The background styling changes together with ReadOnly, so an editable box does not
            // keep the read-only look.
            textBox.ReadOnly = !isEditable;
            TextBoxStyling.SetReadOnlyBackgroundColor(textBox, isEditable);
        }

		protected override bool ValueEquals(ImageInfo first, ImageInfo second)
		{
			return first.Equals(second);
		}

		protected override ImageInfo GetControlValue(TextControl textControl)
        {
            return imageInfo;
		}

        protected override void SetControlValue(TextControl textControl, ImageInfo value)
        {
            textControl.Text = value.Description;
        }

        internal override Control CreateInnerControl(IUIFrameworkControlInner propertiesControl)
        {
            // Kept so OnButtonClick can rebuild the whole properties control once a new image is
            // chosen.
            PropertiesControl = propertiesControl;
            var textBoxAndButton = new TextBoxAndButton()
            {
                TextBox = { ID = (string)Name }
            };
            textBoxAndButton.Button.Click += OnButtonClick;
            return textBoxAndButton;
        }

		public object EditValue(IPropertyContext propertyContext)
		{
            UndoManager.Do(
                ((PropertiesObjectFromFormSpec)propertyContext.PropertiesObject).UndoManagerProvider,
                Localizations.I18n("edit {0}", Name),
                () =>
                {
                    selectImage.Invoke();
                });
            return GetValue();
		}

		protected override IPropertyViewState GetPropertyViewState()
        {
            return new ImageActionButtonPropertyViewState(
                true,
                null);
		}

		protected override void DisposeInnerFormElement(Control innerControl)
		{
			var textBoxAndButton = (TextBoxAndButton)innerControl;
			var textBox = textBoxAndButton.TextBox;
			// The click handler is detached before base disposal, and the base receives the inner
			// text box rather than the composite control.
			textBoxAndButton.Button.Click -= OnButtonClick;
            base.DisposeInnerFormElement(textBox);
		}

		private void OnButtonClick(object sender, EventArgs e)
        {
            imageInfo = selectImage.Invoke();
            // The selection is stored first, so the rebuilt contents can pick up imageInfo.
            PropertiesControl.RebuildContents();
		}
	}
}
