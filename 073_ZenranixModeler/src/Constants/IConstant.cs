using Zenranix.Modeler.Common;
using Zenranix.Modeler.Operations;
#nullable enable

namespace Zenranix.Modeler.Constants;

/// <summary>
/// A named document with an export level. Its Identifier is a ConstantIdentifier, hiding the
/// inherited IIdentifiable.Identifier. DefaultValue is stored as a string whatever the DataType is.
/// </summary>
public interface IConstant : INamedDocument, IHasExportLevel
{
    /// <summary>
    /// Gets or sets the constant <see cref="Modeler.Common.DataType"/>. The allowed types are limited to Boolean, Decimal, DateTime, Integer, String.
    /// </summary>
    DataType DataType { get; set; }

    /// <summary>
    /// Gets the <see cref="Operations.Identifier"/> of this constant.
    /// </summary>
    ConstantIdentifier Identifier { get; }

    /// <summary>
    /// Gets or sets the construct default value which is a String.
    /// </summary>
    string DefaultValue { get; set; }

    /// <summary>
    /// Gets or sets the boolean that indicates whether the constant is exposed to the client.
    /// </summary>
    bool ExposedToClient { get; set; }
}
