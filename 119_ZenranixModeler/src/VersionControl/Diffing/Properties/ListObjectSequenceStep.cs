namespace Zenranix.Modeler.VersionControl.Diffing.Properties
{
    using MergeLib = Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle;

    /// <summary>
    /// Object in a list.
    /// </summary>
    public class ListObjectSequenceStep : SequenceStep
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ListObjectSequenceStep"/> class.
        /// </summary>
        /// <param name="change">Change of the sequence step.</param>
        /// <param name="index">Object index in list.</param>
        /// <param name="previous">Previous sequence step.</param>
        /// <param name="container">String identifying the container, e.g. "main flow" for a main flow action.</param>
        public ListObjectSequenceStep(MergeLib.PropertyChange change, int index, SequenceStep previous, string container)
            : base(change, previous)
        {
            this.Change = change;
            // The index and container are stored as given, with no range or null check, so callers
            // must pass a valid position in the list.
            this.IndexInList = index;
            this.Container = container;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets object index in list.
        /// </summary>
        public int IndexInList { get; }

        /// <summary>
        /// Gets string identifying the container, e.g. "main flow" for a main flow action.
        /// </summary>
        public string Container { get; }

        #endregion
    }
}
