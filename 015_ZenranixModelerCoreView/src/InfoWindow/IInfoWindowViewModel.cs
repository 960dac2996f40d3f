using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Eto.Drawing;

namespace Zenranix.Modeler.Core.View.InfoWindow
{
	public interface IInfoWindowViewModel : INotifyPropertyChanged
	{
		bool AllowClose { get; }

		Bitmap BackgroundImage { get; }

		int CopyrightYearFrom { get; }

		int CopyrightYearTo { get; }

		bool ShowCenterScreen { get; }

		/// <summary>
		/// Each entry pairs a string key with the Action it runs.
		/// </summary>
		ObservableCollection<KeyValuePair<string, Action>> Links { get; }

		string Version { get; }
	}
}
