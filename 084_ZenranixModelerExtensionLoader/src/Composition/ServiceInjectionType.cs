namespace Zenranix.Modeler.ExtensionLoader.Composition
{
    /// <summary>
    /// Which of the host's services are injected into composed extensions.
    /// </summary>
    public enum ServiceInjectionType
    {
        /// <summary>
        /// No host services are injected (a run without a user interface).
        /// </summary>
        None
    }
}
