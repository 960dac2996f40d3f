/*
 * Event data for changed project files, with optional progress information and the affected
 * storage units.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Core {
    public class ProjectFileChangedEventArgs : EventArgs {
        internal ProjectFileChangedEventArgs(Option<IProgressInfo> progressInfo, IEnumerable<IStorageUnit> changedUnits) {
            ProgressInfo = progressInfo;
            // Copied to an array so that later changes to the passed sequence don't alter the
            // event data.
            ChangedUnits = changedUnits.ToArray();
        }

        public Option<IProgressInfo> ProgressInfo { get; }
        public IReadOnlyCollection<IStorageUnit> ChangedUnits { get; }
    }
}
