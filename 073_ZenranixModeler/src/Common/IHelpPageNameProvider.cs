#nullable enable

namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// Anything that can be used as a parameter of a function returning a help page name should implement this interface.
    /// </summary>
    public interface IHelpPageNameProvider
    {
        /// <summary>
        /// Name of the help page to open for this object.
        /// </summary>
        string GetHelpPageName();
    }
}
