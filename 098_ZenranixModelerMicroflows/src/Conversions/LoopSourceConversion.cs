/*
 * Runs once over every LoopedActivity in storage. It gives each one an IterableList loop source
 * built from its old iterator variable name and old list variable name. It then runs the inherited
 * FixIDs only on the loops that are not nested inside another loop.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.Projects.Conversions;
using System.Linq;

namespace Zenranix.Modeler.Microflows.Conversions
{
    public class LoopSourceConversion : OneTimeConversionBase
    {
        public override string Name
        {
            get
            {
                return "LoopSourceConversion";
            }
        }

        public override void Convert(IProject project)
        {
            var loops = project.GetAllStorageObjects<LoopedActivity>().ToList();
            loops.ForEach(loop =>
                {
                #pragma warning disable CS0618
                    loop.LoopSource = new IterableList(loop) { VariableName = loop.OldIteratorVariableName, ListVariableName = loop.OldListVariableName };
                #pragma warning restore CS0618
                });
            loops.Where(loop => !loop.IsInsideLoop()).ForEach(FixIDs);
        }
    }
}
