/*
 * Event data for closing several tabbed editors together. It carries their view models and a
 * settable Cancel flag for handlers.
 */
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Core.View.Editors
{
    public class TabbedEditorsClosingEventArgs : EventArgs
    {
        /// <summary>
        /// The sequence is stored as given, so enumerating it reflects its source at that time.
        /// </summary>
        public IEnumerable<ITabbedEditorViewModel> TabbedEditorViewModels { get; }
        public bool Cancel { get; set; }

        public TabbedEditorsClosingEventArgs(IEnumerable<ITabbedEditorViewModel> tabbedEditorViewModels)
        {
            TabbedEditorViewModels = tabbedEditorViewModels;
        }
    }
}
