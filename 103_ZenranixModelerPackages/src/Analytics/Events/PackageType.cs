/*
 * Package kind sent as package_type in export started events.
 */
namespace Zenranix.Modeler.Packages.Analytics.Events;

public enum PackageType
{
	Mpk,
	Solution
}
