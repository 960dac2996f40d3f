namespace Zenranix.Modeler.VersionControl
{
    /// <summary>
    /// Holds the outcome of a push and the recommended action that follows it.
    /// </summary>
    public class PushResult
    {
        public PushResultStatus Status { get; }

        public PostPushAction Action { get; }
        
        public Api.PullMode PullMode { get; private set; }

        /// <summary>
        /// Creates a <see cref="PushResult"/> that has <see cref="Status"/> set to <see cref="PushResultStatus.Refused"/>
        /// </summary>
        public static PushResult Refused()
        {
            // A refused push carries no follow-up action.
            return new PushResult(PushResultStatus.Refused, PostPushAction.None);
        }

        /// <summary>
        /// Creates a <see cref="PushResult"/> with a status of <see cref="PushResultStatus.Success"/> or <see cref="PushResultStatus.Refused"/>
        /// depending on a boolean flag.
        /// </summary>
        public static PushResult From(bool result, PostPushAction action)
        {
            // A true flag maps to Success and a false flag maps to Refused. PullMode stays at its
            // default.
            return new PushResult(result ? PushResultStatus.Success : PushResultStatus.Refused, action);
        }

        public PushResult(PushResultStatus status, PostPushAction action, Api.PullMode pullMode = default)
        {
            this.Status = status;
            this.Action = action;
            this.PullMode = pullMode;
        }
    }
}
