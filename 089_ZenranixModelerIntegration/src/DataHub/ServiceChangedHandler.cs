/*
 * Callback that delivers the changes found for a single service.
 */
namespace Zenranix.Modeler.Integration.DataHub
{
	public delegate void ServiceChangedHandler(ChangesForService changesForService);
}
