using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.SprintrConnector
{
    /// <summary>
    /// An item of a sprint's tree on the Developer Portal (the sprint itself or a story), with the
    /// stories directly under it.
    /// </summary>
    public abstract class SprintrItem
    {
        private readonly List<Story> stories = new List<Story>();

        protected SprintrItem(long id, string title)
        {
            ID = id;
            Title = title;
        }

        public long ID { get; }

        public string Title { get; }

        public ReadOnlyList<Story> Stories => new ReadOnlyList<Story>(stories);

        public void AddStory(Story story)
        {
            stories.Add(story);
        }

        /// <summary>
        /// The stories under this item at any depth, each before its own stories.
        /// </summary>
        public List<Story> GetAllStories()
        {
            var allStories = new List<Story>();
            foreach (var story in stories)
            {
                allStories.Add(story);
                allStories.AddRange(story.GetAllStories());
            }
            return allStories;
        }
    }
}
