/*
 * Produces the modification rows that describe how the new unit's contents differ from the base
 * unit's. It indexes the base contents by GUID and runs GuidUnifier over that index and the new
 * contents. It then builds typed dictionaries for both units and computes the raw differences. All
 * of this goes to the injected pipeline, which turns it into the returned rows.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Common;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle.Differences;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Properties;
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.VersionControl.Diffing
{
    internal class DifferencesRenderer : IDifferencesRenderer
    {
        private readonly IDifferencesRendererPipeline pipeline;
        private readonly MprUnit baseMprUnit;
        private readonly MprUnit newMprUnit;
        private readonly IStorageUnit container;

        public DifferencesRenderer(IDifferencesRendererPipeline pipeline, MprUnit baseMprUnit, MprUnit newMprUnit, IStorageUnit container)
        {
            this.pipeline = pipeline;
            this.baseMprUnit = baseMprUnit;
            this.newMprUnit = newMprUnit;
            this.container = container;
        }

        public IReadOnlyList<ModificationRow> GetModificationRows()
        {
            var baseContents = baseMprUnit.Contents;
            var baseDictionary = baseContents.CreateDictionary();

            var newContents = newMprUnit.Contents;
            
            // Unify runs before the typed dictionaries are built and before the differences are
            // computed, so both of those steps see the contents after unification; its return
            // value is not read.
            var guidUnifier = new GuidUnifier(baseDictionary, newContents);
            guidUnifier.Unify();

            var baseTypedDict = TypedDictionaryUtil.ToTypedDict(baseMprUnit, container);
            var newTypedDict = TypedDictionaryUtil.ToTypedDict(newMprUnit, container);


            // ComputeDifferences yields groups of differences; SelectMany flattens them into a
            // single sequence for the pipeline.
            var differences =
                new DifferenceComputer(baseDictionary, newContents) // Old style MprObjects
                .ComputeDifferences()
                .SelectMany(bucket => bucket);

            var rows =
                pipeline.Process(
                    baseContents,
                    baseTypedDict,
                    newContents,
                    newTypedDict,
                    differences);

            return rows;
        }
    }
}
