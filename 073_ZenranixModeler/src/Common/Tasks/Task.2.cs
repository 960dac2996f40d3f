/*
 * Base class for every entry in a task menu. It holds the caption, image and shortcut keys. Weight
 * orders tasks within a category and is set by TaskRegistry when the task is registered.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Zenranix.Modeler.Common.Tasks
{
    public abstract class Task
    {
        /// <summary>
        /// Lower weights sort first. TaskRegistry assigns each task its position at registration.
        /// </summary>
        public float Weight { get; set; }

        private readonly string caption;
        private readonly Image image;
        private readonly Keys shortcutKeys;

        /// <summary>
        /// The internal constructor limits subclasses to this assembly.
        /// </summary>
        internal Task(string caption, Image image, Keys shortcutKeys)
        {
            this.caption = caption;
            this.image = image;
            this.shortcutKeys = shortcutKeys;
        }

        public Image Image => image;

        public string Caption => caption;

        public Keys ShortcutKeys => shortcutKeys;
    }
}
