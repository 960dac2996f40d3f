/*
 * Models an object type whose entity is not fixed, but comes from whatever entity is bound to one
 * of the code action's type parameters. ResolveDataTypeBasedOnTypeParameters asks the caller's
 * lookup for the entity bound to TypeParameter. It yields an Object data type for that entity, or
 * Unknown when the lookup returns null. The type parameter may never be null: both the constructor
 * and the setter throw ArgumentNullException.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeActions
{
    [UINameAttribute("Object")]
	[ModelClass("CodeActions", "ParameterizedEntityType", SdkName = "CodeActions$ParameterizedEntityType", OldQualifiedNames = new [] {"JavaActions$ParameterizedEntityType"})]
    public sealed class ParameterizedEntityType : EntityType
    {
	    private readonly UndoAware<TypeParameter> _typeParameter;

	    public override DataType ToDataType()
		{
			// The lookup here returns null for every parameter, so with no bindings the result is
			// always DataType.Unknown.
			return ResolveDataTypeBasedOnTypeParameters(tp => null);
		}

	    public override DataType ResolveDataTypeBasedOnTypeParameters(Func<TypeParameter, EntityIdentifier> getEntityForTypeParameter)
	    {
		    EntityIdentifier entityId = getEntityForTypeParameter(TypeParameter);
		    return entityId != null ? DataType.Object(entityId) : DataType.Unknown;
	    }

	    public override string ToString()
	    {
		    return Description.TypeAndName(TypeParameter);
	    }

	    public override TypeParameter GetTypeParameter()
	    {
		    return TypeParameter;
	    }

	    public override Option<ProblemDescription> CheckType(DataType actualType)
	    {
		    // Empty and object types pass. Any other type, for example a string, yields CE0838
		    // with that type's text.
		    if (!actualType.IsEmpty && !actualType.IsObject)
		    {
			    return Option.Some(ProblemDescriptions.CE0838__MICROFLOW_EXPRESSION_OF_TYPE_ACTUALTYPE_BUT_SHOULD_BE_OBJECT(actualType.ToString()));
		    }

		    return Option.None;
	    }

		public ParameterizedEntityType(IDocumentObject container, [NotNull] TypeParameter typeParameter) : base(container)
	    {
		    if (typeParameter == null)
		    {
			    throw new ArgumentNullException(nameof (typeParameter));
		    }

		    _typeParameter = new UndoAware<TypeParameter>(this, typeParameter);
	    }

        // Supplies a placeholder type parameter with no container, so the non-null rule holds for
        // instances built this way too.
        [UsedImplicitly]
        private ParameterizedEntityType(IDocumentObject container)
                : this(container, new TypeParameter(null, "Dummy.Type.Parameter"))
        {
        }

	    // Stored as a pointer to the type parameter rather than as an owned child object.
	    [ModelProperty("TypeParameterPointer", RetentionType.Internal, SdkName = "typeParameter", IsPublic = true, StorageType = StorageType.Pointer)]
	    public TypeParameter TypeParameter
	    {
		    get => _typeParameter.Value;
		    set
		    {
			    if (value == null)
			    {
				    throw new ArgumentNullException(nameof (value));
			    }
			    _typeParameter.Value = value;
		    }
	    }
    }
}
