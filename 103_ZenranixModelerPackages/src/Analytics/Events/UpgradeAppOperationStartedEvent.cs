/*
 * Event sent when an upgrade scope opens, describing the package file and the versions the scope
 * holds at that point. The name and size go in through Add and the versions through AddIfNotEmpty.
 * The completed event may later carry different versions if the scope's Report methods replace
 * them.
 */
using Zenranix.Modeler.Analytics.Extensions;
using Zenranix.Modeler.Analytics.Scoped;

namespace Zenranix.Modeler.Packages.Analytics.Events;

public class UpgradeAppOperationStartedEvent : OperationStartedEvent
{
	private readonly string packageFileName;
	private readonly long packageFileSize;
	private readonly string solutionVersion;
	private readonly string basedOnVersion;

	public UpgradeAppOperationStartedEvent(
		string correlationId,
		string packageFileName,
		long packageFileSize,
		string solutionVersion,
		string basedOnVersion)
		: base(correlationId)
	{
		this.packageFileName = packageFileName;
		this.packageFileSize = packageFileSize;
		this.solutionVersion = solutionVersion;
		this.basedOnVersion = basedOnVersion;
	}

	public override string EventType => "APP_UPGRADE_STARTED";

	protected override void AddFields(IDictionary<string, string> map)
	{
		base.AddFields(map);

		map.Add("package_file_name", this.packageFileName);
		map.Add("package_file_size", this.packageFileSize.ToString());
		map.AddIfNotEmpty("solution_version", this.solutionVersion);
		map.AddIfNotEmpty("based_on_version", this.basedOnVersion);
	}
}
