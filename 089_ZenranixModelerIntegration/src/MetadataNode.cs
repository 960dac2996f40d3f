using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Describes a node that describes the metadata of an Odata-entity.
    /// </summary>
    public abstract class MetadataNode : CheckedNode<MetadataNode>
    {
        /// <summary>
        /// Gets a value indicating whether [exists in model].
        /// </summary>
        /// <value>
        /// <c>true</c> if [exists in model]; otherwise, <c>false</c>.
        /// </value>
        public abstract bool ExistsInModel { get; }

        /// <summary>
        /// Gets the name in the local document.
        /// </summary>
        public abstract string LocalName { get; }

        /// <summary>
        /// Gets the name in the remote document.
        /// </summary>
        public abstract string RemoteType { get; }

        /// <summary>
        /// Gets the type in the local document.
        /// </summary>
        public abstract string LocalType { get; }

        /// <summary>
        /// Null for nodes that are not associations.
        /// </summary>
        public abstract string RemoteAssociationName { get; }

        public abstract string LocalAssociationName { get; }

        /// <summary>
        /// Null messages means only the result is wanted. The result also feeds CausesDelete and
        /// WarningMessage.
        /// </summary>
        public abstract bool IsConsistent(bool includingChildren = false, IList<ProblemDescription> messages = null);

        /// <summary>
        /// Initializes a new instance of the <see cref="MetadataNode"/> class.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected MetadataNode(MetadataNode parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="MetadataNode" /> causes delete.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [causes delete]; otherwise, <c>false</c>.
        /// </value>
        public bool CausesDelete => ExistsInModel && (!IsChecked || !IsConsistent());

        /// <summary>
        /// Gets a value indicating whether this <see cref="MetadataNode" /> causes create.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [causes create]; otherwise, <c>false</c>.
        /// </value>
        public bool CausesCreate => !ExistsInModel && IsChecked;

        /// <summary>
        /// Validates this instance. Does not add messages for node hierarchy, since the metadata code already does that.
        /// </summary>
        /// <param name="messages">The messages.</param>
        /// <returns><c>true</c> if this instance is valid; otherwise, <c>false</c>.</returns>
        public override bool Validate(IList<string> messages)
        {
            return true;
        }

        /// <summary>
        /// Gets an error message if this instance is in error.
        /// </summary>
        /// <value>
        /// The error message.
        /// </value>
        public override string ErrorMessage => string.Empty;

        /// <summary>
        /// Gets the warning message if this instance is in warning state.
        /// </summary>
        /// <value>
        /// The warning message.
        /// </value>
        public override string WarningMessage
        {
            get
            {
                var problems = new List<ProblemDescription>();
                IsConsistent(true, problems);

                // Only the first problem is shown, and an empty string means no warning.
                return !problems.Any() ? string.Empty : problems.FirstOrDefault()?.Message;
            }
        }

        /// <summary>
        /// Determine whether this node can be checked automatically by the user of the dialog.
        /// This is true if it can be checked fully automatically by this dialog.
        /// </summary>
        /// <returns></returns>
        public virtual bool CanCheckAutomatically() => CanCheck();
    }
}
