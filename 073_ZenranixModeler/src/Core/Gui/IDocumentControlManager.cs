/*
 * Declares management of the tabbed editors: listing, finding, activating, saving and closing
 * tabs, and querying whether tabs are open or modified. It raises ActiveTabbedEditorChanged, which
 * callers can also trigger through RaiseActiveTabbedEditorChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Core.Gui
{
    public interface IDocumentControlManager
    {
        event Action<ITabbedEditor> ActiveTabbedEditorChanged;
        IEnumerable<ITabbedEditor> GetTabbedEditorControls();
        bool IsActiveTabModified();
        bool IsAnyTabModified();
        bool IsAnyTabOpened();
        void CloseActiveTab();
        bool CloseAllTabs();
        void ActivateTab(ITabbedEditor tabbedEditor);
        void SaveActiveDocument();
        void SaveAllDocuments();
        void RaiseActiveTabbedEditorChanged(ITabbedEditor tabbedEditor);

        /// <summary>
        /// These three lookups are marked CanBeNull, so callers must handle a null result.
        /// </summary>
        [CanBeNull]
        ITabbedEditor GetActiveTabbedEditorControl();
        [CanBeNull]
        ITabbedEditor FindTabbedEditorControl(IDocument document);
        [CanBeNull]
        IDocument GetActiveDocument();
        bool CloseTab(ITabbedEditor tabbedEditor);
    }
}
