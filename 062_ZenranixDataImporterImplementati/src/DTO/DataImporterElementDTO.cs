/*
 * Copies a data importer element and all its descendants into plain, settable objects that can be
 * serialized for the structure editor. The element constructor reads every value once and then
 * calls itself for each child. One call on the root therefore builds the whole tree.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter;
using Zenranix.StudioPro.ExtensionsAPI.Model.Integration;

namespace Zenranix.DataImporter.Implementations.DTO
{
    /// <summary>
    /// A data importer element and its children, as shown in the structure editor.
    /// </summary>
    public class DataImporterElementDTO
    {
        /// <summary>
        /// Leaves all properties at their defaults, including null lists. A serializer that sets
        /// properties after construction uses this constructor.
        /// </summary>
        public DataImporterElementDTO()
        {
        }

        public DataImporterElementDTO(IDataImporterElement element)
        {
            Path = element.Path;
            ExposedName = element.ExposedName;
            ExposedItemName = element.ExposedItemName;
            ElementType = element.ElementType;
            PrimitiveType = element.PrimitiveType;
            MinOccurs = element.MinOccurs;
            MaxOccurs = element.MaxOccurs;
            Nillable = element.Nillable;
            MaxLength = element.MaxLength;
            FractionDigits = element.FractionDigits;
            TotalDigits = element.TotalDigits;
            // ToList takes a copy now, so the DTO does not follow later changes to the element's
            // values.
            OriginalValues = element.GetOriginalValues().ToList();
            ErrorMessage = element.ErrorMessage;
            WarningMessage = element.WarningMessage;
            // The recursion depth equals the tree depth. A leaf gets an empty list when
            // GetChildren yields nothing.
            Children = element.GetChildren().Select(child => new DataImporterElementDTO(child)).ToList();
        }

        public string Path { get; set; }
        public string ExposedName { get; set; }
        public string ExposedItemName { get; set; }
        public ElementType ElementType { get; set; }
        public PrimitiveType PrimitiveType { get; set; }
        public int MinOccurs { get; set; }
        public int MaxOccurs { get; set; }
        public bool Nillable { get; set; }
        public int MaxLength { get; set; }
        public int FractionDigits { get; set; }
        public int TotalDigits { get; set; }
        public List<string> OriginalValues { get; set; }
        public string ErrorMessage { get; set; }
        public string WarningMessage { get; set; }
        public List<DataImporterElementDTO> Children { get; set; }
    }
}
