using Zenranix.StudioPro.ExtensionsAPI.Model.DataTypes;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.Constants;

/// <summary>
/// A constant document: a named value that each configuration may override.
/// </summary>
public interface IConstant : IDocument
{
    IQualifiedName<IConstant> QualifiedName { get; }
    DataType DataType { get; set; }
    string DefaultValue { get; set; }
    bool ExposedToClient { get; set; }
}
