using System.Collections.Generic;
using System.Linq;

using Zenranix.Common;

using Zenranix.Modeler.Utility;

using ArgumentNullException = System.ArgumentNullException;
using Control = Eto.Forms.Control;

namespace Zenranix.Modeler.UIFramework.Validations {

	/// <summary>
	/// Class responsible for registering the validations for all controls in a dialog validations and presenting them in the UI.
	/// </summary>
	internal class ValidationManager {

		[NotNull] private readonly ValidationViewProvider validationViewProvider;
		[NotNull] private readonly ControlValidations<Control> validationResults = new ControlValidations<Control>();

		/// <summary>
		/// Stays false until a confirm attempt fails, so fields show no icons while the user is
		/// still filling in a fresh dialog.
		/// </summary>
		private bool updateValidationView;

		/// <summary>
		/// Constructor to enable dependency injection in tests.
		/// </summary>
		/// <param name="validationViewProvider"></param>
		/// <exception cref="ArgumentNullException">Thrown when <paramref name="validationViewProvider"/> is null.</exception>
		public ValidationManager([NotNull] ValidationViewProvider validationViewProvider) {
			this.validationViewProvider = validationViewProvider ?? throw new ArgumentNullException(nameof(validationViewProvider));
		}

		/// <summary>
		/// Validates the form, showing a detailed summary of the detected errors and warnings.
		/// </summary>
		/// <param name="form">Root element in the dialogs hierarchy.</param>
		/// <returns>True if there are no errors related to the controls in the form or if the dialog has no IValidatableForm implementation, otherwise false.</returns>
		public bool ValidateForm(RootGroup form) {
			// ToList is needed because FindAll is lazy and the dictionary could change before the
			// summary is shown.
			var validationResults = ValidateAllProperties(form, ValidationType.BlockingError).ToList();

			var allValid = !validationResults.Any();
			if (!allValid) {
				validationViewProvider.ShowValidationSummary(validationResults);
			}
			// Once a confirm fails, later per-field validations update the icons live; a clean
			// confirm switches that off again.
			updateValidationView = !allValid;

			return allValid;
		}

		/// <summary>
		/// Clears the state of all validation results, should be called when closing (canceling or confirming) the dialog.
		/// </summary>
		public void ClearValidationResults() {
			validationResults.Clear();
		}

		/// <summary>
		/// Validates a specific control, shows in the UI.
		/// </summary>
		/// <param name="spec">The ControlSpec.</param>
		public void ValidateControl(IEditableControl spec) {
			var validation = GetOrCreateValidationResult(spec);
			if (updateValidationView) {
				validationViewProvider.UpdateValidationView(spec.FocusControl, validation);
			}
		}

		private Validation GetOrCreateValidationResult(IEditableControl spec) {
			// The validator is re-run each time, so a field always shows its current result.
			var validation = spec.Validation?.Invoke();
			if (validation != null) {
				validationResults.Add(spec.FocusControl, spec.Name, validation);
			}

			return validation;
		}

		private IEnumerable<ControlValidationResult> ValidateAllProperties(RootGroup form, ValidationType validationType) {
			// Cleared first so results from controls no longer in the form, or from fields that
			// are now valid, cannot leak into the summary.
			validationResults.Clear();

			foreach (var control in form.GetAllControlSpecs(Target.Form)) {
				var validation = control.Validation?.Invoke();
				if (validation != null) {
					validationResults.Add(control.FocusControl, control.Name, validation);
				}
			}

			// Warnings are stored too, but only results of the requested type reach the summary.
			return validationResults.FindAll(validationType);
		}
	}
}
