using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Utility
{
    /// <summary>
    /// Command line option for enabling flat styling for the domain model, microflow and mapping documents.
    /// </summary>
    [Service]
    public class FlatStyling : IOptionDefinition
    {
        /// <summary>
        /// Matched against the command line, so renaming it breaks existing launch scripts; the
        /// option takes no value, its presence alone enables styling.
        /// </summary>
        public string Name
        {
            get { return "enable-flat-styling"; }
        }

        public string Description
        {
            get { return "Enable flat styling for domain model, microflow and mapping documents"; }
        }

        public bool TakesValue
        {
            get { return false; }
        }

        /// <summary>
        /// Kept out of the listed options while still being accepted.
        /// </summary>
        public bool IsHidden
        {
            get { return true; }
        }
    }
}
