/*
 * Defines a snippet parameter and the identifier that locates it. A SnippetParameter keeps its
 * name and stored type in undo-aware fields and exposes that type as a DataType, converting to and
 * from DataTypeStorage. It is always required. Check validates the name against widget naming
 * rules and then requires the type to be known and compatible with the object kind.
 * SnippetParameterIdentifier pairs the owning snippet's identifier with the parameter name and
 * resolves it among that snippet's Parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataTypes;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Snippets;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.ModelSDK.Structures;

namespace Zenranix.Modeler.WebUI.Pages;

[ModelClass("Forms", "SnippetParameter", SdkName = "Pages$SnippetParameter")]
public sealed class SnippetParameter : DocumentObject<Snippet>, ICheckable, IFormParameter, ICallableDocumentParameter, INamedElement, INamedDocumentObject, IFormsElement
{
    public const string DEFAULT_NAME = "";

    /// <summary>
    /// Object is the only allowed kind; Check widens it through DataType.GetCompatibleKinds.
    /// </summary>
    public IEnumerable<DataTypeKind> GetAllowedParameterTypes()
    {
        yield return DataTypeKind.Object;
    }

    [ModelProperty("Name", RetentionType.String, SdkName = "name", IsPublic = true)]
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

    /// <summary>
    /// Private, yet persisted through ModelProperty; the setter makes this parameter the container
    /// of each new storage object.
    /// </summary>
    [ModelProperty("ParameterType", RetentionType.Model, SdkName = "parameterType", IsPublic = true)]
    private DataTypeStorage ParameterTypeStorage
    {
        get
        {
            return _parameterType.Value;
        }
        set
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            _parameterType.Value = value;
            value.Container = this;
        }
    }

    IFormsElementContainer IFormsElement.Container
    {
        get
        {
            return base.Container;
        }
        set
        {
            // Only a Snippet can be assigned; any other container type makes the cast throw.
            base.Container = (Snippet)value;
        }
    }

    public DataType Type
    {
        get
        {
            return ParameterTypeStorage.ToDataType();
        }
        set
        {
            // FromDataType builds new storage from the current one, and the assignment goes
            // through ParameterTypeStorage so the new object gets this parameter as its container.
            ParameterTypeStorage = ParameterTypeStorage.FromDataType(value);
        }
    }

    public bool IsRequired => true;

    string INamedElement.GetNamePrefix()
    {
        // The prefix comes from the type description, with dashes turned into spaces and CamelCase
        // applied to the result.
        return Description.Type(this).Replace("-", " ").CamelCase();
    }

    /// <summary>
    /// Checks if the document object object is valid.
    /// </summary>
    /// <param name="problems">Holder of found problems. Should not be null.</param>
    public void Check(IProblems problems)
    {
        problems.CheckName(Widget.NameConfig, this, Name);
        // An unknown type reports CE0170 and skips the kind check; otherwise CE0046 is raised when
        // Type.Kind is outside every kind compatible with an allowed kind.
        if (Type.IsUnknown)
        {
            problems.AddError(ProblemDescriptions.CE0170__UNSPECIFIED_DATA_TYPE).At(this);
        }
        else if (!(from k in GetAllowedParameterTypes()
                   from kk in DataType.GetCompatibleKinds(k)
                   select kk).Contains<DataTypeKind>(Type.Kind))
        {
            problems.AddError(ProblemDescriptions.CE0046__INVALID_DATA_TYPE(Type.ToString())).At(this);
        }
    }

    public Identifier Identifier
    {
        get
        {
            // A new identifier is built on each access from the current Name, so renaming the
            // parameter changes it.
            return new SnippetParameterIdentifier(base.Container.Identifier, Name);
        }
    }

    ICallableForm IFormParameter.Form
    {
        get
        {
            return base.Container;
        }
    }

    private readonly UndoAware<string> _name;
    private readonly UndoAware<DataTypeStorage> _parameterType;

    public SnippetParameter(Snippet container)
        : base(container)
    {
        _name = new UndoAware<string>(this, "");
        // A new parameter starts with UnknownType and therefore fails Check with CE0170 until Type
        // is set.
        _parameterType = new UndoAware<DataTypeStorage>(this, new UnknownType(this));
    }
}

public class SnippetParameterIdentifier : IdentifierWithParent<SnippetParameterIdentifier, SnippetParameter, Snippet>
{
    [FromStorage]
    public static SnippetParameterIdentifier FromString(string text)
    {
        // Parsing is left to the generic base, which is given the parent identifier types in
        // order, module first and then snippet.
        return FromString<SnippetParameterIdentifier>(text, typeof(ModuleIdentifier), typeof(SnippetIdentifier));
    }

    public SnippetParameterIdentifier(SnippetIdentifier snippetIdentifier, string parameterName)
        : base(snippetIdentifier, parameterName)
    {
    }

    /// <summary>
    /// Names resolve only among the sibling parameters of the same snippet.
    /// </summary>
    protected override IEnumerable<SnippetParameter> GetObjectsInSameScope(Snippet parent)
    {
        return parent.Parameters;
    }
}
