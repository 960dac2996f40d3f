/*
 * Models one named part of a form-data request body: a key, an optional value expression and a
 * list of HTTP header entries. Renaming, variable collection and post-processing each handle the
 * value first and then every header entry. Check validates the key, the value and the value's
 * type, and then each header entry. The value's expression context takes scope variables from the
 * enclosing request handling's container and judges types with CheckValueType, so the context and
 * Check apply the same type rule.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration;

[ModelClass("Microflows", "FormDataPart", SdkName = "Microflows$FormDataPart", IndependentProperties = true)]
public sealed class FormDataPart : DocumentObject<FormDataRequestHandling>, ICheckable, IHasHttpHeaderEntries, IHasUsages {
    /// <summary>
    /// An empty default key, which Check reports as an error until a real key is set.
    /// </summary>
    public const string DEFAULT_KEY = "";

    private readonly UndoAware<string> _key;
    private readonly UndoAware<MicroflowExpression> _value;
    private readonly UndoAwareList<HttpHeaderEntry> headerEntries;

    public MicroflowExpressionContext Context => new MicroflowExpressionContext(this, this.ScopeVariables, CheckValueType);

    /// <summary>
    /// Scope variables come from two levels up: the container of the request handling that owns
    /// this part.
    /// </summary>
    public IList<Variable> ScopeVariables => Container.Container.ScopeVariables;

    [ModelProperty("Key", RetentionType.Memory, SdkName = "key")]
    public string Key {
        get { return _key.Value; }
        set { _key.Value = value; }
    }

    [ModelProperty("Value", RetentionType.Memory, SdkName = "value", Optional = true)]
    public MicroflowExpression Value {
        get { return _value.Value; }
        set { _value.Value = value; }
    }

    [ModelProperty("HeaderEntries", RetentionType.Memory, SdkName = "headerEntries", Mergeable = true)]
    public IList<HttpHeaderEntry> HeaderEntries => headerEntries;

    internal void RenameVariable(string oldName, string newName) {
        Value = Value?.RenameVariable(oldName, newName);

        foreach (HttpHeaderEntry entry in HeaderEntries)
            entry.RenameVariable(oldName, newName);
    }

    /// <summary>
    /// Yields the value's referred variables first, then those of each header entry in order. Names
    /// that appear in both are not removed.
    /// </summary>
    internal IEnumerable<string> GetUsedVariables() {
        if (Value != null) {
            foreach (string variableName in Value.GetReferredVariables())
                yield return variableName;
        }

        foreach (string variableName in this.HeaderEntries.SelectMany(entry => entry.GetReferredVariables()))
            yield return variableName;
    }

    public void Check(IProblems problems) {
        if (string.IsNullOrEmpty(Key)) {
            problems.AddError(ProblemDescriptions.CE6010__KEY_CANNOT_BE_EMPTY).At(this, "Request part");
        }

        if (Value == null) {
            problems.AddError(ProblemDescriptions.CE5112__PLEASE_SPECIFY_VALUE).At(this, "Request part '" + this.Key + "'");
        } else {
            this.Value.Check(this, problems, "Value");

            // The type is computed in this part's own context. A value whose type is neither
            // primitive nor usable as a file document object produces CE1600.
            Option<ProblemDescription> problem = CheckValueType(this.Value.GetExpressionType(this.Context));
            if (problem.HasValue)
                problems.AddError(problem.Value).At(this, "Request part");
        }

        foreach (HttpHeaderEntry entry in this.HeaderEntries)
            entry.Check(problems);
    }

    /// <summary>
    /// Any primitive type passes, as does any type usable as an object of the system module's file
    /// document type. Everything else returns CE1600 with the type's text.
    /// </summary>
    private Option<ProblemDescription> CheckValueType(DataType dataType) {
        if (!dataType.IsPrimitive && !dataType.CanBeUsedAs(this.Context, DataType.Object(SystemModule.FileDocumentId)))
            return Option.Some(ProblemDescriptions.CE1600__THE_VALUE_IS_OF_TYPE_WHICH_IS_NOT_SUPPORTED(dataType.ToString()));

        return Option.None;
    }

    public void PostProcess() {
        if (this.Value != null)
            this.Value.PostProcess(this.Context);

        this.HeaderEntries.ForEach(h => h.Postprocess());
    }

    public FormDataPart(FormDataRequestHandling container)
        : base(container) {
        _key = new UndoAware<string>(this, DEFAULT_KEY);
        _value = new UndoAware<MicroflowExpression>(this, null);
        headerEntries = new UndoAwareList<HttpHeaderEntry>(this);
    }

    public void CollectUsages(AddUsageCallback addUsage) {
        Value?.CollectUsages(addUsage, this, "Value");
    }
}
