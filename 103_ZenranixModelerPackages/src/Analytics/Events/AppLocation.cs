/*
 * Location tag sent as app_location when a package import starts.
 */
namespace Zenranix.Modeler.Packages.Analytics.Events;

public enum AppLocation
{
	PrivateServer,
	TeamServer
}
