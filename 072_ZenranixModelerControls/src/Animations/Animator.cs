/*
 * Collects animations in the order they are added and hands Start to the platform handler
 * registered for IHandler. That handler reaches the queued animations through the internal
 * Animations list, which the constructor creates empty.
 */
using System.Collections.Generic;
using Eto.Drawing;
using Eto;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Animations;

[Handler(typeof(IHandler))]
public class Animator : Widget
{
    public interface IHandler : Widget.IHandler
    {
        void Start();
    }

    private IHandler Handler => (IHandler)base.Handler;
    
    public Animator()
    {
        Animations = [];
    }

    internal List<Animation> Animations { get; }
    
    /// <summary>
    /// Returns this so calls can chain, as in new Animator().Add(a).Add(b).Start(); the same
    /// animation can be added twice, since nothing checks for duplicates.
    /// </summary>
    public Animator Add(Animation animation)
    {
        Animations.Add(animation);
        return this;
    }

    public void Start() => Handler.Start();
}
