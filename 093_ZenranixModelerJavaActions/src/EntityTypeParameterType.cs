/*
 * Describes a parameter whose argument is an entity chosen by the caller. It can be bound to one
 * of the Java action's type parameters, stored by reference and possibly null. Type checking
 * always succeeds, and the reported model type is a new `StringType` built on each call.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.JavaActions.CallActions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.JavaActions
{
	[UINameAttribute("Entity"), ModelClass("JavaActions", "EntityTypeParameterType")]
	public sealed class EntityTypeParameterType : ParameterType
	{
		private readonly UndoAware<TypeParameter> _typeParameter;

		/// <summary>
		/// A null type parameter means the entity parameter fills in no type parameter.
		/// </summary>
		[ModelProperty("TypeParameterPointer", RetentionType.Always, StorageType = StorageType.Reference)]
		public TypeParameter TypeParameter
		{
			get
			{
				return this._typeParameter.Value;
			}
			set
			{
				this._typeParameter.Value = value;
			}
		}

		public override MxType GetMxType()
		{
			// A new instance is returned on each call, so results cannot be compared by reference.
			return new StringType(null);
		}

		public override TypeParameter GetTypeParameter()
		{
			return this.TypeParameter;
		}

		public override Result CheckType(DataType actualType)
		{
			return Result.Success();
		}

		public override JavaActionParameterValue CreateValue()
		{
			return new EntityTypeJavaActionParameterValue(null);
		}

		public override string ToString()
		{
			string text = global::Zenranix.Modeler.Utility.Description.Type(this, false);
			bool flag = this.TypeParameter != null;
			if (flag)
			{
				// With a type parameter set, the text becomes "<type> of <type parameter
				// description>". Without one, only the type description is shown.
				text = string.Format("{0} of {1}", text, global::Zenranix.Modeler.Utility.Description.TypeAndName(this.TypeParameter, true, true));
			}
			return text;
		}

		public EntityTypeParameterType(JavaActionParameter container, TypeParameter typeParameter) : base(container)
		{
			this._typeParameter = new UndoAware<TypeParameter>(this, typeParameter);
		}

		/// <summary>
		/// The parameterless-container constructor starts with no type parameter.
		/// </summary>
		[UsedImplicitly]
		private EntityTypeParameterType(JavaActionParameter container) : this(container, null)
		{
		}
	}
}
