/*
 * Stores a Java action parameter's type as a single model type held in an undo-aware field, and
 * makes that model type's container point back to this object. The type-checking, type-parameter
 * and text queries are all passed on to the wrapped model type. Null is refused both in the
 * constructor and in the setter, so `Type` is never null after construction.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.JavaActions.CallActions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.JavaActions
{
	[ModelClass("JavaActions", "BasicParameterType")]
	public sealed class BasicParameterType : ParameterType
	{
		private readonly UndoAware<MxType> _type;

		[ModelProperty("Type", RetentionType.Always)]
		public MxType Type
		{
			get
			{
				return this._type.Value;
			}
			set
			{
				bool flag = value == null;
				if (flag)
				{
					// The old type is not detached here; only the new value's container is set.
					throw new ArgumentNullException("value");
				}
				this._type.Value = value;
				value.Container = this;
			}
		}

		public override MxType GetMxType()
		{
			return this.Type;
		}

		public override string ToString()
		{
			return this.Type.ToString();
		}

		public override TypeParameter GetTypeParameter()
		{
			return this.Type.GetTypeParameter();
		}

		public override Result CheckType(DataType actualType)
		{
			return this.Type.CheckType(actualType);
		}

		public override JavaActionParameterValue CreateValue()
		{
			// A new value starts with both constructor arguments null, so no argument is chosen
			// yet.
			return new BasicJavaActionParameterValue(null, null);
		}

		public BasicParameterType(JavaActionParameter container, [NotNull] MxType type) : base(container)
		{
			bool flag = type == null;
			if (flag)
			{
				throw new ArgumentNullException("type");
			}
			this._type = new UndoAware<MxType>(this, type);
			// The container link is set through the undo manager here, while the setter above
			// assigns it directly.
			UndoManager.JustDo<IDocumentObject>(this, delegate
			{
				this.Type.Container = this;
				return this;
			});
		}

		[UsedImplicitly]
		private BasicParameterType(JavaActionParameter container) : this(container, new StringType(null))
		{
		}
	}
}
