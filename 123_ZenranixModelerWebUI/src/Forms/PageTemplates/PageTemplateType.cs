/*
 * Enumerates three page template kinds, numbered from zero in order.
 */
namespace Zenranix.Modeler.WebUI.Forms.PageTemplates
{
    /// <summary>
    /// An unset value of this type equals DesktopModeler, the zero member.
    /// </summary>
    enum PageTemplateType
    {
        DesktopModeler,
        WebModeler,
        SAP,
    }
}
