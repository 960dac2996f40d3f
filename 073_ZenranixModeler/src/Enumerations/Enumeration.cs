/*
 * Defines the Enumeration document, its document type and the interfaces used to build
 * enumerations from a remote schema. The document type turns a module and a name into an
 * EnumerationIdentifier, and Enumeration.Identifier is derived through it on every read. An
 * enumeration owns an ordered list of EnumerationValue objects: adding a value makes the
 * enumeration its container, and the move methods reorder the list in place. Check reports an
 * empty list, runs each value's own check, and flags names that collide without regard to case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using UsedImplicitlyAttribute = Zenranix.Common.UsedImplicitlyAttribute;
using SchemaEnumeration = Zenranix.Modeler.Integration.DataContract.Schema.IEnumeration;
using Zenranix.Common;

namespace Zenranix.Modeler.Enumerations;

[Service]
public class EnumerationDocumentType : NamedDocumentType<Enumeration>
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Usage", "MX2002:This expression should not be access through the generated '*Internals' interface, to be able to mock the expression in tests.", Justification = "Todo")]
    public override Internationalization.LocalizableString Name => (Internationalization.LocalizableString)"Enumeration";

    /// <summary>
    /// Combines the module's identifier with the document name; Enumeration.Identifier resolves
    /// through this method.
    /// </summary>
    public override Identifier CreateIdentifier(IModule module, string name)
    {
        return new EnumerationIdentifier(module.Identifier, name);
    }
}

public interface IExternalEnumerationCreatorFactory
{
    IExternalEnumerationCreator Create(RemoteEntitySourceDocument remoteEntitySourceDocument);
}

public interface IExternalEnumerationCreator
{
    EnumerationIdentifier? GetOrCreateEnumeration(EnumerationZenranixType enumType);
    Enumeration CreateEnumeration(SchemaEnumeration schemaEnumeration);
}

[ModelClass("Enumerations", "Enumeration", SdkName = "Enumerations$Enumeration")]
public sealed class Enumeration : NamedDocument, IEnumeration
{
    /// <summary>
    /// A plain list rather than UndoAware; its order is the order of the values, changed only by
    /// the add, remove and move methods.
    /// </summary>
    private readonly IList<EnumerationValue> values;
    private readonly UndoAware<RemoteEnumerationSource?> _remoteSource;

    public Enumeration(IFolder container, string name)
        : base(container, name)
    {
        values = new List<EnumerationValue>();
        _remoteSource = new UndoAware<RemoteEnumerationSource?>(this, null);
        _exportLevel = new UndoAware<ExportLevel>(this, ExportLevel.Hidden);
    }

    [UsedImplicitly]
    private Enumeration(IFolder container)
        : this(container, "")
    {
    }

    IEnumerable<IEnumerationValue> IEnumeration.Values => values;

    [ModelProperty("Values", RetentionType.Storage, SdkName = "values", Mergeable = true, IsPublic = true)]
    public IList<EnumerationValue> Values => values;

    [ModelProperty("RemoteSource", RetentionType.Model, SdkName = "remoteSource", Optional = true)]
    public RemoteEnumerationSource? RemoteSource
    {
        get => _remoteSource.Value;
        set
        {
            _remoteSource.Value = value;
            // A non-null source is re-parented to this enumeration; null simply clears the link.
            if (value != null) value.Container = this;
        }
    }

    private readonly UndoAware<ExportLevel> _exportLevel;

    /// <summary>
    /// Whether the enumeration is visible outside a protected module; hidden by default. Its values
    /// take theirs from here.
    /// </summary>
    [ModelProperty("ExportLevel", RetentionType.Normal, SdkName = "exportLevel")]
    public ExportLevel ExportLevel
    {
        get => _exportLevel.Value;
        set => _exportLevel.Value = value;
    }

    public string ValuesString
    {
        get
        {
            // Joins the escaped captions, not the names; for example, captions Red and Green give
            // "Red, Green", and an empty list gives "".
            IEnumerable<string> valueNames = values.Select(enumValue => enumValue.Caption);
            return String.Join(", ", valueNames);
        }
    }

    /// <summary>
    /// Rebuilt on every read from the current module and Name, so after a rename it yields the new
    /// identifier.
    /// </summary>
    public EnumerationIdentifier Identifier => (EnumerationIdentifier)DocumentType.CreateIdentifier(GetModule(), Name);

    internal void AddEnumValue(EnumerationValue enumValue)
    {
        values.Add(enumValue);
        // Setting Container after adding lets the value reach this enumeration, for example for
        // its export level and identifier.
        enumValue.Container = this;
    }

    internal void RemoveEnumValue(EnumerationValue enumValue)
    {
        // An absent value is ignored, because List.Remove just returns false.
        values.Remove(enumValue);
    }

    internal void MoveEnumValueUp(EnumerationValue enumValue)
    {
        // The value must be present and must not be first, or RemoveAt(-1) or Insert(-1) throws.
        // For example, moving C in [A, B, C] removes index 2, then inserts at 1, giving [A, C, B].
        int index = values.IndexOf(enumValue);
        values.RemoveAt(index);
        values.Insert(index - 1, enumValue);
    }

    internal void MoveEnumValueDown(EnumerationValue enumValue)
    {
        // The value must be present and must not be last, or the insert index passes the shortened
        // list's count and throws. For example, moving A in [A, B, C] gives [B, A, C].
        int index = values.IndexOf(enumValue);
        values.RemoveAt(index);
        values.Insert(index + 1, enumValue);
    }

    /// <summary> First enum value with given name. </summary>
    public IEnumerationValue? FindValue(string name)
    {
        // Uses an exact, case-sensitive match, unlike the case-insensitive duplicate test in
        // Check; returns null when nothing matches.
        return values.FirstOrDefault(value => value.Name == name);
    }

    public SchemaEnumeration? SchemaEnumeration => RemoteSource?.SchemaEnumeration;

    public override void Check(IProblems problems)
    {
        base.Check(problems);
        // An empty enumeration is an error, but checking goes on so that base and value problems
        // are still reported.
        if (values.Count == 0)
        {
            problems.AddError(ProblemDescriptions.CE0074__MISSING_ENUMERATION_VALUES).At(this);
        }

        var names = new List<string>();
        foreach (EnumerationValue value in values)
        {
            names.Add(value.Name);
            value.Check(problems);
        }

        // Compared with InvariantCultureIgnoreCase, so Red and red collide. One error is added for
        // the whole enumeration, however many duplicates exist.
        if (names.Duplicates(s => s, StringComparer.InvariantCultureIgnoreCase).Any())
        {
            problems.AddError(ProblemDescriptions.CE0075__DUPLICATE_ENUMERATION_VALUES).At(this);
        }
    }

    public override string GetHelpPageName() => "enumerations";
}
