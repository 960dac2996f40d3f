/*
 * Progress view of a running process. It combines cancellation and message reporting with a
 * read-only title, all steps, current message, percentage and cancel permission.
 */
using Zenranix.Common;
using Zenranix.Modeler.Internationalization;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Utility.Progress {
	public interface IProcessProgressInfo : IProgressInfo, IReportProgress {
		LocalizableString Title { get; }
		IEnumerable<IStep> AllSteps { get; }
		LocalizableString ProgressMessage { get; }
		bool ReportsProgress { get; }
		int ProgressPercentage { get; }
		bool AllowCancel { get; }
	}

}
