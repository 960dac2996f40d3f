/*
 * Marks IntegerRange and FloatRange as legacy kinds, which DataTypeFormPart hides unless they are
 * already in use.
 */
namespace Zenranix.Modeler.Common.DataTypes.Utils {
	public static class DataTypeUtils {
		public static bool IsLegacy(this DataTypeKind dataType) {
			switch (dataType) {
				case DataTypeKind.IntegerRange:
				case DataTypeKind.FloatRange:
					return true;
				default:
					return false;
			}
		}
	}
}
