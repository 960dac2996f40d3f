/*
 * Declares an enumeration document with a qualified name and a read-only list of values, changed
 * only through AddValue and RemoveValue; each value carries a name and caption.
 */
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using Zenranix.StudioPro.ExtensionsAPI.Model.Texts;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.Enumerations;

public interface IEnumeration : IDocument
{
    IQualifiedName<IEnumeration> QualifiedName { get; }
    IReadOnlyList<IEnumerationValue> GetValues();
    void AddValue(IEnumerationValue value);
    void RemoveValue(IEnumerationValue value);
}

public interface IEnumerationValue : IElement, IReferableStructure
{
    string Name { get; set; }
    IText Caption { get; set; }
}
