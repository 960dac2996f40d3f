/*
 * Builds the session-start analytics event from a string dictionary of host facts and a lazily
 * produced sequence of screen sizes. The body of GetScreenData, an iterator, runs only when that
 * sequence is enumerated.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Security;
using Microsoft.VisualBasic.Devices;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Analytics.ApplicationEvents.Creators;
using Zenranix.Modeler.Analytics.ApplicationEvents;
using Zenranix.Modeler.Theming;
using System.Windows.Forms;

namespace Zenranix.Modeler.Analytics
{
	[Service]
	public class SessionStartEventCreator : ISessionStartEventCreator
	{
		public IApplicationEvent GetApplicationEvent()
		{
			return new SessionStartApplicationEvent(GetSystemData(), GetScreenData());
		}

		#region privates

		/// <summary>
		/// Only the first three entries go through RetrieveValue, so a failure while reading any of
		/// the other three propagates to the caller.
		/// </summary>
		private static IReadOnlyDictionary<string, string> GetSystemData()
		{
			var computerInfo = new Computer().Info;
			return new Dictionary<string, string>
			{
				{"os_name", RetrieveValue(() => computerInfo.OSFullName)},
				{"os_version", RetrieveValue(() => Environment.OSVersion.VersionString)},
				{"ram_size_mb", RetrieveValue(() => ToMegabytes(computerInfo.TotalPhysicalMemory))},
				{"ui_culture", System.Globalization.CultureInfo.InstalledUICulture.Name},
				{"number_of_screens", Screen.AllScreens.Length.ToString()},
				{"processor_count", Environment.ProcessorCount.ToString()}
			};
		}

		/// <summary>
		/// Maps a SecurityException, InvalidOperationException or Win32Exception to a placeholder
		/// so one unreadable value does not abort the event; other exceptions propagate.
		/// </summary>
		private static string RetrieveValue(Func<string> valueFunc)
		{
			try
			{
				return valueFunc();
			}
			catch (Exception e) when (e is SecurityException || e is InvalidOperationException || e is Win32Exception)
			{
				return "<not available>";
			}
		}

		private static IEnumerable<KeyValuePair<string, object>> GetScreenData()
		{
			var primaryScreenFactor = DpiUtil.DpiAware(1);
			var primaryScreen = Screen.PrimaryScreen;
			// The primary entry is emitted only when a primary screen exists, as raw bounds with
			// the factor alongside.
			if (!(primaryScreen is null))
			{
				yield return
					new KeyValuePair<string, object>("primary_screen",
					                                 new
					                                 {
						                                 width = primaryScreen.Bounds.Width,
						                                 height = primaryScreen.Bounds.Height,
						                                 dpi_factor = primaryScreenFactor
					                                 });
			}

			var allAuxiliaryScreens = Screen.AllScreens.Where(x => x.Primary == false).ToArray();

			// Always yields three auxiliary keys: missing screens get an empty object, and screens
			// past the third are dropped.
			for (var i = 0; i < 3; i++)
			{
				object screenData = i < allAuxiliaryScreens.Length ? AddScreenData(primaryScreenFactor, allAuxiliaryScreens[i]) : new { };
				var key = $"auxiliary_screen_{i}";
				yield return new KeyValuePair<string, object>(key, screenData);
			}
		}

		/// <summary>
		/// Divides each bound by the primary factor and truncates, e.g. width 3840 at factor 1.5
		/// gives 2560.
		/// </summary>
		private static object AddScreenData(float primaryScreenFactor, Screen currentScreen)
		{
			return new
			{
				width = (int)(currentScreen.Bounds.Width / primaryScreenFactor),
				height = (int)(currentScreen.Bounds.Height / primaryScreenFactor)
			};
		}

		/// <summary>
		/// Integer division truncates, so 17179869184 bytes gives 16384.
		/// </summary>
		private static string ToMegabytes(ulong valueInBytes)
		{
			return $"{(valueInBytes / 1024 / 1024)}";
		}
		#endregion
	}
}
