namespace Zenranix.Modeler.VersionControl
{

    public class MergeResult
    {

        public MergeResultStatus Status { get; }


        public PostMergeAction  Action { get; }


        public Api.IMergeState State { get; }


        public static MergeResult Refused()
        {
            // A refused merge has no follow-up action and no merge state.
            return new MergeResult(MergeResultStatus.Refused, PostMergeAction.None, null);
        }

 
        public static MergeResult From(bool result, PostMergeAction action, Api.IMergeState state)
        {
            // A true flag maps to Success and a false flag maps to Refused. The merge state is
            // passed through unchanged.
            return new MergeResult(result ? MergeResultStatus.Success : MergeResultStatus.Refused, action, state);
        }


        public MergeResult(MergeResultStatus status, PostMergeAction action, Api.IMergeState state)
        {
            this.Status = status;
            this.Action = action;
            this.State = state;
        }

    }

}
