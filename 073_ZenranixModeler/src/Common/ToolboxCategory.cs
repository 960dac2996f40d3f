/*
 * Holds the toolbox's structure: tabs per editor type, each tab with captioned categories, and
 * each category with tools. Both classes copy the given sequence into a read-only list when
 * constructed, so later changes to the caller's collection have no effect. Neither class can be
 * changed after construction.
 */
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Internationalization;
using System.Collections.Generic;
using System.Linq;
using System;
using Image = Eto.Drawing.Image;

namespace Zenranix.Modeler.Common;

public class ToolboxCategory : IToolboxElement
{
    public ToolboxCategory(LocalizableString caption, [NotNull] IEnumerable<ToolboxTool> tools)
    {
        // Checks the caption through ValidateMore before anything is stored.
        Zenranix.Modeler.Internationalization.ValidateMore.LocalizableStringArgument(caption, "caption");

        Caption = caption;
        Tools = tools.ToList().AsReadOnly();
    }

    public LocalizableString  Caption    { get; }
    public IReadOnlyCollection<ToolboxTool> Tools { get; }
}

public class ToolboxTab
{
    public ToolboxEditorType  EditorType { get; }
    public LocalizableString  Caption    { get; }
    public IReadOnlyCollection<ToolboxCategory> Categories { get; }
    /// <summary>
    /// Defaults to list view with regular tile width when the caller gives neither.
    /// </summary>
    public ToolboxTabMode AvailableModes { get; }
    public ToolboxTileWidth TileWidth { get; }

    public ToolboxTab(
        ToolboxEditorType editorType,
        LocalizableString caption,
        [NotNull] IEnumerable<ToolboxCategory> categories,
        ToolboxTabMode availableModes = ToolboxTabMode.ListView,
        ToolboxTileWidth tileWidth = ToolboxTileWidth.Regular)
    {
        // An empty caption is rejected. A null categories sequence fails at ToList below.
        if (caption.IsEmpty)
        {
            throw new ArgumentException("Value cannot be empty.", nameof(caption));
        }

        EditorType = editorType;
        Caption = caption;
        Categories = categories.ToList().AsReadOnly();
        AvailableModes = availableModes;
        TileWidth = tileWidth;
    }
}
