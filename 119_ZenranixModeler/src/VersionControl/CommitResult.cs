namespace Zenranix.Modeler.VersionControl
{
    /// <summary>
    /// The result of the commit.
    /// </summary>
    public class CommitResult
    {
        /// <summary>
        /// Initializes a new instance of <see cref="CommitResult"/>.
        /// </summary>
        /// <param name="state">The state of the commit result.</param>
        public CommitResult(CommitResultState state)
            : this(state, PostPushAction.None)
        { }

        /// <summary>
        /// Initializes a new instance of <see cref="CommitResult"/>.
        /// </summary>
        /// <param name="state">The state of the commit result.</param>
        /// <param name="action">The recommended action for version control Post Commit activities.</param>
        public CommitResult(CommitResultState state, PostPushAction action)
        {
            // The shorter constructors pass through here, so Action is always set. It defaults to
            // PostPushAction.None when no action is given.
            this.State = state;
            this.Action = action;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="CommitResult"/>.
        /// </summary>
        /// <param name="state">The state of the commit result.</param>
        /// <param name="revision">The commit result's revision.</param>
        public CommitResult(CommitResultState state, Api.Revision revision)
            : this(state)
        {
            // This sets the revision after the chained constructor has run, so PullMode keeps its
            // default value.
            this.Revision = revision;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="CommitResult"/>.
        /// </summary>
        /// <param name="state">The state of the commit result.</param>
        /// <param name="revision">The commit result's revision.</param>
        /// <param name="action">The recommended action for version control Post Commit activities.</param>
        /// <param name="pullMode">Wether it will be perform a Pull/Rebase.</param>
        public CommitResult(CommitResultState state, Api.Revision revision, PostPushAction action, Api.PullMode pullMode = default)
            : this(state, action)
        {
            // Revision and PullMode have private setters and are set only in the constructors.
            this.Revision = revision;
            this.PullMode = pullMode;
        }

        /// <summary>
        /// Gets the state of the commit result.
        /// </summary>
        public CommitResultState State { get; }

        /// <summary>
        /// Gets the recommended action for version control Post Commit activities.
        /// </summary>
        public PostPushAction Action { get; }

        /// <summary>
        /// Gets the commit result's revision.
        /// </summary>
        public Api.Revision Revision { get; private set; }
        
        /// <summary>
        /// Gets whether a pull or a rebase is to follow. It is the enum default unless the
        /// four-argument constructor supplies a value.
        /// </summary>
        public Api.PullMode PullMode { get; private set; }
    }
}
