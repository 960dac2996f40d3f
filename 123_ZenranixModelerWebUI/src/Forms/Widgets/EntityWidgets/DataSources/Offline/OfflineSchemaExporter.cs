/*
 * Declares a contract that builds offline schemas from a project, plus an enum of two filter
 * operators, Equals and Contains.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.Offline;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ListViews;
using EntityPathSource = Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.EntityPathSource;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.FormCalls;
using System.Runtime.Remoting.Messaging;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.XPath;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.Offline
{
    public interface IOfflineSchemaExporter
    {
        /// <summary>
        /// Returns a sequence, so one project may yield several schemas or none, and callers must
        /// enumerate it to get them.
        /// </summary>
        IEnumerable<OfflineSchema> Export(IProject project);
    }

    public enum OfflineFilterOperator
    {
        /// <summary>
        /// Equals is the first member and so has value 0, which is what any unassigned
        /// OfflineFilterOperator field holds.
        /// </summary>
        [UsedImplicitly]
        Equals,
        Contains
    }
}
