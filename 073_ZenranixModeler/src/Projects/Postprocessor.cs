/*
 * Runs Postprocess on each IPostprocess storage object that the walk from the given root reaches,
 * always returning true from the callback.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects
{
	[Service]
	public class Postprocessor: IPostprocessor
	{
		public void Postprocess(IStorageObject root)
		{
			root.ForEachStorageObjectDo<IPostprocess>(obj => { obj.Postprocess(); return true; }, false);
		}
	}
}
