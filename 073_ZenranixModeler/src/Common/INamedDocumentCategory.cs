#nullable enable

namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// Non-distilled metadata of a distillation document category.
    /// </summary>
    public interface INamedDocumentCategory
    {
        string Name { get; }

        /// <summary>
        /// Used to order categories relative to each other.
        /// </summary>
        float Weight { get; }
    }
}
