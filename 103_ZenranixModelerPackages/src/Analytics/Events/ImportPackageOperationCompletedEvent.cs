/*
 * Completion event for a package import scope. Beyond the base fields it adds only the based-on
 * version, which the scope learns during the import through ReportAppBasedOnVersion and which may
 * still be null at close.
 */
using Zenranix.Modeler.Analytics.Extensions;
using Zenranix.Modeler.Analytics.Scoped;

namespace Zenranix.Modeler.Packages.Analytics.Events;

public class ImportPackageOperationCompletedEvent : OperationCompletedEvent
{
	private readonly string basedOnVersion;

	public ImportPackageOperationCompletedEvent(
		string correlationId,
		ScopeResult result,
		string reason,
		string basedOnVersion)
		: base(correlationId, result, reason)
		=> this.basedOnVersion = basedOnVersion;

	public override string EventType => "PACKAGE_IMPORT_COMPLETED";

	protected override void AddFields(IDictionary<string, string> map)
	{
		base.AddFields(map);
		
		map.AddIfNotEmpty("based_on_version", this.basedOnVersion);
	}
}
