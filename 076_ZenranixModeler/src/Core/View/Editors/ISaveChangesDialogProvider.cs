using System.Collections.Generic;

namespace Zenranix.Modeler.Core.View.Editors
{
    /// <summary>
    /// Provider for globally handling the state of the editors.
    /// E.g. saving changes made in the tabbed editors which were not saved manually through the studio pro UI.
    /// </summary>
    internal interface ISaveChangesDialogProvider
    {
        /// <summary>
        /// Saves all editors with changes or discards changes upon user confirmation.
        /// </summary>
        bool SaveOrDiscardModifiedEditors(IEnumerable<ITabbedEditor> editors);
    }
}
