using Zenranix.Common;

namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// Turns redirect URLs into paths inside the app model.
    /// </summary>
    public interface IRedirectHandler
    {
        /// <summary>
        /// Handles the given redirect url by intepreting it and returning an AppModelRelativePath path from it.
        /// </summary>
        /// <param name="redirectUrl">The input redirect URL</param>
        /// <returns>The AppModelReletativePath</returns>
        [CanBeNull]
        string Handle(string redirectUrl);
    }
}
