using Zenranix.Common;
using Zenranix.Modeler.UIFramework.Properties;

namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// The editing part of a property spec, seen apart from the type of its value.
    /// </summary>
    public interface IEditController
    {
        /// <summary>
        /// Whether the edit control may take more height than one row.
        /// </summary>
        bool CanGrowVertically { get; }

        PropertyKind Kind { get; }

        [CanBeNull]
        IPropertyViewState GetPropertyViewState();
    }
}
