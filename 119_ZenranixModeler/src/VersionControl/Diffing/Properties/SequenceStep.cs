namespace Zenranix.Modeler.VersionControl.Diffing.Properties
{
    using MergeLib = Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle;

    /// <summary>
    /// Sequence step.
    /// </summary>
    public class SequenceStep
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SequenceStep"/> class.
        /// </summary>
        /// <param name="change">Sequence step change.</param>
        public SequenceStep(MergeLib.PropertyChange change)
        {
            this.Change = change;
            // A null change throws NullReferenceException here. Name is copied once, so later
            // assigning Change through the protected setter does not update Name.
            Name = change.PropertyName;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SequenceStep"/> class.
        /// </summary>
        /// <param name="previous">Previous sequence step.</param>
        protected SequenceStep(SequenceStep previous)
        {
            // This constructor leaves Change and Name null; derived classes must set them.
            // NewValue and BaseValue still start as "N/A".
            this.Previous = previous;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SequenceStep"/> class.
        /// </summary>
        /// <param name="change">Sequence step change.</param>
        /// <param name="previous">Previous sequence step.</param>
        public SequenceStep(MergeLib.PropertyChange change, SequenceStep previous) : this(change)
        {
            // Runs after this(change), so Change and Name are already set. Previous links each
            // step back to the one before it, and may be null for the first step.
            this.Previous = previous;
        }

        #endregion

        /// <summary>
        /// Gets sequence step change.
        /// </summary>
        public MergeLib.PropertyChange Change { get; protected set; }

        /// <summary>
        /// Gets previous sequence step.
        /// </summary>
        public SequenceStep Previous { get; }

        #region Public Properties

        /// <summary>
        /// Gets or sets value indicating the new value.
        /// </summary>
        public string NewValue { get; set; } = "N/A";

        /// <summary>
        /// Gets or sets value indicating the base value.
        /// </summary>
        public string BaseValue { get; set; } = "N/A";

        /// <summary>
        /// Gets value indicating the name.
        /// </summary>
        public string Name { get; protected set; }

        #endregion
    }
}
