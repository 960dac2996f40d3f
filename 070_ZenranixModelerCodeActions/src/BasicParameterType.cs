using System;
using Zenranix.Common;
using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeActions
{
	/// <summary>
	/// A parameter whose argument is an expression of one MxType.
	/// </summary>
	[ModelClass("CodeActions", "BasicParameterType", SdkName = "CodeActions$BasicParameterType", OldQualifiedNames = new[] { "JavaActions$BasicParameterType" })]
	public sealed class BasicParameterType : ParameterType
	{
		private readonly UndoAware<MxType> _type;

		public BasicParameterType(ICodeActionParameter container = null, [NotNull] MxType type = null) : base(container)
		{
			if (type == null)
				throw new ArgumentNullException(nameof(type));
			_type = new UndoAware<MxType>(this, type);
			// Outside the undo history: the new type belongs to this object from the start.
			UndoManager.JustDo(this, () => Type.Container = this);
		}

		/// <summary>
		/// Used when loading stored models; a string type until the stored Type is read.
		/// </summary>
		[UsedImplicitly]
		private BasicParameterType(ICodeActionParameter container) : this(container, new StringType(null))
		{
		}

		[ModelProperty("Type", RetentionType.Always, SdkName = "type", IsPublic = true)]
		public MxType Type
		{
			get => _type.Value;
			set
			{
				_type.Value = value ?? throw new ArgumentNullException(nameof(value));
				value.Container = this;
			}
		}

		public override MxType GetMxType()
		{
			return Type;
		}

		public override TypeParameter GetTypeParameter()
		{
			return Type.GetTypeParameter();
		}

		public override ICodeActionParameterValue CreateValue()
		{
			// A call-site value with no argument chosen yet.
			return new BasicCodeActionParameterValue(null, null);
		}

		public override string ToString()
		{
			return Type.ToString();
		}
	}
}
