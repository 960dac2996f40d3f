/*
 * Converts keys between the legacy WinForms form and Eto Keys, and detects the context menu key.
 */
using Eto.Forms;

namespace Zenranix.Modeler.Controls;

public interface ILegacyKeysConverter
{
    bool IsContextMenuKey(ILegacyKeys legacyKeys);

    Keys ConvertToEto(ILegacyKeys legacyKeys);

    ILegacyKeys ConvertToWinForms(Keys etoKeys);
}
