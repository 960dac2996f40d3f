/*
 * Event sent when an import scope opens, describing the package file and the target app. The file
 * name, size and location always go into the map through Add, and the app name goes through
 * AddIfNotEmpty.
 */
using Zenranix.Modeler.Analytics.Extensions;
using Zenranix.Modeler.Analytics.Scoped;

namespace Zenranix.Modeler.Packages.Analytics.Events;

public class ImportPackageOperationStartedEvent : OperationStartedEvent
{
	private readonly string packageFileName;
	private readonly long packageFileSize;
	private readonly AppLocation appLocation;
	private readonly string appName;

	public ImportPackageOperationStartedEvent(
		string correlationId,
		string packageFileName,
		long packageFileSize,
		AppLocation appLocation,
		string appName)
		: base(correlationId)
	{
		this.packageFileName = packageFileName;
		this.packageFileSize = packageFileSize;
		this.appLocation = appLocation;
		this.appName = appName;
	}

	public override string EventType => "PACKAGE_IMPORT_STARTED";

	protected override void AddFields(IDictionary<string, string> map)
	{
		base.AddFields(map);

		map.Add("package_file_name", this.packageFileName);
		// The size is in bytes, as the factory read it from FileInfo.Length, written as a plain
		// decimal string.
		map.Add("package_file_size", this.packageFileSize.ToString());
		map.Add("app_location", this.appLocation.ToString());
		map.AddIfNotEmpty("app_name", this.appName);

	}
}
