/*
 * Converts an old-style DocumentStatusItem into a new-style row by copying its object, three
 * statuses and object status items. The text is rebuilt from the object's summary.
 */
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle;
using Zenranix.Modeler.VersionControl.Diffing;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Storage.Mpr;
using System;

namespace Zenranix.Modeler.VersionControl.Status
{
    public static class NewStyleStatusExtensions
    {
        public static NewStyleDocumentStatusItem FromOldStyle(DocumentStatusItem documentStatusItem)
        {
            return new NewStyleDocumentStatusItem(documentStatusItem.Object, documentStatusItem.HeadStatus, documentStatusItem.MineStatus, documentStatusItem.NewStatus, documentStatusItem.ObjectStatusItems);
        }
    }
}
