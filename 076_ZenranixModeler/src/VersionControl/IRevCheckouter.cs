/*
 * Checks out a RevLocation; Checkout's location may be omitted, defaulting to null.
 */
namespace Zenranix.Modeler.VersionControl
{
    public interface IRevCheckouter
    {
        void Checkout(RevLocation checkoutLocation = null);
        void DoCheckout(IRevLocation checkoutLocation, string projectDirectory);
    }
}
