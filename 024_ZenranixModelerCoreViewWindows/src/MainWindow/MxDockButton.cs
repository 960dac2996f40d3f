/*
 * A Button that carries extra appearance values as dependency properties: background and border
 * brushes for the mouse-over and pressed states, plus a corner radius. The class never reads them
 * itself, so they take effect only through a style or template that binds to them. Because they
 * are dependency properties, they can be set from XAML, styles and triggers.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Zenranix.Modeler.Core.View.Windows.MainWindow
{
    public class MxDockButton : Button
    {
        /// <summary>
        /// Brush properties default to null, so a binding to one yields no brush until a style or
        /// setter assigns it; each registered name matches its CLR wrapper, which XAML and bindings
        /// rely on.
        /// </summary>
        public static readonly DependencyProperty MouseOverBackgroundProperty =
            DependencyProperty.Register("MouseOverBackground", typeof(Brush), typeof(MxDockButton),
                new UIPropertyMetadata(null));

        public static readonly DependencyProperty MouseOverBorderBrushProperty =
            DependencyProperty.Register("MouseOverBorderBrush", typeof(Brush), typeof(MxDockButton),
                new UIPropertyMetadata(null));

        public static readonly DependencyProperty MousePressedBackgroundProperty =
            DependencyProperty.Register("MousePressedBackground", typeof(Brush), typeof(MxDockButton),
                new UIPropertyMetadata(null));

        public static readonly DependencyProperty MousePressedBorderBrushProperty =
            DependencyProperty.Register("MousePressedBorderBrush", typeof(Brush), typeof(MxDockButton),
                new UIPropertyMetadata(null));

        /// <summary>
        /// CornerRadius is a value type, so its metadata default is a zero radius rather than null,
        /// which WPF would reject when the property is registered.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(MxDockButton),
                new UIPropertyMetadata(default(CornerRadius)));

        /// <summary>
        /// The wrappers only call GetValue and SetValue; WPF sets values from XAML and styles
        /// through the dependency property directly, so logic added to these accessors would not
        /// run in those cases.
        /// </summary>
        public Brush MouseOverBackground
        {
            get => (Brush) GetValue(MouseOverBackgroundProperty);
            set => SetValue(MouseOverBackgroundProperty, value);
        }

        public Brush MouseOverBorderBrush
        {
            get => (Brush) GetValue(MouseOverBorderBrushProperty);
            set => SetValue(MouseOverBorderBrushProperty, value);
        }

        public Brush MousePressedBackground
        {
            get => (Brush) GetValue(MousePressedBackgroundProperty);
            set => SetValue(MousePressedBackgroundProperty, value);
        }

        public Brush MousePressedBorderBrush
        {
            get => (Brush) GetValue(MousePressedBorderBrushProperty);
            set => SetValue(MousePressedBorderBrushProperty, value);
        }

        public CornerRadius CornerRadius
        {
            get => (CornerRadius) GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }
    }
}
