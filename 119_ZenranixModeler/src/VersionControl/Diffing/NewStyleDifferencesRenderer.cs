/*
 * Computes new-style differences between the base and new project units and passes them,
 * flattened, with both contents to the supplied pipeline, which turns them into document status
 * items.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle.Differences;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.VersionControl.Diffing
{
	internal class NewStyleDifferencesRenderer: IDifferencesRenderer
	{
		private readonly IDifferencesRendererPipeline pipeline;
		private readonly MprUnit baseMprUnit;
		private readonly MprUnit newMprUnit;

		public NewStyleDifferencesRenderer(IDifferencesRendererPipeline pipeline, MprUnit baseMprUnit, MprUnit newMprUnit)
		{
			this.pipeline = pipeline;
			this.baseMprUnit = baseMprUnit;
			this.newMprUnit = newMprUnit;
		}

		/// <summary>
		/// Recomputes on every call. Buckets are flattened in their original order without removing
		/// duplicates, so the pipeline sees every difference of every bucket.
		/// </summary>
		public IReadOnlyList<DocumentStatusItem> GetDocumentStatusItems()
		{
			var baseContents = baseMprUnit.Contents;
			var newContents = newMprUnit.Contents;
			var differenceComputer = new DifferenceComputer(baseContents, newContents);
			var buckets = differenceComputer.ComputeDifferences();
			var differences = buckets.SelectMany<DifferenceBucket, IDifference>(bucket => bucket);
			return pipeline.Process(baseContents, newContents, differences);
		}
	}
}
