/*
 * Supplies the parameter type definitions offered for Java action parameters, yielded lazily in a
 * fixed order: object, list, entity type, microflow, the primitive types with enumeration between
 * them, and string template. The object and list definitions share one entity type through a
 * pointer. An entity set through either one is therefore seen by the other within the same
 * enumeration.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.JavaActions.CallActions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.JavaActions
{
    [Service]
    internal sealed class JavaActionsParameterTypeDefinitionProvider : IJavaActionParameterTypeDefinitionProvider
    {
        public int Weight => 0;

        public IEnumerable<IParameterTypeDefinition> GetParameterTypeDefinitions()
        {
            // Starts as a concrete entity type with the default entity id. The pointer below
            // captures this local, so each enumeration of the iterator gets its own shared slot
            // rather than one slot for the whole provider.
            EntityType entityType = new ConcreteEntityType(null, MxTypeUtil.DefaultEntityId);
            var entityTypePointer = PointerUtil.New(() => entityType, v => { entityType = v; });

            yield return new ObjectParameterTypeDefinition(entityTypePointer);
            yield return new ListParameterTypeDefinition(entityTypePointer);
            yield return new EntityTypeParameterTypeDefinition();
            yield return new MicroflowParameterTypeDefinition();
            yield return CreatePrimitiveDefinition(() => new BooleanType(null));
            yield return CreatePrimitiveDefinition(() => new DateTimeType(null));
            yield return CreatePrimitiveDefinition(() => new DecimalType(null));
            yield return new EnumerationParameterTypeDefinition();
            yield return CreatePrimitiveDefinition(() => new IntegerType(null));
            yield return CreatePrimitiveDefinition(() => new StringType(null));
            yield return CreatePrimitiveDefinition(() => new FloatType(null));
            yield return new StringTemplateParameterTypeDefinition();
        }

        /// <summary>
        /// Takes a factory instead of a ready type instance, and infers T from it. For example, ()
        /// =&gt; new BooleanType(null) yields a
        /// PrimitiveParameterTypeDefinition&lt;BooleanType&gt;.
        /// </summary>
        private static PrimitiveParameterTypeDefinition<T> CreatePrimitiveDefinition<T>(Func<T> createType) where T : MxType
        {
            return new PrimitiveParameterTypeDefinition<T>(createType);
        }
    }
}
