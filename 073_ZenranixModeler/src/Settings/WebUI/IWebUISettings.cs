/*
 * Web UI settings part with a write-only URL prefix, read back only in normalized form.
 */
namespace Zenranix.Modeler.Settings.WebUI
{
    public interface IWebUISettings: IProjectSettingsPart
    {
        string UrlPrefix { set; }
        string GetNormalizedUrlPrefix();
    }
}
