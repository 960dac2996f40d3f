/*
 * One parsed feed collection: GetTopicName matches Title against an entity name and uses Href as
 * the topic.
 */
namespace Zenranix.Modeler.DataBroker
{
	public class Collection
	{
		public string Href { get; set; }
		public string Title { get; set; }
	}
}
