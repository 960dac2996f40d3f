/*
 * Three device classes with implicit values Phone 0, Tablet 1, Desktop 2.
 */
namespace Zenranix.Modeler.WebUI.WebPageEditors
{
    public enum DeviceType
    {
        Phone,
        Tablet,
        Desktop
    }
}
