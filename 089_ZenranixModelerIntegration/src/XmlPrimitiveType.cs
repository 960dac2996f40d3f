/*
 * Lists the primitive XML types stored in the model; Unknown comes first, so it is the default
 * zero value.
 */
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration {
	[ModelEnum("XmlSchemas", "XmlPrimitiveType")]
	public enum XmlPrimitiveType {
		Unknown,
		Boolean,
		Date,
		Time,
		DateTime,
		Float,
		Integer,
		Binary,
		String,
		AnyType
	}
}
