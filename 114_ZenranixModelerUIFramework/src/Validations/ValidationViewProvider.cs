using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;

using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

using Zenranix.Common;
using Eto.Forms;

namespace Zenranix.Modeler.UIFramework.Validations {

	/// <summary>
	/// Handles showing validation errors and warnings for the Dialog Properties Pattern (DPP).
	/// </summary>
	internal class ValidationViewProvider {

		private readonly IDialogs dialogs;

		// For automation
		internal const string VALIDATION_CONTROL_ID = "Property Validation Panel";

		/// <summary>
		/// Constructor to facilitate injecting a mock Dialogs in unit tests.
		/// </summary>
		/// <exception cref="ArgumentNullException"><paramref name="dialogs"/> is <see langword="null"/></exception>
		public ValidationViewProvider([NotNull] IDialogs dialogs) {
			this.dialogs = dialogs ?? throw new ArgumentNullException(nameof(dialogs));
		}

		/// <summary>
		/// Makes the validation panel visible with the right icon and tooltip text if there is any validation
		/// for this editable control, otherwise it hides the validation panel.
		/// </summary>
		/// <param name="editableControl">The control to be validated by <paramref name="validationResult"/>.</param>
		/// <param name="validationResult">The validation result, if null, the validation panel will be hidden.</param>
		public virtual void UpdateValidationView(
			Control editableControl,
			[CanBeNull] Validation validationResult) {
			// Requires the control to sit directly in a StackLayout with exactly one sibling
			// carrying VALIDATION_CONTROL_ID; otherwise the cast or Single throws.
			var validationControl = ((StackLayout) editableControl.Parent).Items
				.Single(item => item.Control.ID == VALIDATION_CONTROL_ID)
				.Control;
			if (validationResult != null) {
				validationControl.Style = GetStyle(validationResult.Type);
				validationControl.ToolTip = (string) validationResult.Message;
			} else {
				// The hidden style clears visibility but keeps the previous tooltip and icon
				// content in place.
				validationControl.Style = ValidationStyling.VALIDATION_HIDDEN_STYLE;
			}
		}

		/// <summary>
		/// Shows a dialog that presents a summary of the form errors and warnings available in <paramref name="errors"/>.
		/// </summary>
		/// <param name="errors">All the validation errors and warnings that occurred in the form.</param>
		public virtual void ShowValidationSummary(IEnumerable<ControlValidationResult> errors) {
			// Materialized once so the emptiness check and the loop do not enumerate a lazy query
			// twice.
			errors = errors as ControlValidationResult[] ?? errors.ToArray();
			// If there are no errors or warnings, it's nothing to show
			if (!errors.Any()) {
				return;
			}

			// Summary header message
			var message = new StringBuilder("The following errors were found.".I18n()).AppendLine();

			// Add all messages with their controls
			foreach (var error in errors) {
				// Each entry goes on its own line in the form "{control name}: {message}", after a
				// blank line below the header.
				message.AppendLine().Append($"{error.DisplayName}: {error.Validation.Message}");
			}
			dialogs.Error(message.ToString().NotI18n());
		}

		/// <summary>
		/// Any type other than Error is shown with the warning style.
		/// </summary>
		private static string GetStyle(ValidationType validationType) {
			return validationType == ValidationType.BlockingError ?
				ValidationStyling.VALIDATION_ERROR_STYLE : ValidationStyling.VALIDATION_WARNING_STYLE;
		}
	}
}
