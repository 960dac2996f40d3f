/*
 * Node in a tree that describes imported data. Each element carries its element type, primitive
 * type, path, occurrence limits, length and digit limits, error and warning messages, and ordered
 * lists of original values and children.
 */
using System.Collections.Generic;
using Zenranix.StudioPro.ExtensionsAPI.Model.Integration;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter
{
    public interface IDataImporterElement: IElement, IStructure
    {
        IReadOnlyList<string> GetOriginalValues();
        void AddOriginalValue(string child);
        void RemoveOriginalValue(string child);
        void InsertOriginalValue(int index, string child);
        ElementType ElementType { get; set; }
        PrimitiveType PrimitiveType { get; set; }
        string Path { get; set; }
        bool IsDefaultType { get; set; }
        /// <summary>
        /// MinOccurs and MaxOccurs are plain ints, and nothing in this interface sets a range for
        /// them or a value meaning unbounded.
        /// </summary>
        int MinOccurs { get; set; }
        int MaxOccurs { get; set; }
        bool Nillable { get; set; }
        string ExposedName { get; set; }
        string ExposedItemName { get; set; }
        int MaxLength { get; set; }
        int FractionDigits { get; set; }
        int TotalDigits { get; set; }
        string ErrorMessage { get; set; }
        string WarningMessage { get; set; }
        /// <summary>
        /// Children are elements of this same type, so the tree can nest to any depth.
        /// </summary>
        IReadOnlyList<IDataImporterElement> GetChildren();
        void AddChild(IDataImporterElement child);
        void RemoveChild(IDataImporterElement child);
        void InsertChild(int index, IDataImporterElement child);
    }
}
