/*
 * Base reporting contract: a text message, plus current and total counts as long values.
 */
using Zenranix.Common;
using Zenranix.Modeler.Internationalization;
using System;

namespace Zenranix.Modeler.Utility.Progress {
	public interface IReportProgress {
		void ReportMessage(LocalizableString message);
		void ReportProgress(long current, long total);
	}

}
