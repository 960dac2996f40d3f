/*
 * Describes one performance recommendation: its code, texts, documentation link, note, cause
 * location, fixers, a full location list and an optional filtered view of it. Only the nested
 * builder fills the fields. Its With methods record values, and Build copies them into a new
 * recommendation and makes sure the cause location appears in each location list.
 * FromRecommendationWithoutLocations lets a recommendation be rebuilt with new locations while
 * keeping everything else.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.ObleVio.PerformanceBot.Interfaces.Analytics;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces.Fixers;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces
{
    public class PerformanceBotRecommendation
    {
        /// <summary>
        /// None means no filter was set on the builder; when a filter is present, Build has already
        /// added the cause location, so the list is never empty.
        /// </summary>
        private Option<List<ILocation>> filteredLocations = Option.None;
        private readonly List<IStaticCodeAnalysisFixer> fixers = new List<IStaticCodeAnalysisFixer>();
        private readonly List<ILocation> nonFilteredLocations = new List<ILocation>();

        public string Code { get; }
        public string ShortDescriptionForL1 { get; }
        public string DocumentationUrl { get; }
        public string L2Identified { get; }
        public string L2PotentialImpact { get; }
        public string L2HowToFix { get; }
        public string Note { get; }
        /// <summary>
        /// Falls back to nonFilteredLocations when no filter was set on the builder.
        /// </summary>
        public ReadOnlyList<ILocation> FilteredLocations => (filteredLocations.HasValue ? filteredLocations.Value : nonFilteredLocations).ReadOnly();
        /// <summary>
        /// Read through AnalyticsCauseLocation, which Build needs in order to complete, so every
        /// built recommendation has a cause location.
        /// </summary>
        public ILocation CauseLocation => AnalyticsCauseLocation.CauseLocation;
        public RecommendationAnalyticsCauseLocation AnalyticsCauseLocation { get; }
        public ReadOnlyList<ILocation> NonFilteredLocations => nonFilteredLocations.ReadOnly();

        private PerformanceBotRecommendation(string code, string shortDescriptionForL1, string l2Identified, string l2PotentialImpact,
            string l2HowToFix, string documentationUrl, RecommendationAnalyticsCauseLocation analyticsCauseLocation, string note)
        {
            Code = code;
            ShortDescriptionForL1 = shortDescriptionForL1;
            L2Identified = l2Identified;
            L2HowToFix = l2HowToFix;
            L2PotentialImpact = l2PotentialImpact;
            DocumentationUrl = documentationUrl;
            AnalyticsCauseLocation = analyticsCauseLocation;
            Note = note;
        }

        /// <summary>
        /// Where is deferred, so CanFix runs on each fixer every time the result is enumerated and
        /// reflects conditions at that moment.
        /// </summary>
        public IEnumerable<IStaticCodeAnalysisFixer> GetFixersThatCanFix()
        {
            return fixers.Where(f => f.CanFix(this));
        }

        public static PerformanceBotRecommendationBuilder CreateBuilder()
        {
            return new PerformanceBotRecommendationBuilder();
        }

        /// <summary>
        /// Fluent builder: every With method stores its argument and returns the same builder so
        /// calls can chain, and nothing is checked until Build.
        /// </summary>
        public class PerformanceBotRecommendationBuilder
        {
            /// <summary>
            /// Reads through the stored cause location, so it throws a NullReferenceException until
            /// WithCauseLocation or FromRecommendationWithoutLocations has set one.
            /// </summary>
            public Guid CauseLocationId => analyticsCauseLocation.CauseLocationId;

            private Option<List<ILocation>> filteredLocations = Option.None;
            private readonly List<ILocation> nonFilteredLocations = new List<ILocation>();
            private readonly List<IStaticCodeAnalysisFixer> fixers = new List<IStaticCodeAnalysisFixer>();
            private string code;
            private string shortDescriptionForL1;
            private string l2Identified;
            private string l2PotentialImpact;
            private string l2HowToFix;
            private string documentationUrl;
            private string note;
            private RecommendationAnalyticsCauseLocation analyticsCauseLocation;

            internal PerformanceBotRecommendationBuilder()
            {
            }

            public PerformanceBotRecommendation Build()
            {
                // Two locations count as the same when the objects they wrap have the same ID. The
                // casts throw InvalidCastException for any location that is not a
                // DocumentLocation, so every location, the cause included, must be one.
                bool EqualsFunc(ILocation location1, ILocation location2) => ((DocumentLocation) location1).Object.ID
                                                                             == ((DocumentLocation) location2).Object.ID;

                // A cause location must be set before Build, because the checks below dereference
                // it. The builder's lists are copied into new lists, so later builder calls do not
                // change this recommendation.
                var recommendation = new PerformanceBotRecommendation(
                    code, shortDescriptionForL1, l2Identified, l2PotentialImpact,
                    l2HowToFix, documentationUrl, analyticsCauseLocation, note: note);

                if (filteredLocations.HasValue)
                {
                    recommendation.filteredLocations = new List<ILocation>();
                    recommendation.filteredLocations.Value.AddRange(filteredLocations.Value);
                    if (!recommendation.filteredLocations.Value.Contains(
                        analyticsCauseLocation.CauseLocation,
                        new GenericEqualityComparer<ILocation>(EqualsFunc)))
                    {
                        // The cause location goes first only when it is missing; if the filter
                        // already kept it, it stays where it is. Example: filtered [B, C] with
                        // cause A becomes [A, B, C], while cause C leaves [B, C] unchanged.
                        recommendation.filteredLocations.Value.Insert(0, analyticsCauseLocation.CauseLocation);
                    }
                }

                recommendation.fixers.AddRange(fixers);

                recommendation.nonFilteredLocations.AddRange(nonFilteredLocations);
                if (!recommendation.nonFilteredLocations.Contains(
                    analyticsCauseLocation.CauseLocation,
                    new GenericEqualityComparer<ILocation>(EqualsFunc)))
                {
                    // The same rule applies to the full list: usage locations [X, Y] with cause Z
                    // give [Z, X, Y], so every built recommendation lists its cause location at
                    // least once.
                    recommendation.nonFilteredLocations.Insert(0, analyticsCauseLocation.CauseLocation);
                }

                return recommendation;
            }

            /// <summary>
            /// Copies every field except the two location lists. Fixers are appended to any already
            /// added rather than replacing them, while the other fields overwrite earlier With
            /// calls.
            /// </summary>
            public PerformanceBotRecommendationBuilder FromRecommendationWithoutLocations(PerformanceBotRecommendation source)
            {
                code = source.Code;
                shortDescriptionForL1 = source.ShortDescriptionForL1;
                l2Identified = source.L2Identified;
                l2PotentialImpact = source.L2PotentialImpact;
                l2HowToFix = source.L2HowToFix;
                documentationUrl = source.DocumentationUrl;
                fixers.AddRange(source.fixers);
                analyticsCauseLocation = source.AnalyticsCauseLocation;
                note = source.Note;

                return this;
            }

            public PerformanceBotRecommendationBuilder WithCode(string _code)
            {
                code = _code;

                return this;
            }

            public PerformanceBotRecommendationBuilder WithShortDescriptionForL1(string _shortDescriptionForL1)
            {
                shortDescriptionForL1 = _shortDescriptionForL1;

                return this;
            }

            public PerformanceBotRecommendationBuilder WithL2Identified(string _l2Identified)
            {
                l2Identified = _l2Identified;

                return this;
            }

            public PerformanceBotRecommendationBuilder WithL2PotentialImpact(string _l2PotentialImpact)
            {
                l2PotentialImpact = _l2PotentialImpact;

                return this;
            }

            public PerformanceBotRecommendationBuilder WithL2HowToFix(string _l2HowToFix)
            {
                l2HowToFix = _l2HowToFix;

                return this;
            }

            /// <summary>
            /// Wraps the object in a DocumentLocation, which is the type that Build's comparison
            /// expects.
            /// </summary>
            public PerformanceBotRecommendationBuilder WithUsageLocation(IDocumentObject obj)
            {
                nonFilteredLocations.Add(new DocumentLocation(obj));

                return this;
            }

            public PerformanceBotRecommendationBuilder WithUsageLocations(IEnumerable<IDocumentObject> objects)
            {
                objects.ForEach(a => WithUsageLocation(a));

                return this;
            }

            public PerformanceBotRecommendationBuilder WithDocumentationUrl(string _documentationUrl)
            {
                documentationUrl = _documentationUrl;

                return this;
            }

            public PerformanceBotRecommendationBuilder WithFixer(IStaticCodeAnalysisFixer fixer)
            {
                fixers.Add(fixer);

                return this;
            }

            /// <summary>
            /// The input is enumerated once into a list, so the predicate and the full copy see the
            /// same items. Example: [A, B, C] with a predicate that keeps only A gives filtered [A]
            /// and adds A, B and C to the non-filtered list. A second call replaces the filtered
            /// list but appends to the non-filtered one.
            /// </summary>
            public PerformanceBotRecommendationBuilder WithFilteredLocations(IEnumerable<ILocation> locations, Func<ILocation, bool> predicate)
            {
                var allLocations = locations.ToList();

                filteredLocations = new List<ILocation>();
                filteredLocations.Value.AddRange(allLocations.Where(predicate));
                nonFilteredLocations.AddRange(allLocations);

                return this;
            }

            public PerformanceBotRecommendationBuilder WithCauseLocation(RecommendationAnalyticsCauseLocation analyticsLocation)
            {
                analyticsCauseLocation = analyticsLocation;

                return this;
            }
            
            public PerformanceBotRecommendationBuilder WithNote(string note)
            {
                this.note = note;

                return this;
            }
        }
    }
}
