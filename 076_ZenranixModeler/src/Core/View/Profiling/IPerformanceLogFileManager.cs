/*
 * Lists the available performance log files, gives the current one, and reads a chosen file.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Core.View.Profiling
{
	internal interface IPerformanceLogFileManager
	{
		PerformanceLogFileData GetCurrentLogFile();
		IEnumerable<PerformanceLogFileData> GetAllAvailableLogFiles();
		void ReadLogFile(PerformanceLogFileData logFileData);
	}
}
