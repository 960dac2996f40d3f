/*
 * Extension that reports true only for LegacyBooleanType and LegacyHashStringType, and false for
 * every other data type kind.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using Zenranix.Common;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.DataTypes;

namespace Zenranix.Modeler.Common.DataTypes.Utils;

public static class DataTypeUtils {
    public static bool IsLegacy(this DataTypeKind dataType) => dataType is DataTypeKind.LegacyBooleanType or DataTypeKind.LegacyHashStringType;
}
