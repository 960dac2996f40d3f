using System.Collections.Generic;
using System.Linq;

using Zenranix.Common;

using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

using Eto.Forms;

namespace Zenranix.Modeler.UIFramework.Validations {

	/// <summary>
	/// Dictionary of the controls with registered validations for saving, since a same control can't be
	/// listed in both the visible validation controls in the dialog and in the summary of errors.
	/// </summary>
	/// <typeparam name="TControl">Type of the ValidationControl.
	/// Used for type-checking and filtering in verifications for a specific type of control, <see cref="ValidationManager.ValidateControl(IEditableControl)"/>.</typeparam>
	internal class ControlValidations<TControl> where TControl : class {
		/// <summary>
		/// Keyed by the control instance, so each control holds at most one result and a later Add
		/// replaces the earlier one.
		/// </summary>
		private readonly IDictionary<TControl, ControlValidationResult> validations = new Dictionary<TControl, ControlValidationResult>();

		/// <summary>
		/// Adds a new validation result to the ControlValidations.
		/// If the control has already a validation result, it is overwritten by the new <paramref name="validation"/>
		/// </summary>
		/// <param name="control">The control to associate with this new validation result.</param>
		/// <param name="controlName">The name of the control, it is used in the validation summary with the format <code>"{control name}: {message}"</code></param>
		/// <param name="validation">Validation result containing the message to present and type.</param>
		public void Add([NotNull] TControl control, LocalizableString controlName, [NotNull] Validation validation)
			=> validations[control] = new ControlValidationResult(controlName, validation);

		/// <summary>
		/// Removes all of the validation results in this instance of ControlValidations.
		/// </summary>
		public void Clear() {
			validations.Clear();
		}

		/// <summary>
		/// Returns the validation result associated to the <paramref name="control"/>, null if this instance of ControlValidations
		/// does not contain any validation result for this control.
		/// </summary>
		/// <param name="control">Control with the possible validation result.</param>
		/// <returns>Validation result associated to <paramref name="control"/> or null if it was not found.</returns>
		[CanBeNull]
		public Validation Find(TControl control) {
			// A control with no stored result yields null here rather than throwing.
			return DictionaryUtil.GetOrDefault(validations, control)?.Validation;
		}

		/// <summary>
		/// Returns a collection with the validation results that match a specific validation type.
		/// </summary>
		/// <param name="type">The type of the validation, to be used as a filter.</param>
		/// <returns>Validation results of the specified <paramref name="type"/> .</returns>
		public IEnumerable<ControlValidationResult> FindAll(ValidationType type) {
			// Lazily evaluated, so a Clear or Add before enumeration changes what the caller sees;
			// materialize it if the set must stay fixed.
			return validations.Values.Where(cv => cv.Validation.Type == type);
		}
	}
}
