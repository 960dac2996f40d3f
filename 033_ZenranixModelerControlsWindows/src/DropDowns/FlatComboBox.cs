/*
 * WPF combo box subclass that adds four styleable dependency properties: backgrounds for
 * mouse-over and mouse-down, and two boolean flags named ArrowUp and RoundedCorners. The wrappers
 * only store values through GetValue and SetValue. FlatDropDownHandler sets these values from the
 * Eto side, and styles or templates can bind to them.
 */
using System.Windows;
using System.Windows.Media;
using Eto.Wpf.Forms.Controls;
using Zenranix.Modeler.Utility.Gui;

namespace Zenranix.Modeler.Controls.Windows.DropDowns
{
    public class FlatComboBox : EtoComboBox
    {
        /// <summary>
        /// Brush properties default to null. Replacing a brush repaints the control, while
        /// SubPropertiesDoNotAffectRender keeps changes inside the assigned brush from requesting a
        /// repaint on their own.
        /// </summary>
        public static readonly DependencyProperty MouseOverBackgroundProperty = DependencyProperty.Register(
            nameof(MouseOverBackground), typeof(Brush), typeof(FlatComboBox),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender |
                                                FrameworkPropertyMetadataOptions
                                                    .SubPropertiesDoNotAffectRender));

        public static readonly DependencyProperty MouseDownBackgroundProperty = DependencyProperty.Register(
            nameof(MouseDownBackground), typeof(Brush), typeof(FlatComboBox),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender |
                                                FrameworkPropertyMetadataOptions
                                                    .SubPropertiesDoNotAffectRender));

        /// <summary>
        /// Both flags default to false and request a repaint only when their value changes.
        /// </summary>
        public static readonly DependencyProperty ArrowUpProperty = DependencyProperty.Register(nameof(ArrowUp),
            typeof(bool), typeof(FlatComboBox),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender |
                                                 FrameworkPropertyMetadataOptions.SubPropertiesDoNotAffectRender));

        public static readonly DependencyProperty RoundedCornersProperty = DependencyProperty.Register(nameof(RoundedCorners),
            typeof(bool), typeof(FlatComboBox),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender |
                                                 FrameworkPropertyMetadataOptions.SubPropertiesDoNotAffectRender));
        /// <summary>
        /// A brush getter returns null until a brush is set in code or supplied by a style.
        /// </summary>
        public Brush MouseOverBackground
        {
            get => (Brush)GetValue(MouseOverBackgroundProperty);
            set => SetValue(MouseOverBackgroundProperty, value);
        }

        public Brush MouseDownBackground
        {
            get => (Brush)GetValue(MouseDownBackgroundProperty);
            set => SetValue(MouseDownBackgroundProperty, value);
        }

        public bool ArrowUp
        {
            get => (bool)GetValue(ArrowUpProperty);
            set => SetValue(ArrowUpProperty, value);
        }

        public bool RoundedCorners
        {
            get => (bool)GetValue(RoundedCornersProperty);
            set => SetValue(RoundedCornersProperty, value);
        }
    }
}
