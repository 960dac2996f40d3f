/*
 * A menu task that runs a stored delegate when performed and carries a flag for showing a check
 * mark.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Zenranix.Modeler.Common.Tasks
{
    public class ActionTask : Task
    {
        private readonly Action action;
        private readonly bool checkMark;

        public ActionTask(string caption, Image image, Keys shortcutKeys, Action action, bool checkMark) : base(caption, image, shortcutKeys)
        {
            this.action = action;
            this.checkMark = checkMark;
        }

        public bool CheckMark => checkMark;

        /// <summary>
        /// Runs the delegate synchronously on the caller's thread.
        /// </summary>
        public void PerformAction()
        {
            action();
        }
    }
}
