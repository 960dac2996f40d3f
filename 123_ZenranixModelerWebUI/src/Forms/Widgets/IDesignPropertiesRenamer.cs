/*
 * Declares collecting renamers for the stored design properties of an appearance, and updating all
 * renamed design properties from such a set.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.PageTemplates;

namespace Zenranix.Modeler.WebUI.Forms.Widgets {
    public interface IDesignPropertiesRenamer {
        IEnumerable<IStoredDesignPropertyRenamer> GetStoredDesignPropertyRenamers(Appearance appearance);
        void UpdateAllRenamedDesignProperties(IEnumerable<IStoredDesignPropertyRenamer> renamedDesignProperties);
    }
}
