using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Element node in mapping argument tree
    /// </summary>
    public interface IMappingArgumentItem
    {
        /// <summary>
        /// Tells whether the item is selected in the argument tree.
        /// </summary>
        bool IsChecked { get; }
        /// <summary>
        /// The name of the element
        /// </summary>
        string Name { get; }

        /// <summary>
        /// The element path; the JSON and XML paths below give the same element's location in each
        /// format.
        /// </summary>
        IElementPath Path { get; }

        /// <summary>
        /// Path of the element within the JSON structure.
        /// </summary>
        IElementPath JsonPath { get; }

        /// <summary>
        /// Path of the element within the XML schema.
        /// </summary>
        IElementPath XmlPath { get; }

        /// <summary>
        /// The level that the parent is on. 1 is direct parent, 2 is 2 levels above the direct parent (grandparent) etc.
        /// 0 means item is not a parent.
        /// </summary>
        int LevelOfParent { get; }

        /// <summary>
        /// Data type of element or mapping element
        /// </summary>
        DataType Type { get; }
    }
}
