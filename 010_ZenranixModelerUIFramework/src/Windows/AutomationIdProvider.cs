using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Automation;
using Eto.Forms;

namespace Zenranix.Modeler.UIFramework.Windows
{
	/// <summary>
	/// A provider which uses the ID of Eto forms/controls and sets the AutomationIdProperty of the associated WpfNativeObject.
	/// </summary>
	public static class AutomationIdProvider
	{
		/// <summary>
		/// Regex used in SetAutomationId to filter out not allowed characters. Only letters and digits are kept.
		/// </summary>
		private static readonly Regex nonAlphaNumericCharacters = new Regex("[^a-zA-Z0-9]+");

		/// <summary>
		/// Guards against adding the default style twice, which would attach every handler twice to
		/// each control.
		/// </summary>
		private static bool initialized;

		/// <summary>
		/// Function to initialize the provider. When called the style of the Eto control will be changed to a default handler.
		/// </summary>
		/// <remarks>
		/// Currently only Button, StackLayout and the entire Eto.Widget.Control are supported.
		/// </remarks>
		public static void Init()
		{
			if (initialized)
			{
				return;
			}
			//Add a default style to all Eto Controls
			Eto.Style.Add<Eto.Forms.Control>(null, etoControl =>
			{
				//for buttons we register an on load function that uses the button text or tooltip
				if (etoControl is Eto.Forms.Button etoButton)
				{
					etoButton.LoadComplete += (sender, args) =>
					{
						var btnSender = (Eto.Forms.Button) sender;
						var buttonText = !string.IsNullOrEmpty(btnSender.Text) ? btnSender.Text : btnSender.ToolTip ?? "";
						// Leading digits are removed, so "2Save" gives "Save"; text made only of
						// digits, such as "12", is kept whole.
						var automationIdProvider = Regex.Replace(buttonText, @"^\d+", string.Empty);
						// If the button text is empty after filtering the only numbers (indicating the key strokes in a button)
						// we simply jump back to the result of the inputed button text.
						SetAutomationId(btnSender, string.IsNullOrEmpty(automationIdProvider) ? buttonText : automationIdProvider);
					};
					return;
				}
				//for StackLayouts we register to the loaded event of the wpfNativeObject to get the id of the loaded control
				if (etoControl is Eto.Forms.StackLayout etoStackLayout)
				{
					// StackLayouts take their ID from the native WPF element's Loaded event; when
					// there is no native FrameworkElement they fall through to the default
					// LoadComplete handling.
					var wpfStackLayout = etoStackLayout.ControlObject as FrameworkElement;
					if (wpfStackLayout != null)
					{
						wpfStackLayout.Loaded += (sender, args) =>
						{
							SetAutomationId(wpfStackLayout, etoStackLayout.ID);
						};
						return;
					}
				}

				// The basic case is to writeup the AutomationID in the load event.
				etoControl.LoadComplete += (sender, args) =>
				{
					SetAutomationId(etoControl);
				};
			});
			initialized = true;
		}

		/// <summary>
		/// Set the AutomationId of a given Eto.Control in the native WPF UI system.
		/// The control ID will be used unless the automationID param is set.
		/// </summary>
		/// <param name="etoControl"></param>
		/// <param name="automationId"></param>
		private static void SetAutomationId(Eto.Forms.Control etoControl, string automationId = null)
		{
			// Without an explicit ID and without a control ID, nothing is set.
			if (etoControl == null || (automationId == null && etoControl.ID == null))
			{
				return;
			}
			SetAutomationId(etoControl.ToNative(), automationId ?? etoControl.ID);
		}

		/// <summary>
		/// Sets the AutomationId of a given FrameworkElement to the provided ID.
		/// </summary>
		private static void SetAutomationId(FrameworkElement wpfControl, string automationId)
		{
			if (wpfControl == null || automationId == null)
			{
				return;
			}
			// Every run of non-alphanumeric characters is removed, so "Save As..." becomes
			// "SaveAs".
			wpfControl.SetValue(AutomationProperties.AutomationIdProperty, nonAlphaNumericCharacters.Replace(automationId, ""));
		}
	}
}
