/*
 * App service lifecycle stages, stored as a model enum: draft, consumable, deprecated.
 */
namespace Zenranix.Modeler.Integration.WebServices
{
	[Zenranix.Modeler.Storage.ModelEnum("WebServices", "AppServiceState")]
	public enum AppServiceState
	{
		Draft,
		Consumable,
		Deprecated
	}
}
