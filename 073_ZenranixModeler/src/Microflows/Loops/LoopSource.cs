/*
 * Abstract base for whatever drives a looped activity, stored as a model element owned by that
 * activity. Each kind supplies the variables its expressions read, draws its part of the loop
 * shape, and reports its own problems.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Debugger;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.Drawing;

namespace Zenranix.Modeler.Microflows.Loops
{
    [ModelClass("Microflows", "LoopSource", SdkName = "Microflows$LoopSource")]
    public abstract class LoopSource : DocumentObject<LoopedActivity>
    {
        internal abstract IEnumerable<Pointer<string>> Variables { get; }

        internal abstract void Draw(Graphics g, Rectangle rect, HighlightInfo highlightInfo);

        internal abstract void Check(IProblems problems);

        protected LoopSource(LoopedActivity container) : base(container) { }
    }
}
