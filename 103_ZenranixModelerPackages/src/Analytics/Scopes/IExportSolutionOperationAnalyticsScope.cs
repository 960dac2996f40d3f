/*
 * Adds a way to record the exported package size on the scope.
 */
using Zenranix.Modeler.Analytics.Scoped;

namespace Zenranix.Modeler.Packages.Analytics.Scopes;

public interface IExportSolutionOperationAnalyticsScope : IAnalyticsScope
{
	void ReportPackageSize(long packageFileSize);
}
