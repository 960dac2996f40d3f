/*
 * Holds the ordered list of form-data parts of a request and forwards variable renaming, variable
 * collection and post-processing to each part.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Integration;

[ModelClass("Microflows", "FormDataRequestHandling", SdkName = "Microflows$FormDataRequestHandling", IndependentProperties = true)]
public sealed class FormDataRequestHandling : RequestHandling {
    private readonly UndoAwareList<FormDataPart> parts;

    public override void RenameVariable(string oldName, string newName) => this.parts.ForEach(p => p.RenameVariable(oldName, newName));

    /// <summary>
    /// Concatenates each part's variables in list order and keeps duplicates.
    /// </summary>
    public override void CollectVariableUsages(List<string> usages) => usages.AddRange(this.parts.SelectMany(p => p.GetUsedVariables()));

    /// <summary>
    /// Adds no problems, and this method does not visit the parts.
    /// </summary>
    public override void Check(IProblems problems) {
    }

    /// <summary>
    /// Post-processes each part in list order, and each part in turn handles its value and its
    /// header entries.
    /// </summary>
    public override void PostProcess() => this.parts.ForEach(p => p.PostProcess());

    public FormDataRequestHandling(MicroflowAction container)
        : base(container) {
        this.parts = new UndoAwareList<FormDataPart>(this);
    }

    [ModelProperty("Parts", RetentionType.Memory, SdkName = "parts", Mergeable = true)]
    public IList<FormDataPart> Parts => this.parts;
}
