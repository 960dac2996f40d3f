/*
 * Keyboard kinds for input; Default is last, so default(KeyboardType) is NumberPad.
 */
namespace Zenranix.Modeler.WebUI.Pages
{
	public enum KeyboardType
	{
		NumberPad,
		DecimalPad,
		EmailAddress,
		PhonePad,
		URL,
		Default
	}
}
