/*
 * Maps one snippet parameter at a snippet call to a page variable. The main constructor stores the
 * parameter identifier and starts with a freshly built PageVariable, so Variable is never null.
 * The IIdentifier constructor then assigns the first available variable marked as default, if
 * there is one. CanUseVariable excludes every selection-based source and requires a type match.
 * ParameterId is reported as a usage.
 */
using System;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.WebUI.Forms;
using Zenranix.Modeler.WebUI.Forms.Documents.Snippets;
using Zenranix.ModelSDK.Structures;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Pages;

[ModelClass("Forms", "SnippetParameterMapping", SdkName = "Pages$SnippetParameterMapping")]
public sealed class SnippetParameterMapping : DocumentObject<SnippetCall>, IPageVariableMapping<SnippetParameter>, IPageVariableMapping, IPageVariableContainer, IDocumentObject, IUndoManagerProvider, IStorageObject, IHelpPageNameProvider, IHasContext, IElement, IHasUsages
{
    private SnippetParameterIdentifier parameterId;
    private readonly UndoAware<PageVariable> _variable;

    /// <summary>
    /// The cast throws if the identifier is not a SnippetParameterIdentifier.
    /// </summary>
    public SnippetParameterMapping(SnippetCall container, IIdentifier parameterId)
        : this(container, (SnippetParameterIdentifier)parameterId)
    {
        // When no available variable is marked default, the variable created by the main
        // constructor stays in place.
        PageVariable defaultVariable = PageVariable.GetAvailableFor(this).FirstOrDefault((PageVariable p) => p.IsDefault);
        if (defaultVariable != null)
        {
            Zenranix.Modeler.Undo.UndoManager.JustDo(this, () => Variable = defaultVariable);
        }
    }

    public bool ContainsPageVariable => true;

    public bool CanUseVariable(PageVariable variable)
    {
        PageVariableSource source = variable.Source;
        // Selection, MultiSelection and ContextSelection sources are always rejected; any other
        // source must also pass MatchesVariableType.
        return source != PageVariableSource.Selection && source != PageVariableSource.MultiSelection && source != PageVariableSource.ContextSelection && this.MatchesVariableType(variable);
    }

    Identifier<SnippetParameter> IPageVariableMapping<SnippetParameter>.ParameterId => ParameterId;

    IIdentifier IPageVariableMapping.ParameterId => ParameterId;

    [ModelProperty("Parameter", RetentionType.String, SdkName = "parameter")]
    public SnippetParameterIdentifier ParameterId
    {
        get
        {
            return parameterId;
        }
        private set
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            parameterId = value;
        }
    }

    [ModelProperty("Variable", RetentionType.Model, SdkName = "variable")]
    public PageVariable Variable
    {
        get
        {
            return _variable.Value;
        }
        set
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            // Assigning the variable also makes this mapping its container.
            _variable.Value = value;
            value.Container = this;
        }
    }

    public SnippetParameterMapping(SnippetCall container, [NotNull] SnippetParameterIdentifier parameterId)
        : base(container)
    {
        if (parameterId == null)
        {
            throw new ArgumentNullException("parameterId");
        }

        this.parameterId = parameterId;
        // The initial PageVariable gets null for its four leading arguments and noReference false.
        _variable = new UndoAware<PageVariable>(this, new PageVariable(this, null, null, null, null, noReference: false));
    }

    /// <summary>
    /// Private constructor marked UsedImplicitly; it parses a fixed identifier text so parameterId
    /// is non-null, and the private setter can replace it.
    /// </summary>
    [UsedImplicitly]
    private SnippetParameterMapping(SnippetCall container)
        : this(container, SnippetParameterIdentifier.FromString("i.am.fake"))
    {
    }

    public void CollectUsages(AddUsageCallback addUsage)
    {
        // The snippet parameter is reported under the label "Parameter".
        addUsage.Invoke(this, ParameterId, "Parameter");
    }
}
