/*
 * Event data listing the tab view models about to close, with a Cancel flag that handlers can set
 * to report back.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Core.Gui;

namespace Zenranix.Modeler.Core.View.TabbedEditors
{
    public class TabbedEditorsClosingEventArgs : EventArgs
    {
        public IEnumerable<ITabbedEditorViewModel> TabbedEditorViewModels { get; }
        public bool Cancel { get; set; }

        public TabbedEditorsClosingEventArgs(
            IEnumerable<ITabbedEditorViewModel> tabbedEditorViewModels)
        {
            TabbedEditorViewModels = tabbedEditorViewModels;
        }
    }
}
