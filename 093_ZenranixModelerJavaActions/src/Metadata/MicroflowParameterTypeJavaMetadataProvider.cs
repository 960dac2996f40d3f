using Zenranix.Modeler.CodeGeneration;
using Zenranix.Modeler.JavaActions.CodeGeneration;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions.Metadata
{
	[Service]
	internal class MicroflowParameterTypeJavaMetadataProvider :
		ParameterTypeJavaMetadataProvider<MicroflowJavaActionParameterType>
	{
		/// <summary>
		/// Microflow parameters share the object interface name for both forms.
		/// </summary>
		protected override IParameterTypeMetadata CreateMetadata(MicroflowJavaActionParameterType parameterType)
		{
			return ParameterTypeMetadata.Basic(
				JavaTypeNameUtil.GetFullyQualifiedName(JavaType.IZenranixObject),
				JavaTypeNameUtil.GetFullyQualifiedName(JavaType.IZenranixObject));
		}
	}
}
