/*
 * Describes one add-document menu entry: a caption, an optional icon and a category that defaults
 * to "Resources".
 */
using System;
using Eto.Drawing;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.Document;

public sealed record AddDocumentMenuItem(string DocumentTypeCaption, Image? Icon = null, string? Category = "Resources")
{
    /// <summary>
    /// The default factory returns null for every folder.
    /// </summary>
    public Func<IFolderBase, IDocument?> TryCreateDocument { get; init; } = _ => null;
}
