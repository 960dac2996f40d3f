/*
 * Registers the main window's appearance: Init merges the XAML resource dictionary into the
 * application resources and adds an Eto style named MainWindowStyle that gives the native WPF
 * window the style resource of the same key.
 */
using System;
using System.Windows;
using Eto.Wpf;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Core.View.Windows.MainWindow
{
    [StylesInitializer]
    public static class MainWindowStyling
    {
        public static void Init()
        {
            InitResourceDictionaries();
            InitStyles();
        }

        private static void InitResourceDictionaries()
        {
            Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary
            {
                Source = new Uri("/Zenranix.Modeler.Core.View.Windows;component/MainWindow/Resources/MainWindowStyle.xaml",
                    UriKind.RelativeOrAbsolute)
            });
        }

        private static void InitStyles()
        {
            Eto.Style.Add<Eto.Forms.Form>("MainWindowStyle", etoForm =>
            {
                var nativeForm = Eto.Forms.WpfHelpers.ToNative(etoForm);
                // A resource reference is resolved dynamically, so it finds the style in the
                // merged dictionary and follows later replacements of that resource.
                nativeForm.SetResourceReference(FrameworkElement.StyleProperty, "MainWindowStyle");
            });
        }
    }
}
