/*
 * A small WPF user control that exposes an icon, a service name and a secondary text line as
 * dependency properties. XAML templates can bind to these, and a change to any of them triggers a
 * re-render. Each CLR property only wraps GetValue and SetValue. WPF bindings and styles use the
 * registered properties directly, so logic added to the wrappers would not run for them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Zenranix.Modeler.Integration.View.Windows.WpfStyles
{
	public partial class DataHubServiceContentControl : UserControl
	{
		/// <summary>
		/// Icon defaults to null, so nothing is drawn until a source is set; changes inside the
		/// image itself do not force a re-render.
		/// </summary>
		public static readonly DependencyProperty IconProperty =
			DependencyProperty.Register("Icon", typeof(ImageSource), typeof(DataHubServiceContentControl), new FrameworkPropertyMetadata(null,
				FrameworkPropertyMetadataOptions.AffectsRender |
				FrameworkPropertyMetadataOptions.SubPropertiesDoNotAffectRender));

		/// <summary>
		/// The text properties default to an empty string rather than null.
		/// </summary>
		public static readonly DependencyProperty ServiceNameProperty = DependencyProperty.Register(
			"ServiceName",   // Property name
			typeof(string),  // Property type
			typeof(DataHubServiceContentControl),  // Owner type
			new FrameworkPropertyMetadata(
				"",  // Default value
				FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.SubPropertiesDoNotAffectRender
			)
		);

		public static readonly DependencyProperty SecondaryInfoProperty = DependencyProperty.Register(
			"SecondaryInfo",   // Property name
			typeof(string),  // Property type
			typeof(DataHubServiceContentControl),  // Owner type
			new FrameworkPropertyMetadata(
				"",  // Default value
				FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.SubPropertiesDoNotAffectRender
			)
	   );

		public DataHubServiceContentControl()
		{
			this.InitializeComponent();           
		}

		public ImageSource Icon 
		{
			get { return (ImageSource)this.GetValue(IconProperty); }
			set { this.SetValue(IconProperty, value); }
		}

		public string ServiceName 
		{
			get { return (string)GetValue(ServiceNameProperty); }
			set { SetValue(ServiceNameProperty, value); }
		}

		public string SecondaryInfo 
		{
			get { return (string)GetValue(SecondaryInfoProperty); }
			set { SetValue(SecondaryInfoProperty, value); }
		}
	}
}
