/*
 * Completion event sent when a package export scope closes; it adds the package file size to the
 * base completion fields through AddIfNotEmpty.
 */
using Zenranix.Modeler.Analytics.Extensions;
using Zenranix.Modeler.Analytics.Scoped;

namespace Zenranix.Modeler.Packages.Analytics.Events;

public class ExportPackageOperationCompletedEvent : OperationCompletedEvent
{
	private readonly long? packageFileSize;

	public ExportPackageOperationCompletedEvent(
		string correlationId,
		long? packageFileSize,
		ScopeResult result,
		string reason)
		: base(correlationId, result, reason)
		=> this.packageFileSize = packageFileSize;

	public override string EventType => "PACKAGE_EXPORT_COMPLETED";

	protected override void AddFields(IDictionary<string, string> map)
	{
		base.AddFields(map);

		// The scope always passes a long, so a size that was never reported arrives here as 0, not
		// null.
		map.AddIfNotEmpty("package_file_size", this.packageFileSize);
	}
}
