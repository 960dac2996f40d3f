/*
 * Holds a JSON snippet as text together with the element tree parsed from it; both are undoable.
 * RefreshElements reparses the snippet and replaces the single root element. It carries custom
 * exposed names over from the old tree by matching element paths. Check reports only the first
 * parse problem. The other check methods let callers find invalid or duplicate custom names and
 * detect whether the tree or the text layout has drifted from the snippet.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.IntegrationOverview;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.ModelSDK.Structures;
using Newtonsoft.Json.Linq;
using Zenranix.Modeler.Integration.JsonSchema;

namespace Zenranix.Modeler.Integration;

[ModelClass("JsonStructures", "JsonStructure", SdkName = "JsonStructures$JsonStructure")]
public sealed class JsonStructure : MxSchema
{
    private readonly UndoAware<string> _jsonSnippet;
    private readonly UndoAwareList<Element> elements;

    /// <summary>
    /// This constructor builds a structure with an empty name and does not parse the snippet.
    /// </summary>
    [UsedImplicitly]
    private JsonStructure(IFolder container) : this(container, "")
    {
    }

    private JsonStructure(IFolder container, string name) : base(container, name)
    {
        // Every structure starts from the empty JSON object "{}".
        _jsonSnippet = new UndoAware<string>(this, "{}");
        elements = new UndoAwareList<Element>(this);
    }

    public JsonStructure(IFolder container, string name, bool init = true) : this(container, name)
    {
        if (false == init)
            return;

        // Here the snippet is still "{}", so this creates the initial root element. Passing init
        // as false skips this step.
        RefreshElements();
    }


    [ModelProperty("JsonSnippet", RetentionType.Required, SdkName = "jsonSnippet")]
    public string JsonSnippet
    {
        get => _jsonSnippet.Value;
        set => _jsonSnippet.Value = value;
    }

    [ModelProperty("Elements", RetentionType.Optional, SdkName = "elements")]
    public IList<Element> Elements => elements;

    [Browsable(false)]
    public JsonStructureIdentifier Identifier => new JsonStructureIdentifier(GetModule().Identifier, Name);

    /// <summary>
    /// The root is the first element. It is null when the list is empty or the first element is not
    /// an IJsonElement.
    /// </summary>
    public IJsonElement RootElement => Elements.FirstOrDefault() as IJsonElement;

    public bool ValidateJsonSnippet(List<ProblemDescription> messages)
    {
        // Returns true when the snippet parses. On failure, the single parse message is appended
        // to messages.
        var couldNotReadElementInformation = !JsonElementFactory.TryReadJsonString(JsonSnippet, out ProblemDescription message);
        if (couldNotReadElementInformation)
            messages.Add(message);
        return false == couldNotReadElementInformation;
    }

    public void FormatJson()
    {
        JsonSnippet = JsonFormatter.Beautify(JsonSnippet);
    }

    public override void Check(IProblems problems)
    {
        base.Check(problems);
        var jsonMessages = new List<ProblemDescription>();
        if (false == ValidateJsonSnippet(jsonMessages))
        {
            // Only the first parse message is reported.
            problems.AddError(jsonMessages.First()).At(this);
        }
    }

    public override string GetHelpPageName() => "json-structures";

    public void RefreshElements()
    {
        // An unparsable snippet leaves the existing elements untouched.
        if (!JsonElementFactory.TryReadJsonString(JsonSnippet, out JsonElement jsonElement))
            return;

        // The old root must be captured before Clear, because RootElement reads from Elements.
        var oldRootElement = RootElement;
        Elements.Clear();
        Elements.Add(jsonElement);
        // Example: if the old tree exposed path root/name as FullName, the new element at that
        // path gets FullName again. Elements at new paths keep their parsed names.
        MigrateExposedNames(RootElement, oldRootElement);
    }

    private void MigrateExposedNames(IJsonElement jsonElement, IJsonElement oldRootElement)
    {
        if (oldRootElement == null)
            return;
        // Every lookup starts at the old root and searches by the new element's path.
        var oldExposedElement = ElementUtil.FindElement(oldRootElement, jsonElement.Path);
        if (oldExposedElement != null)
            jsonElement.ExposedName = oldExposedElement.ExposedName;
        foreach (var element in jsonElement.CachedChildren)
            MigrateExposedNames((IJsonElement) element, oldRootElement);
    }

    public void CheckInvalidExposedNames(IList<string> messages)
    {
        if (RootElement == null)
            return;
        // Walks depth-first with an explicit stack and visits every element, the root included.
        var children = new Stack<IElement>();
        children.Push(RootElement);
        while (children.Any())
        {
            var element = children.Pop();
            if (NameUtil.IsValidName(NameConfig.StrictMaxLength255, element.ExposedName).Failed)
                messages.Add($"JSON element '{element.Path.ToDisplayString()}' has an invalid custom name '{element.ExposedName}'. Custom name should start with a letter or underscore followed by either letters, digits or underscores.");
            foreach (var child in element.CachedChildren)
                children.Push(child);
        }
    }

    public void CheckDuplicateExposedNames(IList<string> messages)
    {
        if (RootElement == null)
            return;
        var children = new Stack<IElement>();
        children.Push(RootElement);
        while (children.Any())
        {
            var element = children.Pop();
            // Only objects are checked, since only their children are properties. Each duplicated
            // custom name is reported once per object. For example, children a, a, b give one
            // message for 'a'.
            if (element.ElementType == ElementType.Object)
                foreach (var group in element.CachedChildren
                             .GroupBy(child => child.ExposedName)
                             .Where(group => group.Count() > 1))
                    messages.Add($"JSON object '{element.Path.ToDisplayString()}' contains multiple properties with custom name '{group.Key}'.");
            foreach (var child in element.CachedChildren)
                children.Push(child);
        }
    }

    public bool CheckSnippetConsistency()
    {
        // A missing tree and an unparsable snippet both count as inconsistent.
        if (RootElement == null)
            return false;

        if (!JsonElementFactory.TryReadJsonString(JsonSnippet, out JsonElement snippetElement))
            return false;

        // Consistent means the current tree and a fresh parse of the snippet print identically.
        return RootElement.FormattedPrint == snippetElement.FormattedPrint;
    }

    public bool CheckSnippetNeedsFormat()
    {
        // True when the snippet is not already in the beautified layout that FormatJson produces.
        return !JsonFormatter.IsBeautified(JsonSnippet);
    }
}
