/*
 * Mutable story reference that starts with ID 0 and an empty title.
 */
namespace Zenranix.Modeler.VersionControl
{
	public class RelatedStory
	{
		public RelatedStory()
		{
			ID = 0;
			Title = "";
		}

		public long ID { get; set; }

		public string Title { get; set; }
	}
}
