/*
 * Describes a list-of-objects type whose element is an owned EntityType. Resolving to a data type
 * goes through the element: the list gets the element's entity only when the element resolves to
 * an object. Type checks and display text depend on whether the element is tied to a type
 * parameter.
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
	/// <summary>
	/// A list of entity objects; the element type is a concrete entity or a type parameter.
	/// </summary>
	[UIName("List")]
	[ModelClass("CodeActions", "ListType", SdkName = "CodeActions$ListType", OldQualifiedNames = new[] { "JavaActions$ListType" })]
	public sealed class ListType : MxType
	{
		private readonly UndoAware<EntityType> _parameter;

		public ListType(IDocumentObject container, [NotNull] EntityType parameter) : base(container)
		{
			if (parameter == null)
				throw new ArgumentNullException(nameof(parameter));
			_parameter = new UndoAware<EntityType>(this, parameter);
			// Outside the undo history: building the list records no undoable container change.
			UndoManager.JustDo(this, () => Parameter.Container = this);
		}

		[UsedImplicitly]
		private ListType(IDocumentObject container) : this(container, new ConcreteEntityType(null, EntityIdentifier.FromString("Dummy.Entity")))
		{
		}

		[ModelProperty("Parameter", RetentionType.Display, SdkName = "parameter", IsPublic = true)]
		public EntityType Parameter
		{
			get => _parameter.Value;
			set
			{
				// Null is rejected before the container is set, so a failed set leaves the current
				// element untouched.
				_parameter.Value = value ?? throw new ArgumentNullException(nameof(value));
				value.Container = this;
			}
		}

		public override DataType ToDataType()
		{
			// No type parameter is mapped to an entity here, so an element that needs one takes
			// the Unknown branch below.
			return ResolveDataTypeBasedOnTypeParameters(_ => null);
		}

		/// <summary>
		/// Unknown when the element type does not resolve to an object, e.g. an unbound type
		/// parameter.
		/// </summary>
		public override DataType ResolveDataTypeBasedOnTypeParameters(Func<TypeParameter, EntityIdentifier> getEntityForTypeParameter)
		{
			var parameterDataType = Parameter.ResolveDataTypeBasedOnTypeParameters(getEntityForTypeParameter);
			// An element resolving to an object of entity E gives List(E); any other result gives
			// Unknown.
			return parameterDataType.IsObject ? DataType.List(parameterDataType.EntityId) : DataType.Unknown;
		}

		public override TypeParameter GetTypeParameter()
		{
			return Parameter.GetTypeParameter();
		}

		public override Option<ProblemDescription> CheckType(DataType actualType)
		{
			// A concrete element uses the inherited MxType check.
			if (GetTypeParameter() == null)
				return base.CheckType(actualType);
			// The entity is only known per call, so any list or an empty type passes; anything
			// else is reported as not being a "List".
			if (!actualType.IsEmpty && !actualType.IsList)
				return Option.Some(ProblemDescriptions.CE0837__MICROFLOW_EXPRESSION_OF_TYPE_ACTUALTYPE_BUT_SHOULD_BE_OF_TYPE_EXPECTEDTYPE(actualType.ToString(), "List"));
			return Option.None;
		}

		public override string ToString()
		{
			// A parameterized element is shown by its type parameter rather than by its own text.
			if (Parameter is ParameterizedEntityType parameterized)
				return string.Format("List of {0}", Description.TypeAndName(parameterized.TypeParameter, true, true));
			return string.Format("List of {0}", Parameter);
		}
	}
}
