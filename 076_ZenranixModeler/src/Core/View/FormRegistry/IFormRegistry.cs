using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.View.Documents;
using Zenranix.Modeler.Internationalization.Texts;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Core.View.FormRegistry
{
    /// <summary>
    /// Allows getting form objects for a <see cref="IDocumentObject" /> so the form can be displayed in a dialog.
    /// </summary>
    public interface IFormRegistry
    {
        /// <summary>
        /// Finds the matching <see cref="IDocumentObjectForm" /> for the passed
        /// <paramref name="obj" />.<see cref="IDocumentObject.GetType" />.
        /// </summary>
        /// <returns>
        /// The matching <see cref="IDocumentObjectForm" />.
        /// </returns>
        IDocumentObjectForm GetForm(IDocumentObject obj);

        /// <summary>
        /// Checks if form exists for the given <paramref name="obj" />
        /// </summary>
        /// <returns>
        /// True if form exists
        /// </returns>
        bool HasForm(IDocumentObject obj);
    }
}
