/*
 * Shows a checkout dialog for a RevLocation and checks a location out into a project directory.
 */
namespace Zenranix.Modeler.VersionControl
{
    public interface IRevCheckoutUI
    {
        RevCheckoutFormResults ShowDialog(RevLocation checkoutLocation);
        bool Checkout(IRevLocation checkoutLocation, string projectDirectory);
    }
}
