/*
 * Project explorer node for a Java action document that adds a context menu entry to reveal the
 * action's source file in the system file manager. The file path is resolved once in the
 * constructor from the action's module and name. Every later existence check and open uses that
 * stored path.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.JavaActions.CodeGeneration;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Processes;

namespace Zenranix.Modeler.JavaActions
{
    public class JavaActionDocumentNode : NamedDocumentNode
    {
        private readonly IFileSystem fileSystem;
        private readonly IProcessRunner processRunner;
        /// <summary>
        /// Set only in the constructor, so this field does not follow a later rename of the action
        /// while the node exists.
        /// </summary>
        private readonly string javaActionFileName;

        public JavaActionDocumentNode(IExplorerOperations explorerOperations, JavaAction action, ProjectExplorerTreeInfo info, IJavaActionFileInfo actionFileInfo, IFileSystem fileSystem, IProcessRunner processRunner)
            : base(explorerOperations, action, info)
        {
            this.fileSystem = fileSystem;
            this.processRunner = processRunner;
            javaActionFileName = actionFileInfo.GetActionFile(action.GetModule(), action.Name, false);
        }

        protected override void CollectNamedDocumentContextMenu(IList<MenuItemModel> items)
        {
            base.CollectNamedDocumentContextMenu(items);

            items.Add(new SeparatorMenuItemModel(""));
            // The file-exists result at the moment the menu is built is passed as the last
            // argument.
            items.Add(new ActionMenuItemModel("Show source file in Explorer", ShowJavaActionFile, null, null, Keys.None, JavaActionFileExists()));
        }

        private void ShowJavaActionFile()
        {
            // Checked again because the file may be gone between building the menu and clicking
            // the item.
            if (JavaActionFileExists())
            {
                processRunner.ShowFileInFileManager(javaActionFileName);
            }
        }

        private bool JavaActionFileExists()
        {
            return fileSystem.FileExists(javaActionFileName);
        }
    }
}
