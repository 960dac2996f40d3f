namespace Zenranix.Modeler.SprintrConnector
{
    /// <summary>
    /// A story of a sprint (or a story under another story), with the model document it is about.
    /// </summary>
    public class Story : SprintrItem
    {
        public Story(SprintrItem parent, long id, string title, StoryType type, string description, int points,
            StoryStatus status, string documentName, string documentId) : base(id, title)
        {
            Parent = parent;
            Type = type;
            Description = description;
            Points = points;
            Status = status;
            DocumentName = documentName;
            DocumentId = documentId;
        }

        public SprintrItem Parent { get; }

        public StoryType Type { get; }

        public string Description { get; }

        public int Points { get; }

        public StoryStatus Status { get; }

        public string DocumentName { get; }

        public string DocumentId { get; }

        /// <summary>
        /// Whether the story is ticked in a stories tree (e.g. as related to a commit).
        /// </summary>
        public bool NodeChecked { get; set; }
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
