namespace Zenranix.Modeler.Extensibility.AddOnModules
{
    /// <summary>
    /// The service that loads and unloads add-on module extensions whenever the project's
    /// protected modules change (it subscribes in its plug-in Init).
    /// </summary>
    public interface IAddOnModuleExtensionManager
    {
    }
}
