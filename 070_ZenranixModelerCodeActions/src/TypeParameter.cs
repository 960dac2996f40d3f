/*
 * A named type parameter belonging to a code action. Rename hands the renamer the old and new
 * names, the names of every type parameter in the container, and a callback that sets Name; the
 * renamer's result is returned. ObsoleteRename fetches the renamer from the service locator
 * instead. Check validates the name and warns when the containing code action reports the
 * parameter as unused.
 */
using System;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeActions
{
    [SelectableElement]
	[ModelClass("CodeActions", "TypeParameter", SdkName = "CodeActions$TypeParameter", OldQualifiedNames = new [] {"JavaActions$TypeParameter"})]
    public sealed class TypeParameter : DocumentObject<ICodeAction>, ICheckable
    {
        public const string DEFAULT_NAME = "";

        // Rename and Check share this strict config, so a name accepted by one is judged by the
        // same rules in the other.
        private static readonly NameConfig nameConfig = NameConfig.Strict;

	    private readonly UndoAware<string> _name;

	    public bool Rename(IRenamer renamer, ActionMode mode, string newName)
	    {
		    string oldName = Name;
		    return renamer.Rename(
				GetProject(),
			    mode,
			    this,
			    nameConfig,
			    oldName,
			    newName,
			    Container.TypeParameters.Select((TypeParameter p) => p.Name),
			    () => { Name = newName; });
	    }

	    public bool ObsoleteRename(ActionMode mode, string newName)
	    {
		    return Rename(Utility.DIContainer.ServiceLocator.ObsoleteResolve<IRenamer>(), mode, newName);
	    }

	    public override string ToString()
	    {
		    return Internationalization.Localizations.I18n("Type parameter '{0}'", Name);
	    }

	    public void Check(IProblems problems)
	    {
		    // The name is checked within the scope of the containing code action.
		    problems.CheckName(nameConfig, Container, Name);
		    if (!IsUsed())
		    {
			    problems.AddWarning(ProblemDescriptions.CW0212__TYPE_PARAMETER_NOT_USED)
						.At(this);
		    }
	    }

	    public bool IsUsed()
	    {
		    return Container.IsTypeParameterUsed(this);
	    }

	    public TypeParameter(ICodeAction container, string name) : base(container)
	    {
		    _name = new UndoAware<string>(this, name);
	    }

        // Used where no name is given; it starts with DEFAULT_NAME until Name is set.
        [UsedImplicitly]
        private TypeParameter(ICodeAction container)
                : this(container, DEFAULT_NAME)
        {
        }

	    [ModelProperty("Name", RetentionType.Internal, SdkName = "name", IsPublic = true)]
	    public string Name
	    {
		    get => _name.Value;
		    set => _name.Value = value;
	    }
    }
}
