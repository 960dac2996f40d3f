/*
 * A related story's id and title, both starting as empty strings.
 */
namespace Zenranix.Modeler.VersionControl.Api.RevisionMetadata
{
    public class RelatedStory
    {
        public RelatedStory()
        {
            ID = "";
            Title = "";
        }

        public string ID { get; set; }

        public string Title { get; set; }
    }
}
