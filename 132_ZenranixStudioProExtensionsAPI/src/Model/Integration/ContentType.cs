/*
 * Content format, either XML or JSON.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.Integration
{
    public enum ContentType
    {
        Xml,
        Json
    }
}
