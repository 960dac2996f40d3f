/*
 * Holds one static-analysis finding: a code, short and detailed texts, a documentation link, the
 * document objects where it occurs and the fixers that may repair it. Every added location goes
 * into an unfiltered list, while an optional filtered list, set only through the nested Builder,
 * takes its place in Locations. The first object added becomes the cause id. A problem is made
 * either by the constructor plus chained At, AtAll and WithFixer calls, or through Builder, whose
 * FromProblemWithoutLocations copies texts and fixers but no locations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces.Fixers;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces
{
    public class StaticCodeAnalysisProblem
    {
        public string Code { get; }
        public string ShortDescriptionForL1 { get; }
        public string DocumentationUrl { get; }

        public string L2Identified { get; }
        public string L2PotentialImpact { get; }
        public string L2HowToFix { get; }

        /// <summary>
        /// Gives the filtered list when a filter was applied, otherwise every added location.
        /// </summary>
        public ReadOnlyList<ILocation> Locations =>
            FilteredLocations.ReadOnly();

        /// <summary>
        /// ID of the first object passed to At; later At calls leave it unchanged, and it stays
        /// null until a location is added.
        /// </summary>
        public Guid? CauseLocationId { get; private set; }

        /// <summary>
        /// None means no filter was applied; a filter that matched nothing is an empty list, and
        /// Locations then returns nothing instead of falling back to all locations.
        /// </summary>
        private Option<List<ILocation>> filteredLocations = Option.None;

        private List<ILocation> FilteredLocations =>
            !filteredLocations.HasValue
                ? nonFilteredLocations
                : filteredLocations.Value;

        /// <summary>
        /// Always all added locations, even those a filter hides from Locations.
        /// </summary>
        public ReadOnlyList<ILocation> NonFilteredLocations =>
            nonFilteredLocations.ReadOnly();

        private readonly List<IStaticCodeAnalysisFixer> fixers = new List<IStaticCodeAnalysisFixer>();
        private readonly List<ILocation> nonFilteredLocations = new List<ILocation>();

        /// <summary>
        /// Starts with no locations, fixers or filter and a null cause id; the three L2 arguments
        /// come in the order identified, impact, how to fix.
        /// </summary>
        public StaticCodeAnalysisProblem(
            string code,
            string shortDescriptionForL1,
            string l2Identified,
            string l2PotentialImpact,
            string l2HowToFix,
            string documentationUrl)
        {
            Code = code;
            ShortDescriptionForL1 = shortDescriptionForL1;
            L2Identified = l2Identified;
            L2HowToFix = l2HowToFix;
            L2PotentialImpact = l2PotentialImpact;
            DocumentationUrl = documentationUrl;
        }

        /// <summary>
        /// Appends and returns this same instance so calls chain; a fixer added twice is kept
        /// twice.
        /// </summary>
        public StaticCodeAnalysisProblem WithFixer(IStaticCodeAnalysisFixer fixer)
        {
            fixers.Add(fixer);
            return this;
        }

        /// <summary>
        /// Adds obj to the unfiltered list only, so on a problem that already has a filter the new
        /// location does not show in Locations.
        /// </summary>
        public StaticCodeAnalysisProblem At(IDocumentObject obj)
        {
            SetLocationId(obj);
            nonFilteredLocations.Add(new DocumentLocation(obj, ""));
            return this;
        }

        private void SetLocationId(IDocumentObject obj)
        {
            if (!CauseLocationId.HasValue)
            {
                CauseLocationId = obj.ID;
            }
        }

        /// <summary>
        /// Calls At in sequence order, so the first object becomes the cause unless one was set
        /// before; an empty sequence changes nothing.
        /// </summary>
        public StaticCodeAnalysisProblem AtAll(IEnumerable<IDocumentObject> objects)
        {
            objects.ForEach(a => At(a));
            return this;
        }

        /// <summary>
        /// Evaluated lazily: each CanFix is asked with this problem only when the result is
        /// enumerated, so it reflects the problem's state at that moment.
        /// </summary>
        public IEnumerable<IStaticCodeAnalysisFixer> GetFixersThatCanFix() =>
            this.fixers.Where(f => f.CanFix(this));

        public static Builder Build() => new Builder();
        /// <summary>
        /// Collects the same data in mutable fields and copies it into a fresh problem in Build;
        /// any text left unset stays null.
        /// </summary>
        public class Builder
        {
            private string code;
            private string shortDescriptionForL1;
            private string l2Identified;
            private string l2PotentialImpact;
            private string l2HowToFix;
            private string documentationUrl;
            private Guid? CauseLocationId { get; set; }

            private Option<List<ILocation>> filteredLocations = Option.None;

            private readonly List<ILocation> nonFilteredLocations = new List<ILocation>();
            private readonly List<IStaticCodeAnalysisFixer> fixers = new List<IStaticCodeAnalysisFixer>();

            internal Builder()
            {
            }

            /// <summary>
            /// Fills the new problem's own lists rather than sharing the builder's, so calling
            /// Build twice yields two problems with equal content that do not affect each other.
            /// </summary>
            public StaticCodeAnalysisProblem Build()
            {
                var res = new StaticCodeAnalysisProblem(
                    code,
                    shortDescriptionForL1,
                    l2Identified,
                    l2PotentialImpact,
                    l2HowToFix,
                    documentationUrl);

                // The filter is carried over only if WithFilteredLocations was called, keeping "no
                // filter" apart from an empty filter.
                if (filteredLocations.HasValue)
                {
                    res.filteredLocations = new List<ILocation>();
                    res.filteredLocations.Value.AddRange(filteredLocations.Value);
                }

                res.fixers.AddRange(fixers);
                res.nonFilteredLocations.AddRange(nonFilteredLocations);
                // Only At sets this id; WithFilteredLocations leaves it alone, so a problem built
                // from filtered locations alone has a null cause id.
                res.CauseLocationId = CauseLocationId;

                return res;
            }

            /// <summary>
            /// Overwrites any texts and link set earlier and appends the source's fixers to those
            /// already added; locations, filter and cause id are not copied.
            /// </summary>
            public StaticCodeAnalysisProblem.Builder FromProblemWithoutLocations(
                StaticCodeAnalysisProblem source)
            {
                code = source.Code;
                shortDescriptionForL1 = source.ShortDescriptionForL1;
                l2Identified = source.L2Identified;
                l2PotentialImpact = source.L2PotentialImpact;
                l2HowToFix = source.L2HowToFix;
                documentationUrl = source.DocumentationUrl;
                fixers.AddRange(source.fixers);
                return this;
            }

            public Builder WithCode(string code)
            {
                this.code = code;
                return this;
            }

            public Builder WithShortDescriptionForL1(string shortDescriptionForL1)
            {
                this.shortDescriptionForL1 = shortDescriptionForL1;
                return this;
            }

            public Builder WithL2Identified(string l2Identified)
            {
                this.l2Identified = l2Identified;
                return this;
            }

            public Builder WithL2PotentialImpact(string l2PotentialImpact)
            {
                this.l2PotentialImpact = l2PotentialImpact;
                return this;
            }

            public Builder WithL2HowToFix(string l2HowToFix)
            {
                this.l2HowToFix = l2HowToFix;
                return this;
            }

            private void SetLocationId(IDocumentObject obj)
            {
                if (!CauseLocationId.HasValue)
                {
                    CauseLocationId = obj.ID;
                }
            }

            /// <summary>
            /// As on the problem, the first call fixes the cause id and every call appends to the
            /// unfiltered list.
            /// </summary>
            public Builder At(IDocumentObject obj)
            {
                SetLocationId(obj);
                nonFilteredLocations.Add(new DocumentLocation(obj, ""));
                return this;
            }

            public Builder WithDocumentationUrl(string documentationUrl)
            {
                this.documentationUrl = documentationUrl;
                return this;
            }

            public Builder WithFixer(IStaticCodeAnalysisFixer fixer)
            {
                fixers.Add(fixer);
                return this;
            }

            /// <summary>
            /// Keeps the matches as the filter and all of them as unfiltered: three locations with
            /// one accepted give Locations of one and NonFilteredLocations of three. A second call
            /// replaces the filter but appends to the unfiltered list.
            /// </summary>
            public Builder WithFilteredLocations(
                IEnumerable<ILocation> locations,
                Func<ILocation, bool> predicate)
            {
                // Materialized once so the sequence is enumerated a single time for both the
                // filter and the full list.
                var allLocations = locations.ToList();
                filteredLocations = new List<ILocation>();
                filteredLocations.Value.AddRange(allLocations.Where(predicate));
                nonFilteredLocations.AddRange(allLocations);
                return this;
            }
        }
    }
}
