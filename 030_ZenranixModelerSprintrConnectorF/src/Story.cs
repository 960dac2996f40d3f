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
