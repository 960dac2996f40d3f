/*
 * Link button that runs the Action it was given when activated. A null Action makes activation do
 * nothing.
 */
using System;

namespace Zenranix.Modeler.Controls.Buttons
{
    public class InternalLinkButton : LinkButtonBase
    {
        public InternalLinkButton(string text, Action action = null) : base(text)
        {
            Action = action;
        }
        
        public Action Action { get; set; }
        
        protected override void OnLinkActivated()
        {
            Action?.Invoke();
        }
    }
}
