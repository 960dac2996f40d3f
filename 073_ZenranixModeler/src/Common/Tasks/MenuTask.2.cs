/*
 * A task that opens a submenu. Its tasks are registered in its own nested registry, and it has no
 * shortcut keys.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Zenranix.Modeler.Common.Tasks
{
    internal class MenuTask : Task
    {
        private readonly TaskRegistry registry;

        public MenuTask(string caption, Image image) : base(caption, image, Keys.None)
        {
            registry = new TaskRegistry();
        }

        public TaskRegistry Registry => registry;
    }
}
