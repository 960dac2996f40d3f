/*
 * Creates IAskForCredentials instances that ask for and remember credentials.
 */
namespace Zenranix.Modeler.Integration
{
    public interface IAskForCredentialsFactory
    {
        IAskForCredentials Create();
    }
}
