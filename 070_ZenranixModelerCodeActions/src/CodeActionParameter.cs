using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeActions
{
	/// <summary>
	/// Base of the parameters of code actions: a name unique within the action, a parameter type,
	/// and the description, category and required flag shown where the action is called.
	/// </summary>
	[ModelClass("CodeActions", "CodeActionParameter", SdkName = "CodeActions$CodeActionParameter")]
	public abstract class CodeActionParameter : DocumentObject<ICodeAction>, ICodeActionParameter
	{
		private readonly UndoAware<string> _name;
		private readonly UndoAware<ParameterType> _type;
		private readonly UndoAware<string> _description;
		private readonly UndoAware<string> _category;
		private readonly UndoAware<bool> _isRequired;

		protected CodeActionParameter(ICodeAction container, string name, [NotNull] ParameterType type) : base(container)
		{
			_name = new UndoAware<string>(this, name);
			_type = new UndoAware<ParameterType>(this, type);
			_description = new UndoAware<string>(this, "");
			_category = new UndoAware<string>(this, "");
			_isRequired = new UndoAware<bool>(this, true);
			// Outside the undo history: the type belongs to this parameter from the start.
			if (type != null)
				UndoManager.JustDo(this, () => type.Container = this);
		}

		/// <summary>
		/// The rules a parameter name must follow.
		/// </summary>
		public virtual NameConfig NameConfig => NameConfig.Strict;

		[ModelProperty("Name", RetentionType.Internal, SdkName = "name", IsPublic = true)]
		public string Name
		{
			get => _name.Value;
			set => _name.Value = value;
		}

		[ModelProperty("ParameterType", RetentionType.Internal, SdkName = "parameterType", IsPublic = true)]
		public ParameterType Type
		{
			get => _type.Value;
			set
			{
				_type.Value = value;
				if (value != null)
					value.Container = this;
			}
		}

		[ModelProperty("Description", RetentionType.Internal, SdkName = "description", IsPublic = true)]
		public string Description
		{
			get => _description.Value;
			set => _description.Value = value;
		}

		[ModelProperty("Category", RetentionType.Internal, SdkName = "category", IsPublic = true)]
		public string Category
		{
			get => _category.Value;
			set => _category.Value = value;
		}

		[ModelProperty("IsRequired", RetentionType.Internal, SdkName = "isRequired", IsPublic = true)]
		public bool IsRequired
		{
			get => _isRequired.Value;
			set => _isRequired.Value = value;
		}

		public string TypeAsString => Type?.ToString() ?? "";

		public Identifier Identifier => GetIdentifier();

		protected abstract Identifier GetIdentifier();

		public bool Rename(IRenamer renamer, ActionMode mode, string newName)
		{
			// The names of all parameters of the action, this one's included, are given so the
			// renamer can detect clashes; the name itself is only set through the callback.
			return renamer.Rename(
				GetProject(),
				mode,
				this,
				NameConfig,
				Name,
				newName,
				Container.Parameters.Select(p => p.Name),
				() => { Name = newName; });
		}

		public bool ObsoleteRename(ActionMode mode, string newName)
		{
			return Rename(Utility.DIContainer.ServiceLocator.ObsoleteResolve<IRenamer>(), mode, newName);
		}
	}
}
