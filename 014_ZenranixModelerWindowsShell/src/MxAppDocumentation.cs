using System.Collections.Generic;

namespace Zenranix.Modeler.WindowsShell
{
    /// <summary>
    /// Represents the documentation of a published application.
    /// </summary>
    public sealed class MxAppDocumentation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MxAppDocumentation" /> class.
        /// </summary>
        /// <param name="documentation">The documentation.</param>
        /// <param name="publishedActions">The published microflows of the web service.</param>
        public MxAppDocumentation(string documentation, IEnumerable<MxAppAction> publishedActions)
        {
            Documentation = documentation;
            // The sequence is stored as given, not copied, so later changes to it show through
            // this property.
            PublishedActions = publishedActions;
        }

        /// <summary>
        /// Gets the documentation.
        /// </summary>
        /// <value>The documentation.</value>
        public string Documentation { get; private set; }

        /// <summary>
        /// Gets the published microflows.
        /// </summary>
        /// <value>The published microflows.</value>
        public IEnumerable<MxAppAction> PublishedActions { get; private set; }
    }
}
