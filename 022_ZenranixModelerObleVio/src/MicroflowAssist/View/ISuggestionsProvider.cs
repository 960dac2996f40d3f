/*
 * Supplies the suggestion point views at an editor location and builds a single-use suggestions
 * context menu for one of them. It raises an event when the assist service status changes. It is
 * disposable, so owners should dispose it when done.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View
{
    public interface ISuggestionsProvider : IDisposable
    {
        event Action<AssistServiceStatus> AssistServiceStateUpdated;

        SingleUseContextMenuStrip CreateSuggestionsContextMenu(ISuggestionPointView suggestionPointView);

        IReadOnlyList<ISuggestionPointView> GetSuggestionPoints(Location location);
    }
}
