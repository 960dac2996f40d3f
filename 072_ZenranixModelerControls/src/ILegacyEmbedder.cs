using Eto.Forms;

namespace Zenranix.Modeler.Controls;

public interface ILegacyEmbedder
{
    /// <summary>
    /// TControl has no constraint, so the caller picks the result type.
    /// </summary>
    TControl ToWinForms<TControl>(Control control);
}
