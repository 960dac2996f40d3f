/*
 * Moves the status panel's focus to a document, or navigates to or focuses one element inside a
 * storage unit.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using System;

namespace Zenranix.Modeler.VersionControl.Status
{
    public interface IStatusPanelNavigator
    {
        void FocusOnDocument(ProjectStatusItem item);
        void NavigateToDocumentObject(IStorageUnit unit, Guid elementID);
        void FocusOnDocumentObject(IStorageUnit unit, Guid elementID);
    }
}
