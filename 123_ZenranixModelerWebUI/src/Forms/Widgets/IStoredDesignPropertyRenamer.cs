/*
 * Declares a rename, with a check of whether it can run.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets {
    public interface IStoredDesignPropertyRenamer {
        bool CanRename();
        void Rename();
    }
}
