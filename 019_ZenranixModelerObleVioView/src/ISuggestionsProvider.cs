/*
 * Supplies suggestion point views for a canvas location and the context menus for them. It reports
 * assist service status changes and must be disposed.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Animations;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.View
{
    public interface ISuggestionsProvider : IDisposable
    {
        /// <summary>
        /// Sets up the provider before its other members are used.
        /// </summary>
        void Initialize();

        event Action<AssistServiceStatus> AssistServiceStateUpdated;

        SingleUseContextMenuStrip CreateSuggestionsContextMenu(ISuggestionPointView suggestionPointView);

        IReadOnlyList<ISuggestionPointView> GetSuggestionPoints(Location location);
    }
}
