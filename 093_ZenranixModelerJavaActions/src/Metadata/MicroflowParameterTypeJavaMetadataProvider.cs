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
		/// Microflow parameters are passed as the microflow name string in both forms.
		/// </summary>
		protected override IParameterTypeMetadata CreateMetadata(MicroflowJavaActionParameterType parameterType)
		{
			return ParameterTypeMetadata.Basic(
				JavaTypeNameUtil.GetFullyQualifiedName(JavaType.String),
				JavaTypeNameUtil.GetFullyQualifiedName(JavaType.String));
		}
	}
}
