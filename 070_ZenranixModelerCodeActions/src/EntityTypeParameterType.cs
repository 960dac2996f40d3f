using Zenranix.Common;
using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeActions
{
	/// <summary>
	/// A parameter whose argument is an entity chosen at the call site, optionally tied to a type
	/// parameter of the action.
	/// </summary>
	[UIName("Entity")]
	[ModelClass("CodeActions", "EntityTypeParameterType", SdkName = "CodeActions$EntityTypeParameterType", OldQualifiedNames = new[] { "JavaActions$EntityTypeParameterType" })]
	public sealed class EntityTypeParameterType : ParameterType
	{
		private readonly UndoAware<TypeParameter> _typeParameter;

		public EntityTypeParameterType(ICodeActionParameter container, TypeParameter typeParameter) : base(container)
		{
			_typeParameter = new UndoAware<TypeParameter>(this, typeParameter);
		}

		/// <summary>
		/// Loader constructor; the type parameter starts unset.
		/// </summary>
		[UsedImplicitly]
		private EntityTypeParameterType(ICodeActionParameter container) : this(container, null)
		{
		}

		/// <summary>
		/// A reference to the type parameter, not an owned copy.
		/// </summary>
		[ModelProperty("TypeParameterPointer", RetentionType.Always, SdkName = "typeParameter", IsPublic = true, StorageType = StorageType.Pointer)]
		public TypeParameter TypeParameter
		{
			get => _typeParameter.Value;
			set => _typeParameter.Value = value;
		}

		/// <summary>
		/// The entity is passed by its name, so the value is a string.
		/// </summary>
		public override MxType GetMxType()
		{
			return new StringType(null);
		}

		public override TypeParameter GetTypeParameter()
		{
			return TypeParameter;
		}

		/// <summary>
		/// Every actual type is accepted.
		/// </summary>
		public override Option<ProblemDescription> CheckType(DataType actualType)
		{
			return Option.None;
		}

		public override ICodeActionParameterValue CreateValue()
		{
			return new EntityTypeCodeActionParameterValue(null);
		}

		public override string ToString()
		{
			var text = Description.Type(this, false);
			return TypeParameter != null
				? string.Format("{0} of {1}", text, Description.TypeAndName(TypeParameter, true, true))
				: text;
		}
	}
}
