/*
 * Adds six styleable dependency properties to the Eto WPF expander: five brushes for header and
 * content colouring and one header border thickness. Each CLR property only wraps GetValue and
 * SetValue. Values set from code, styles, bindings or templates therefore all go through the WPF
 * property system, and FlatExpanderHandler writes them through these same wrappers.
 */
using System.Windows;
using System.Windows.Media;
using Eto.Wpf.Forms.Controls;
using Zenranix.Modeler.Utility.Gui;

namespace Zenranix.Modeler.Controls.Windows.Containers
{
    /// <summary>
    /// Derives from EtoExpander so that FlatExpanderHandler can assign an instance as the base
    /// handler's Control.
    /// </summary>
    public class FlatExpander : EtoExpander
    {
        /// <summary>
        /// Brush properties default to null and are AffectsRender with
        /// SubPropertiesDoNotAffectRender. Assigning a new brush repaints the control, but changing
        /// a property inside the brush already assigned, such as its colour, does not request a
        /// repaint by itself.
        /// </summary>
        public static readonly DependencyProperty HeaderBackgroundColorProperty = DependencyProperty.Register(
            nameof(HeaderBackgroundColor), typeof(Brush), typeof(FlatExpander),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender |
                                                FrameworkPropertyMetadataOptions
                                                    .SubPropertiesDoNotAffectRender));

        public static readonly DependencyProperty ContentBackgroundColorProperty = DependencyProperty.Register(
            nameof(ContentBackgroundColor), typeof(Brush), typeof(FlatExpander),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender |
                                                FrameworkPropertyMetadataOptions
                                                    .SubPropertiesDoNotAffectRender));

        public static readonly DependencyProperty HeaderBorderColorProperty = DependencyProperty.Register(
            nameof(HeaderBorderColor), typeof(Brush), typeof(FlatExpander),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender |
                                                FrameworkPropertyMetadataOptions
                                                    .SubPropertiesDoNotAffectRender));

        public static readonly DependencyProperty HeaderHoverBorderColorProperty = DependencyProperty.Register(
            nameof(HeaderHoverBorderColor), typeof(Brush), typeof(FlatExpander),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender |
                                                FrameworkPropertyMetadataOptions
                                                    .SubPropertiesDoNotAffectRender));

        public static readonly DependencyProperty HeaderActiveBorderColorProperty = DependencyProperty.Register(
            nameof(HeaderActiveBorderColor), typeof(Brush), typeof(FlatExpander),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender |
                                                FrameworkPropertyMetadataOptions
                                                    .SubPropertiesDoNotAffectRender));

        /// <summary>
        /// Thickness changes the header's size and not only its look, so it is AffectsMeasure
        /// rather than AffectsRender. The default Thickness(0) gives no header border until one is
        /// set.
        /// </summary>
        public static readonly DependencyProperty HeaderBorderThicknessProperty = DependencyProperty.Register(
            nameof(HeaderBorderThickness), typeof(Thickness), typeof(FlatExpander),
            new FrameworkPropertyMetadata(new Thickness(0), FrameworkPropertyMetadataOptions.AffectsMeasure));

        /// <summary>
        /// Getters cast the stored object, so reading a brush that was never set and has no style
        /// value returns the null default.
        /// </summary>
        public Brush HeaderBackgroundColor
        {
            get => (Brush)GetValue(HeaderBackgroundColorProperty);
            set => SetValue(HeaderBackgroundColorProperty, value);
        }

        public Brush ContentBackgroundColor
        {
            get => (Brush)GetValue(ContentBackgroundColorProperty);
            set => SetValue(ContentBackgroundColorProperty, value);
        }

        public Brush HeaderBorderColor
        {
            get => (Brush)GetValue(HeaderBorderColorProperty);
            set => SetValue(HeaderBorderColorProperty, value);
        }

        public Brush HeaderHoverBorderColor
        {
            get => (Brush)GetValue(HeaderHoverBorderColorProperty);
            set => SetValue(HeaderHoverBorderColorProperty, value);
        }

        public Brush HeaderActiveBorderColor
        {
            get => (Brush)GetValue(HeaderActiveBorderColorProperty);
            set => SetValue(HeaderActiveBorderColorProperty, value);
        }

        public Thickness HeaderBorderThickness
        {
            get => (Thickness)GetValue(HeaderBorderThicknessProperty);
            set => SetValue(HeaderBorderThicknessProperty, value);
        }
    }
}
