/*
 * Builds Java type metadata for a basic parameter type from its MxType. Both Java names are
 * computed up front, differing only in the boolean flag passed to ToJavaTypeName. The switch then
 * picks the metadata kind. Entity and enumeration types also carry the Java qualified name of the
 * element their id resolves to, resolved from this parameter type.
 */
using System;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.CodeGeneration;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.JavaActions.CodeGeneration;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions.Metadata
{
	[Service]
	internal class BasicParameterTypeJavaMetadataProvider :
		ParameterTypeJavaMetadataProvider<BasicParameterType>
	{
		protected override IParameterTypeMetadata CreateMetadata(BasicParameterType parameterType)
		{
			var mxType = parameterType.GetMxType();

			var typeName = JavaTypeUtil.ToJavaTypeName(mxType, false);
			var startTyType = JavaTypeUtil.ToJavaTypeName(mxType, true);

			switch (mxType)
			{
				// An entity id resolves to its entity, whose qualified Java name becomes the
				// object class.
				case ConcreteEntityType entityType:
					return ParameterTypeMetadata.ConcreteObject(
						entityType.EntityId.Resolve(parameterType).JavaQualifiedName(),
						typeName, startTyType);
				case EnumerationType enumerationType:
					return ParameterTypeMetadata.Enum(
						enumerationType.EnumerationId.Resolve(parameterType).JavaQualifiedName(), typeName, startTyType);
				// A list of concrete entities becomes ConcreteObjectList and a list of
				// parameterized entities becomes TypedParameter. Any other element type throws
				// ArgumentException.
				case ListType listType:
					switch (listType.Parameter)
					{
						case ConcreteEntityType objectType:
							return ParameterTypeMetadata.ConcreteObjectList(
								objectType.EntityId.Resolve(parameterType).JavaQualifiedName(),
								typeName, startTyType);
						case ParameterizedEntityType _:
							return ParameterTypeMetadata.TypedParameter(typeName, startTyType);
						default:
							throw new ArgumentException("Invalid list parameter type exception");
					}
				case ParameterizedEntityType _:
					return ParameterTypeMetadata.TypedParameter(typeName, startTyType);
				default:
					// Every remaining type, such as String or Integer, gets Basic metadata with
					// just the two names.
					return ParameterTypeMetadata.Basic(typeName, startTyType);
			}
		}
	}
}
