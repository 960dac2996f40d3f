using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows.ExposedActions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeActions
{
	/// <summary>
	/// Base of the user-defined code action documents (Java actions, JavaScript actions): the
	/// parameters, type parameters and return type, the source file of the action and its
	/// exposure as a flow toolbox action. Subclasses say how parameters are made and where the
	/// file lives.
	/// </summary>
	[ModelClass("CodeActions", "CodeAction", SdkName = "CodeActions$CodeAction")]
	public abstract class CodeAction : NamedDocument, ICodeAction
	{
		public const string DEFAULT_RETURN_NAME = "ReturnValueName";

		private readonly UndoAwareList<TypeParameter> typeParameters;
		private readonly UndoAwareList<ICodeActionParameter> parameters;
		private readonly UndoAware<MxType> _returnType;
		private readonly UndoAware<string> _returnName;
		private readonly UndoAware<MicroflowActionInfo> _microflowActionInfo;

		protected CodeAction(IFolder container, string name) : base(container, name)
		{
			typeParameters = new UndoAwareList<TypeParameter>(this);
			parameters = new UndoAwareList<ICodeActionParameter>(this);
			// A new action returns a boolean, like a freshly created action in the editor.
			_returnType = new UndoAware<MxType>(this, new BooleanType(this));
			_returnName = new UndoAware<string>(this, DEFAULT_RETURN_NAME);
			_microflowActionInfo = new UndoAware<MicroflowActionInfo>(this, null);
		}

		[ModelProperty("TypeParameters", RetentionType.Default, SdkName = "typeParameters", IsPublic = true)]
		public IList<TypeParameter> TypeParameters => typeParameters;

		[ModelProperty("Parameters", RetentionType.Default, SdkName = "parameters", IsPublic = true)]
		public IList<ICodeActionParameter> Parameters => parameters;

		[ModelProperty("ActionReturnType", RetentionType.Default, SdkName = "actionReturnType", IsPublic = true)]
		public MxType ReturnType
		{
			get => _returnType.Value;
			set
			{
				_returnType.Value = value;
				// The type belongs to this document from now on.
				if (value != null)
					value.Container = this;
			}
		}

		[ModelProperty("ReturnName", RetentionType.Default, SdkName = "actionDefaultReturnName", IsPublic = true)]
		public string ReturnName
		{
			get => _returnName.Value;
			set => _returnName.Value = value;
		}

		[ModelProperty("MicroflowActionInfo", RetentionType.Default, SdkName = "microflowActionInfo", IsPublic = true, Optional = true)]
		public MicroflowActionInfo MicroflowActionInfo
		{
			get => _microflowActionInfo.Value;
			set => _microflowActionInfo.Value = value;
		}

		public bool IsExposedAsMicroflowAction => MicroflowActionInfo != null;

		/// <summary>
		/// The distinct non-empty categories of the parameters, in parameter order.
		/// </summary>
		public IReadOnlyList<string> ParameterCategories =>
			Parameters.Select(p => p.Category).Where(c => !string.IsNullOrEmpty(c)).Distinct().ToList();

		public abstract ICodeActionParameter CreateParameter();

		public abstract bool AllParametersCanBeOptional();

		/// <summary>
		/// The file extension of the action's source file, with its dot.
		/// </summary>
		public abstract string GetFileExtension();

		/// <summary>
		/// The source file of the action with the given name in the given module, relative to the
		/// project directory.
		/// </summary>
		protected abstract string GetRelativeFilePath(IModule module, string name);

		public string GetAbsoluteFilePath(IModule module = null, string name = null)
		{
			return GetProject().ToAbsolutePath(GetRelativeFilePath(module ?? GetModule(), name ?? Name));
		}

		/// <summary>
		/// Names are "T", "T2", "T3"... the first one not taken by another type parameter.
		/// </summary>
		public TypeParameter CreateTypeParameter()
		{
			var existingNames = new HashSet<string>(TypeParameters.Select(p => p.Name));
			var name = "T";
			for (var i = 2; existingNames.Contains(name); i++)
				name = "T" + i;
			return new TypeParameter(this, name);
		}

		public bool IsTypeParameterUsed(TypeParameter typeParameter)
		{
			return Parameters.Any(p => p.Type != null && p.Type.GetTypeParameter() == typeParameter)
				|| (ReturnType != null && ReturnType.GetTypeParameter() == typeParameter);
		}

		public override void Check(IProblems problems)
		{
			base.Check(problems);
			foreach (var typeParameter in TypeParameters)
				typeParameter.Check(problems);
		}
	}
}
