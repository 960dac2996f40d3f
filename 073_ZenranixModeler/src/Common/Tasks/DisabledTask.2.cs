/*
 * A task that cannot be run and instead holds a message, which TaskRegistry takes from a failed
 * Result.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Zenranix.Modeler.Common.Tasks
{
    internal class DisabledTask : Task
    {
        private readonly string message;

        public DisabledTask(string caption, Image image, Keys shortcutKeys, string message) : base(caption, image, shortcutKeys)
        {
            this.message = message;
        }

        public string Message => message;
    }
}
