using System.Drawing;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.SprintrConnector
{
    /// <summary>
    /// A story of a sprint (or a story under another story), with the model document it is about.
    /// </summary>
    public class Story : SprintrItem
    {
        public Story(SprintrItem parent, long id, string title, StoryType type, string description, int points,
            StoryStatus status, string feedbackDocumentName, string feedbackDocumentID) : base(id, title)
        {
            Parent = parent;
            Type = type;
            Description = description;
            Points = points;
            Status = status;
            FeedbackDocumentName = feedbackDocumentName;
            FeedbackDocumentID = feedbackDocumentID;
        }

        public SprintrItem Parent { get; }

        public StoryType Type { get; }

        public string Description { get; }

        public int Points { get; }

        public StoryStatus Status { get; private set; }

        public string FeedbackDocumentName { get; }

        public string FeedbackDocumentID { get; }

        /// <summary>
        /// Whether the story is ticked in a stories tree (e.g. as related to a commit).
        /// </summary>
        public bool NodeChecked { get; set; }

        /// <summary>
        /// The feedback column of the stories tree: an icon only when the story names a document to open.
        /// </summary>
        public Image NodeFeedbackIcon =>
            string.IsNullOrEmpty(FeedbackDocumentName) && string.IsNullOrEmpty(FeedbackDocumentID) ? null : Icons.Form;

        /// <summary>
        /// The status a click on the status icon moves the story to: an open story is closed, any other is reopened.
        /// </summary>
        public StoryStatus NextStatus() => Status == StoryStatus.Development ? StoryStatus.Closed : StoryStatus.Development;

        /// <summary>
        /// Sets the status of this story and of every story under it.
        /// </summary>
        public void RecursivelyUpdateStatus(StoryStatus status)
        {
            Status = status;
            foreach (var story in Stories)
            {
                story.RecursivelyUpdateStatus(status);
            }
        }
    }

    public enum StoryStatus
    {
        Development,
        Closed,
        Archived
    }

    public enum StoryType
    {
        Feature,
        Bug
    }
}
