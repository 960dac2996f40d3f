/*
 * Turns a bool into a fixed Yes or No text, either as the untranslated original string or as the
 * whole localizable pair.
 */
namespace Zenranix.Modeler.Internationalization;

public static class BooleanUtil
{
    private static readonly LocalizableString yes = "Yes";
    private static readonly LocalizableString no = "No";

    public static string ToYesNoString(this bool value)
    {
        return value ? yes.OriginalValue : no.OriginalValue;
    }

    public static LocalizableString ToYesNoLocalizableString(this bool value)
    {
        return value ? yes : no;
    }
}
