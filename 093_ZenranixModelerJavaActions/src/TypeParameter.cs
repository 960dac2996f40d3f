/*
 * Represents a named type parameter of a Java action. Its name lives in an undo-aware field and is
 * changed through Rename, which compares it with the names of the action's type parameters. Check
 * validates the name and warns when neither a parameter nor the return type refers to it.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.JavaActions
{
	[FocusObject]
	[ModelClassAttribute("JavaActions", "TypeParameter")]
	public sealed class TypeParameter: DocumentObject<JavaAction>, ICheckable, INamedDocumentObject
	{
		public const string DEFAULT_NAME = "";

		public bool Rename(ActionMode mode, string newName)
		{
			var currentName = Name;
			// The renamer gets the names of all the container's type parameters to compare
			// against, and a callback that applies the new name.
			return new Renamer(GetProject(), null).Rename(mode, this, nameConfig, currentName, newName, Container.TypeParameters.Select(p => p.Name), () => Name = newName);
		}

		public override string ToString()
		{
			return string.Format("Type parameter '{0}'", Name);
		}
		
		public void Check(IProblemsInfo problems)
		{
			ProblemsUtil.CheckName(problems, nameConfig, Container, Name);
			if (!IsUsed())
				problems.AddWarning("Type parameter is not used.").At(this);
		}

		public bool IsUsed()
		{
			return IsUsedByParameters() || IsUsedByReturnType();
		}
		
		public bool IsUsedByParameters()
		{
			// Use is detected by identity: a parameter counts only when its type's
			// GetTypeParameter returns this very instance, as a list with this parameter as its
			// element does.
			return Container.Parameters.Any(p => p.Type.GetTypeParameter() == this);
		}
		
		private bool IsUsedByReturnType()
		{
			return Container.ReturnType.GetTypeParameter() == this;
		}
		
		public TypeParameter(JavaAction container, string name): base(container)
		{
			_name = new UndoAware<string>(this, name);
		}

		[UsedImplicitlyAttribute]
		private TypeParameter(JavaAction container): this(container, DEFAULT_NAME)
		{
		}

		private static readonly NameConfig nameConfig = NameConfig.Strict;

		private readonly UndoAware<string> _name;

		[ModelProperty("Name", RetentionType.Display)]
		public string Name
		{
			get
			{
				return _name.Value;
			}
			set
			{
				_name.Value = value;
			}
		}
	}
}
