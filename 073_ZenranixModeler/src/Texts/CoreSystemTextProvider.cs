/*
 * Supplies the platform's built-in system texts to a registration callback. Each entry pairs a key
 * with a SystemTextInfo that holds a category, an item label, English and Dutch defaults and, for
 * texts with a placeholder, the name of each parameter. RegisterTexts sends the validation,
 * export, upload, deletion and concurrency texts first, then passes the same callback to
 * AddPasswordPolicyTexts. The provider keeps no state, so each call registers the same entries
 * again.
 */
using System;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Texts {

	/// <summary>
	/// Provides system texts that belong in the core plugin.
	/// </summary>
	[Service]
	class CoreSystemTextProvider : ISystemTextProvider {
		/// <summary>
		/// Category label shared by the password-policy texts only; every other entry writes its
		/// category inline.
		/// </summary>
		private const string CATEGORY_NAME = "Password policy";

		/// <summary>
		/// Keys must be unique across every provider, because SystemTextCollection adds them with
		/// Dictionary.Add, which throws on a duplicate. All keys here start with
		/// "zenranix.platform", so GetClientSystemTexts leaves them out.
		/// </summary>
		public void RegisterTexts(Action<string, SystemTextInfo> addText) {
			// An entry built from four arguments uses the SystemTextInfo constructor that supplies
			// an empty parameter array, so SystemText.Check is given a parameter count of 0 for
			// it.
			addText("zenranix.platform.invalid_currency", new SystemTextInfo("Validation (server-side)", "Invalid currency", "This is not a valid currency value", "De opgegeven waarde is geen geldige valuta waarde"));
			addText("zenranix.platform.invalid_date", new SystemTextInfo("Validation (server-side)", "Invalid date", "This is no valid date", "De opgegeven waarde is geen geldige datum"));
			addText("zenranix.platform.invalid_decimal", new SystemTextInfo("Validation (server-side)", "Invalid decimal", "This is not a valid decimal number", "De opgegeven waarde is geen geldig decimaal getal"));
			addText("zenranix.platform.invalid_float", new SystemTextInfo("Validation (server-side)", "Invalid float", "This value should be a number", "De opgegeven waarde mag alleen cijfers bevatten"));
			addText("zenranix.platform.invalid_integer", new SystemTextInfo("Validation (server-side)", "Invalid integer", "This value should be a number without fractions", "De opgegeven waarde moet een getal zonder decimalen zijn"));
			// This pair of messages quotes the limits of a 32-bit signed integer: 2147483648 is
			// int.MaxValue plus one, and -2147483648 is int.MinValue.
			addText("zenranix.platform.integer_above_max", new SystemTextInfo("Validation (server-side)", "Integer above max", "This value should be smaller than 2147483648", "De opgegeven waarde moet kleiner zijn dan 2147483648"));
			addText("zenranix.platform.integer_below_min", new SystemTextInfo("Validation (server-side)", "Integer under min", "This value should be larger than -2147483648", "De opgegeven waarde moet groter zijn dan -2147483648"));
			addText("zenranix.platform.invalid_long", new SystemTextInfo("Validation (server-side)", "Invalid long", "This value should be a number without fractions", "De opgegeven waarde moet een getal zonder decimalen zijn"));
			// This pair quotes long.MaxValue and long.MinValue, the limits of a 64-bit signed
			// integer.
			addText("zenranix.platform.long_above_max", new SystemTextInfo("Validation (server-side)", "Long above max", "This value should be smaller than 9223372036854775807", "De opgegeven waarde moet kleiner zijn dan 9223372036854775807"));
			addText("zenranix.platform.long_below_min", new SystemTextInfo("Validation (server-side)", "Long under min", "This value should be larger than -9223372036854775808", "De opgegeven waarde moet groter zijn dan -9223372036854775808"));
			// The fifth argument fills the params array with one parameter name, so
			// Parameters.Length is 1, which is the count SystemText.Check passes to the
			// placeholder check. The single placeholder is written {1} in both languages.
			addText("zenranix.platform.export_max_rows_exceeded", new SystemTextInfo("Export to Excel/CSV", "Maximum number of rows exceeded", "Exporting more than {1} rows is not allowed. Please use search criteria to limit the number of rows.", "Het exporteren van meer dan {1} rijen is niet toegestaan. Gebruik zoekcriteria om het aantal rijen te limiteren.", "maximum number of rows"));
			// This entry follows the same pattern, and the file name is its one parameter,
			// matching {1}.
			addText("zenranix.platform.invalid_image_format", new SystemTextInfo("Image uploader", "Invalid image format", "The file '{1}' is not an image.", "Het bestand '{1}' is geen afbeelding.", "file name"));
			addText("zenranix.platform.cannot_delete_yourself", new SystemTextInfo("Delete prevention", "User tried to delete themselves", "Deleting yourself is not possible.", "Jezelf verwijderen is niet mogelijk."));
			addText("zenranix.platform.deleting_object_failed_because_of_security", new SystemTextInfo("Security", "Deletion failed because of security", "Deleting object failed for security reasons.", "Een object verwijderen is gefaald om veiligheidsredenen."));
			addText("zenranix.platform.unsupported_image_format", new SystemTextInfo("Security", "Deletion failed because of security", "Image type of '{1}' is not supported.", "Afbeeldingtype '{1}' wordt niet ondersteund.", "image type"));
			// Here the one parameter is the name of the action that was not run.
			addText("zenranix.platform.concurrent_execution_not_allowed_for_this_action", new SystemTextInfo("Concurrent execution", "Concurrent execution not allowed", "Action '{1}' has not been executed, as it does not allow concurrent execution.", "Actie '{1}' is niet uitgevoerd, omdat gelijktijdige uitvoering niet is toegestaan.", "action name"));

			// Called last, so the password-policy entries go through the same callback after the
			// general ones.
			AddPasswordPolicyTexts(addText);
		}

		/// <summary>
		/// Static because it needs only the callback and the category constant. It registers a
		/// heading text first, then one text per password rule.
		/// </summary>
		private static void AddPasswordPolicyTexts(Action<string, SystemTextInfo> addText) {
			addText("zenranix.platform.invalidPassword", new SystemTextInfo(CATEGORY_NAME, "Invalid Password", "Password does not meet password policy criteria:", "Het wachtwoord voldoet niet aan het wachtwoordbeleid:"));
			// The minimum length is the one parameter, written {1}. With {1} replaced by 8, the
			// English text reads "Password should be at least 8 characters."
			addText("zenranix.platform.passwordTooShort", new SystemTextInfo(CATEGORY_NAME, "Password too short", "Password should be at least {1} characters.", "Het wachtwoord moet minimaal {1} karakters zijn.", "minimum password length"));
			addText("zenranix.platform.missingDigit", new SystemTextInfo(CATEGORY_NAME, "Password requires digit", "Password should contain a digit.", "Het wachtwoord moet een cijfer bevatten."));
			// Here {1} stands for the example symbols, the entry's one parameter.
			addText("zenranix.platform.missingSymbol", new SystemTextInfo(CATEGORY_NAME, "Password requires symbol", "Password should contain at least one of the following symbols: {1}", "Het wachtwoord moet minimaal een van de volgende symbolen bevatten: {1}", "example symbols"));
			addText("zenranix.platform.missingUppercase", new SystemTextInfo(CATEGORY_NAME, "Password requires uppercase", "Password should contain an uppercase character.", "Het wachtwoord moet een hoofdletter bevatten."));
			addText("zenranix.platform.missingLowercase", new SystemTextInfo(CATEGORY_NAME, "Password requires lowercase", "Password should contain a lowercase character.", "Het wachtwoord moet een kleine letter bevatten."));
		}
	}
}
