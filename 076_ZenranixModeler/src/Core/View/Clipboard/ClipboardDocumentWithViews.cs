using Zenranix.Modeler.Common;
using System;

namespace Zenranix.Modeler.Core.View.Clipboard;

/// <summary>
/// Represents a document and the views that are bound to the element in the document
/// </summary>
public record ClipboardDocumentWithViews(IDocument Document, Guid[] ElementIDs);
