using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.IconProviders
{
    /// <summary>
    /// Merges iocProvider for DocumentObject and DocumentItem into one interface
    /// </summary>
    public interface IExtensionIconProvider
    {
        /// <summary>
        /// The Option is empty when this provider has no icon for obj.
        /// </summary>
        Option<Image> GetIcon(object obj);
    }
}
