/*
 * Gives entity type parameters Basic metadata whose two names are both the fully qualified
 * IZenranixObject Java name. The parameter's own settings are ignored.
 */
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.CodeGeneration;
using Zenranix.Modeler.JavaActions.CodeGeneration;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions.Metadata
{
	[Service]
	internal class EntityTypeParameterTypeJavaMetadataProvider :
		ParameterTypeJavaMetadataProvider<EntityTypeParameterType>
	{
		protected override IParameterTypeMetadata CreateMetadata(EntityTypeParameterType parameterType)
		{
			return ParameterTypeMetadata.Basic(
				JavaTypeNameUtil.GetFullyQualifiedName(JavaType.IZenranixObject),
				JavaTypeNameUtil.GetFullyQualifiedName(JavaType.IZenranixObject));
		}
	}
}
