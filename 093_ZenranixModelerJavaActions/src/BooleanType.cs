/*
 * Java action Boolean type: it maps to DataType.Boolean and to the fully qualified Java name of
 * JavaType.Boolean.
 */
using Zenranix.Modeler.CodeGeneration;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions
{
	[ModelClass("JavaActions", "BooleanType")]
	[UIName("Boolean")]
	public sealed class BooleanType : PrimitiveType
	{
		public override DataType ToDataType()
		{
			return DataType.Boolean;
		}

		public override string ToJavaType(bool useProxyType)
		{
			// useProxyType is ignored, so the same name is returned either way.
			return JavaTypeNameUtil.GetFullyQualifiedName(JavaType.Boolean);
		}

		public BooleanType(IDocumentObject container)
			: base(container)
		{
		}
	}
}
