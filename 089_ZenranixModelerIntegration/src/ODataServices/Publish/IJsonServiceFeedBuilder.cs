/*
 * Internal builder returning a published service's JSON service feed as a string.
 */
namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
	internal interface IJsonServiceFeedBuilder
	{
		string Build(PublishedODataService publishedODataService);
	}
}
