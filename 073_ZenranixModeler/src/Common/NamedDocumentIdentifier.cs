/*
 * Base for identifiers of documents that sit directly inside a module, so every chain is exactly a
 * module followed by a document name. It parses such identifiers from "Module.Document" text and
 * looks up candidates among the module's documents of type TType. It also reports the resolved
 * document itself as the identifier's document.
 */
namespace Zenranix.Modeler.Common;

using System.Collections.Generic;

using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

/// <summary>
/// An identifier for an <see cref="INamedDocument" />.<br />
/// Can only be used in the same <see cref="IDocumentProvider" />.
/// </summary>
public abstract class NamedDocumentIdentifier<TIdentifier, TType> : IdentifierWithParent<TIdentifier, TType, IModule>, INamedDocumentIdentifier where TIdentifier : IdentifierWithParent<TIdentifier, TType, IModule> where TType : class, INamedDocument, INamedObject
{
    protected NamedDocumentIdentifier(ModuleIdentifier parentId, string name) : base(parentId, name)
    {
    }

    [FromStorage]
    public static TIdentifier FromString(string text)
    {
        // Because there is one parent type, the text must have exactly two dot-separated parts,
        // e.g. "Mod.Orders". More or fewer parts throw FormatException, and empty text gives null.
        return FromString<TIdentifier>(text, typeof(ModuleIdentifier));
    }

    protected override IEnumerable<TType> GetObjectsInSameScope(IModule parent)
    {
        // Candidates are the module's documents requested as TType, not every document in the
        // module.
        return parent.GetDocuments<TType>(false);
    }

    public INamedDocument ResolveAsDocument(IHasContext context)
    {
        return this.Resolve(context);
    }

    public override Result<IDocument> GetDocument(IHasContext context)
    {
        // Unlike the parent-based default, the document here is the resolved object itself. If it
        // cannot be resolved, the result is a failure rather than null.
        return Result.IfNotNull((IDocument)ResolveAsDocument(context), Localizations.NotI18n("Document could not be resolved"));
    }
}
