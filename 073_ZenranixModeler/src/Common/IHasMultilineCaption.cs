using Zenranix.Modeler.Projects;
#nullable enable

namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// Interface for providing the caption of something in a multi line. Doesn't prevent implementing <see cref="INamedObject"/> at the same time.
    /// </summary>
    public interface IHasMultilineCaption : IDocumentObject
    {
        /// <summary>
        /// Caption text may span several lines.
        /// </summary>
        string Caption { get; set; }
    }
}
