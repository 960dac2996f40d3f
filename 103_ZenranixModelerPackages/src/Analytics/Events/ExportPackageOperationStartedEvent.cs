/*
 * Event sent when a solution export scope opens, carrying the package file name, the package type
 * and the project's two distribution versions. AddFields calls the base first and then adds its
 * own keys. The name and type always go in through Add, while the two versions go through
 * AddIfNotEmpty.
 */
using Zenranix.Modeler.Analytics.Extensions;
using Zenranix.Modeler.Analytics.Scoped;

namespace Zenranix.Modeler.Packages.Analytics.Events;

public class ExportPackageOperationStartedEvent : OperationStartedEvent
{
	private readonly string packageFileName;
	private readonly PackageType packageType;
	private readonly string solutionVersion;
	private readonly string basedOnVersion;

	public ExportPackageOperationStartedEvent(
		string correlationId,
		string packageFileName,
		PackageType packageType,
		string solutionVersion,
		string basedOnVersion)
		: base(correlationId)
	{
		this.packageFileName = packageFileName;
		this.packageType = packageType;
		this.solutionVersion = solutionVersion;
		this.basedOnVersion = basedOnVersion;
	}

	public override string EventType => "PACKAGE_EXPORT_STARTED";

	protected override void AddFields(IDictionary<string, string> map)
	{
		base.AddFields(map);

		map.Add("package_file_name", this.packageFileName);
		// This is the enum member name, so the value is Mpk or Solution.
		map.Add("package_type", this.packageType.ToString());
		map.AddIfNotEmpty("solution_version", this.solutionVersion);
		map.AddIfNotEmpty("based_on_version", this.basedOnVersion);
	}
}
