/*
 * Gives string template parameters Basic metadata whose two names are the same fixed
 * IStringTemplate interface name. The result does not depend on the parameter.
 */
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.JavaActions.CodeGeneration;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions.Metadata
{
	[Service]
	internal class StringTemplateParameterTypeJavaMetadataProvider :
		ParameterTypeJavaMetadataProvider<StringTemplateParameterType>
	{
		protected override IParameterTypeMetadata CreateMetadata(StringTemplateParameterType parameterType)
		{
			return ParameterTypeMetadata.Basic(
				"com.zenranix.systemwideinterfaces.javaactions.parameters.IStringTemplate",
				"com.zenranix.systemwideinterfaces.javaactions.parameters.IStringTemplate");
		}
	}
}
