/*
 * Lists the parameter types that JavaScript action parameters can take, and defines the nanoflow
 * parameter type. The definitions are yielded lazily in a fixed order: object, list, entity type,
 * boolean, date-time, decimal, enumeration, integer, string, float, then nanoflow. The nanoflow
 * definition pairs its type with a value class and builds both editor views.
 */
using System.Collections.Generic;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.JavaActions;
using Zenranix.Modeler.JavaScriptActions.CallActions;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Controls;

namespace Zenranix.Modeler.JavaScriptActions
{
	[Service]
	internal sealed class JavaScriptActionsParameterTypeDefinitionProvider : IJavaScriptActionParameterTypeDefinitionProvider
	{
		public int Weight
		{
			get { return 0; }
		}

		public IEnumerable<IParameterTypeDefinition> GetParameterTypeDefinitions()
		{
			// Begins with the default entity and a null container.
			EntityType entityType = new ConcreteEntityType(null, MxTypeUtil.DefaultEntityId);
			// The object and list definitions share this single pointer over one captured local.
			// Setting the entity through one of them changes what the other reads. Each new
			// enumeration runs the iterator body again, so it creates a fresh local and pointer.
			Pointer<EntityType> entityTypePointer = PointerUtil.New(() => entityType, v => entityType = v);

			yield return new ObjectParameterTypeDefinition(entityTypePointer);
			yield return new ListParameterTypeDefinition(entityTypePointer);
			yield return new EntityTypeParameterTypeDefinition();
			// Each primitive definition gets a factory, not an instance, so it can create a new
			// MxType every time it calls the factory.
			yield return CreatePrimitiveDefinition(() => new BooleanType(null));
			yield return CreatePrimitiveDefinition(() => new DateTimeType(null));
			yield return CreatePrimitiveDefinition(() => new DecimalType(null));
			yield return new EnumerationParameterTypeDefinition();
			yield return CreatePrimitiveDefinition(() => new IntegerType(null));
			yield return CreatePrimitiveDefinition(() => new StringType(null));
			yield return CreatePrimitiveDefinition(() => new FloatType(null));
            yield return new NanoflowParameterTypeDefinition();
        }

		/// <summary>
		/// Lets T be inferred from the lambda's return type, which a direct constructor call cannot
		/// do.
		/// </summary>
		private static PrimitiveParameterTypeDefinition<T> CreatePrimitiveDefinition<T>(System.Func<T> createType) where T : MxType
		{
			return new PrimitiveParameterTypeDefinition<T>(createType);
		}
	}

    /// <summary>
    /// The overrides build the three nanoflow pieces. The parameter type comes from its container.
    /// The type view takes the typed parameter, and the value view takes both the parameter and its
    /// NanoflowParameterValue.
    /// </summary>
    internal class NanoflowParameterTypeDefinition : DefaultParameterTypeDefinition<NanoflowJavaScriptActionParameterType, NanoflowParameterValue>
    {
        protected override NanoflowJavaScriptActionParameterType CreateParameterTypeInternal(ICodeActionParameter container)
        {
            return new NanoflowJavaScriptActionParameterType(container);
        }

        protected override IParameterTypeView CreateTypeViewInternal(NanoflowJavaScriptActionParameterType parameterType)
        {
            return new NanoflowParameterTypeView(parameterType);
        }

        protected override IParameterValueView CreateValueViewInternal(NanoflowJavaScriptActionParameterType parameterType, NanoflowParameterValue parameterValue)
        {
            return new NanoflowParameterValueView(parameterType, parameterValue);
        }
    }
}
