/*
 * Holds the look of one named button state, namely its colours, border thickness and image layout,
 * as bindable properties, plus a string-keyed bag of extra values. The typed setters go through
 * SetField from the ViewModel base, and SetValue raises a change notification under its key.
 * IsActive combines a stored flag with IsExcluded.
 */
using System;
using System.Collections.Generic;
using Eto.Drawing;
using Zenranix.Modeler.Controls.ViewModels;
using Eto.Forms;
using Zenranix.Common;

namespace Zenranix.Modeler.Controls.Buttons
{
    public class CustomButtonStateViewModel : ViewModel, ICustomButtonStateViewModel
    {
        /// <summary>
        /// Backing store for GetValue and SetValue, with every value kept as object.
        /// </summary>
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        private Color backgroundColor;

        private Color borderColor;

        private Color textColor;

        private float borderThickness;

        private Image image;

        private Size imageSize;

        private ButtonImagePosition imagePosition;

        private int imageOffset;
        private bool isActive;

        public CustomButtonStateViewModel([NotNull]string id)
        {
            // Id is required: null or empty throws ArgumentException before any state is set.
            if (string.IsNullOrEmpty(id))
                throw new ArgumentException("Value cannot be null or empty.", nameof(id));
            Id = id;
        }

        public string Id { get; }
        public bool IsExcluded { get; set; }

        public Color BackgroundColor
        {
            get => backgroundColor;
            set => this.SetField(ref backgroundColor, value, nameof(BackgroundColor));
        }

        public Color BorderColor
        {
            get => borderColor;
            set => this.SetField(ref borderColor, value, nameof(BorderColor));
        }

        public Color TextColor
        {
            get => textColor;
            set => this.SetField(ref textColor, value, nameof(TextColor));
        }

        public float BorderThickness
        {
            get => borderThickness;
            // Negative thickness is stored as 0, for example -2 becomes 0.
            set => this.SetField(ref borderThickness, value < 0 ? 0 : value, nameof(BorderThickness));
        }

        public Size ImageSize
        {
            get => imageSize;
            set => this.SetField(ref imageSize, value, nameof(ImageSize));
        }

        public Image Image
        {
            get => image;
            set => this.SetField(ref image, value, nameof(Image));
        }

        public int ImageOffset
        {
            get => imageOffset;
            set => this.SetField(ref imageOffset, value, nameof(ImageOffset));
        }

        public ButtonImagePosition ImagePosition
        {
            get => imagePosition;
            set => this.SetField(ref imagePosition, value, nameof(ImagePosition));
        }

        public bool IsActive
        {
            // An excluded state never reports active, whatever was last set, and the setter stores
            // the flag without raising a change notification.
            get => !IsExcluded && isActive;
            set => isActive = value;
        }

        public T GetValue<T>(string key)
        {
            // A missing key gives default(T), while a stored value of another type makes the cast
            // throw, for example an int read back as long throws InvalidCastException.
            return properties.TryGetValue(key, out var result) ? (T)result : default(T);
        }

        public void SetValue<T>(string key, T value)
        {
            // Overwrites any earlier value for the key and notifies with the key as the property
            // name, even when the value is unchanged.
            properties[key] = value;
            OnPropertyChanged(key);
        }
    }
}
