using Zenranix.Modeler.Sprintr.Metadata;

namespace Zenranix.Modeler.VersionControl
{
    /// <summary>
    /// Data-class that mirrors related story informations from Sprintr.
    /// i.e. Story::ID is copied to ID, Story::Title copied to Title.
    /// </summary>
    public class RelatedStory
	{
        /// <summary>
        /// Defaults keep ID at 0 and Title non-null before data is copied in.
        /// </summary>
        public RelatedStory()
        {
            ID = 0;
            Title = "";
        }

        /// <see cref="IStory::ID"/>
        public long ID { get; set; }

		/// <see cref="IStory::Title"/>
		public string Title { get; set; }
    }
}
