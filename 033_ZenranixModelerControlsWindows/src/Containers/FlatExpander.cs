using System.Windows;
using System.Windows.Media;
using Eto.Wpf.Forms.Controls;
using Zenranix.Modeler.Utility.Gui;

namespace Zenranix.Modeler.Controls.Windows.Containers
{
    /// <summary>
    /// Expander with separate header and content brushes for the flat template to bind to.
    /// </summary>
    public class FlatExpander : EtoExpander
    {
        /// <summary>
        /// Null by default, so the template's own background applies until a colour is set.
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
    }
}
