/*
 * Factory contract whose single method returns an ILogSubscriber.
 */
namespace Zenranix.Modeler.RuntimeConnector;

public interface ILogSubscriberFactory
{
	ILogSubscriber CreateSubscriber();
}
