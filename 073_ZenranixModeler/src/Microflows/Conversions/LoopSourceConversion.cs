using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Microflows.Conversions
{
	/// <summary>
	/// The <see cref="LoopSourceConversion"/> is a one time conversion that moves the iterator variable from the loop
	/// activity next to the loop source.
	/// </summary>
	public class LoopSourceConversion : OneTimeConversionBase
	{
		public override string Name => nameof(LoopSourceConversion);

		public override void Convert(IProject project)
		{
			// Materialised first so every loop gets its new source before any ids are fixed.
			var loops = project.GetAllStorageObjects<LoopedActivity>().ToList();
			loops.ForEach(
				loop => loop.LoopSource = new IterableList(loop)
				{
					VariableName = loop.OldIteratorVariableName,
					ListVariableName = loop.OldListVariableName
				});

			// Only outermost loops are passed to FixIDs; nested loops are left to the pass over
			// their enclosing loop.
			loops.Where(loop => !MicroflowUtil.IsInsideLoop(loop)).ForEach(FixIDs);
		}
	}
}
