/*
 * Lets GetIDLogin fill either generated login type through one contract.
 */
namespace Zenranix.Modeler.CloudConnector.Facades
{
    interface IMxIDLogin
    {
        string UserName {get; set;}
        string Password {get; set;}
    }
}
