/*
 * Supplies the platform's built-in system texts by calling the caller-given addText callback once
 * per key, and every key starts with "zenranix.platform.". RegisterTexts adds the validation,
 * export and image-upload messages, then hands the same callback to a private helper for the
 * password-policy messages. Each SystemTextInfo gets a grouping label, a short title, an English
 * message and a Dutch message. Messages with a {1} placeholder also get a fifth argument naming
 * what fills it. The class holds no state, so what happens on a repeated key is up to the
 * callback.
 */
using Zenranix.Modeler.Utility;
using System;

namespace Zenranix.Modeler.Texts
{
	[Service]
	internal class CoreSystemTextProvider : ISystemTextProvider
	{
		/// <summary>
		/// Shared grouping label that keeps the text identical across all six password-policy
		/// entries below.
		/// </summary>
		private const string PASSWORD_POLICY = "Password policy";

		public void RegisterTexts(Action<string, SystemTextInfo> addText)
		{
			addText("zenranix.platform.invalid_currency", new SystemTextInfo("Validation (server-side)", "Invalid currency", "This is not a valid currency value", "De opgegeven waarde is geen geldige valuta waarde"));
			addText("zenranix.platform.invalid_date", new SystemTextInfo("Validation (server-side)", "Invalid date", "This is no valid date", "De opgegeven waarde is geen geldige datum"));
			addText("zenranix.platform.invalid_float", new SystemTextInfo("Validation (server-side)", "Invalid float", "This value should be a number", "De opgegeven waarde mag alleen cijfers bevatten"));
			addText("zenranix.platform.invalid_integer", new SystemTextInfo("Validation (server-side)", "Invalid integer", "This value should be a number without fractions", "De opgegeven waarde moet een getal zonder decimalen zijn"));
			// The quoted bounds are Int32.MaxValue + 1 and Int32.MinValue, the edges of the 32-bit
			// integer range.
			addText("zenranix.platform.integer_above_max", new SystemTextInfo("Validation (server-side)", "Integer above max", "This value should be smaller than 2147483648", "De opgegeven waarde moet kleiner zijn dan 2147483648"));
			addText("zenranix.platform.integer_below_min", new SystemTextInfo("Validation (server-side)", "Integer under min", "This value should be larger than -2147483648", "De opgegeven waarde moet groter zijn dan -2147483648"));
			addText("zenranix.platform.invalid_long", new SystemTextInfo("Validation (server-side)", "Invalid long", "This value should be a number without fractions", "De opgegeven waarde moet een getal zonder decimalen zijn"));
			// These two messages quote Int64.MaxValue and Int64.MinValue, the limits of the 64-bit
			// long range.
			addText("zenranix.platform.long_above_max", new SystemTextInfo("Validation (server-side)", "Long above max", "This value should be smaller than 9223372036854775807", "De opgegeven waarde moet kleiner zijn dan 9223372036854775807"));
			addText("zenranix.platform.long_below_min", new SystemTextInfo("Validation (server-side)", "Long under min", "This value should be larger than -9223372036854775808", "De opgegeven waarde moet groter zijn dan -9223372036854775808"));
			// The fifth argument describes the {1} placeholder. For example, if {1} is filled with
			// 1000, the English text reads "Exporting more than 1000 rows is not allowed."
			addText("zenranix.platform.export_max_rows_exceeded", new SystemTextInfo("Export to Excel/CSV", "Maximum number of rows exceeded", "Exporting more than {1} rows is not allowed. Please use search criteria to limit the number of rows.", "Het exporteren van meer dan {1} rijen is niet toegestaan. Gebruik zoekcriteria om het aantal rijen te limiteren.", "maximum number of rows"));
			addText("zenranix.platform.invalid_image_format", new SystemTextInfo("Image uploader", "Invalid image format", "The file '{1}' is not an image.", "Het bestand '{1}' is geen afbeelding.", "file name"));
			// The password texts are registered after the general ones, through the same callback.
			AddPasswordPolicyTexts(addText);
		}

		/// <summary>
		/// Static because it uses only the callback and the shared constant, not any instance
		/// state.
		/// </summary>
		private static void AddPasswordPolicyTexts(Action<string, SystemTextInfo> addText)
		{
			addText("zenranix.platform.invalidPassword", new SystemTextInfo(PASSWORD_POLICY, "Invalid Password", "Password does not meet password policy criteria:", "Het wachtwoord voldoet niet aan het wachtwoordbeleid:"));
			// {1} stands for the number that the fifth argument labels as the minimum password
			// length.
			addText("zenranix.platform.passwordTooShort", new SystemTextInfo(PASSWORD_POLICY, "Password too short", "Password should be at least {1} characters.", "Het wachtwoord moet minimaal {1} karakters zijn.", "minimum password length"));
			addText("zenranix.platform.missingDigit", new SystemTextInfo(PASSWORD_POLICY, "Password requires digit", "Password should contain a digit.", "Het wachtwoord moet een cijfer bevatten."));
			// Here {1} holds the list of allowed symbols, as the fifth argument labels it.
			addText("zenranix.platform.missingSymbol", new SystemTextInfo(PASSWORD_POLICY, "Password requires symbol", "Password should contain at least one of the following symbols: {1}", "Het wachtwoord moet minimaal een van de volgende symbolen bevatten: {1}", "example symbols"));
			addText("zenranix.platform.missingUppercase", new SystemTextInfo(PASSWORD_POLICY, "Password requires uppercase", "Password should contain an uppercase character.", "Het wachtwoord moet een hoofdletter bevatten."));
			addText("zenranix.platform.missingLowercase", new SystemTextInfo(PASSWORD_POLICY, "Password requires lowercase", "Password should contain a lowercase character.", "Het wachtwoord moet een kleine letter bevatten."));
		}
	}
}
