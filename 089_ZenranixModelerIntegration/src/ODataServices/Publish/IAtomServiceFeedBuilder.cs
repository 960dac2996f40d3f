/*
 * Internal builder returning a published service's Atom service feed as a string.
 */
namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
	internal interface IAtomServiceFeedBuilder
	{
		string Build(PublishedODataService service);
	}
}
