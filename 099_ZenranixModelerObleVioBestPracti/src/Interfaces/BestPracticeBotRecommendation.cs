/*
 * Represents one finding of the best practice bot, together with the builder that creates it. The
 * builder gathers texts, the best practice, a cause location, usage locations and fixers through
 * chained With calls. Build then copies these into a new recommendation whose lists are exposed
 * read-only, and makes the cause location the first entry of the unfiltered list, and of the
 * filtered list when a filter was applied, unless the list already holds it.
 * FromRecommendationWithoutLocations starts a new recommendation from an existing one so that
 * different locations can be given. Outside this assembly, builders come only from CreateBuilder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.Analytics;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.Fixers;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces
{
    /// <summary>
    /// One detected breach of a best practice: its texts, the best practice it belongs to, its cause
    /// and usage locations and its fixers. Instances come only from the builder.
    /// </summary>
    public class BestPracticeBotRecommendation
    {
        /// <summary>
        /// None means no filter was applied; FilteredLocations then falls back to the full list.
        /// </summary>
        private Option<List<ILocation>> filteredLocations = Option.None;
        /// <summary>
        /// These lists are filled only by Build and are exposed through read-only views, so a
        /// recommendation's lists do not change after it is built.
        /// </summary>
        private readonly List<IBestPracticeBotFixer> fixers = new List<IBestPracticeBotFixer>();
        private readonly List<ILocation> nonFilteredLocations = new List<ILocation>();

        public BestPractice BestPractice { get; }
        public string Code { get; }
        public string ShortDescriptionForL1 { get; }
        public string DocumentationUrl { get; }
        public string L2Identified { get; }
        public string L2PotentialImpact { get; }
        public string L2HowToFix { get; }
        public string Note { get; }
        public string AlternativeOtherUsagesMenuLabel { get; }
        /// <summary>
        /// Without WithFilteredLocations, this property and NonFilteredLocations list the same
        /// locations.
        /// </summary>
        public ReadOnlyList<ILocation> FilteredLocations => (filteredLocations.HasValue ? filteredLocations.Value : nonFilteredLocations).ReadOnly();
        /// <summary>
        /// Build always dereferences the cause location, so every built recommendation has one.
        /// </summary>
        public ILocation CauseLocation => AnalyticsCauseLocation.CauseLocation;
        public RecommendationAnalyticsCauseLocation AnalyticsCauseLocation { get; }
        public ReadOnlyList<ILocation> NonFilteredLocations => nonFilteredLocations.ReadOnly();
        public IReadOnlyList<IBestPracticeBotFixer> Fixers => fixers.AsReadOnly();

        private BestPracticeBotRecommendation(BestPractice bestPractice, string code, string shortDescriptionForL1, string l2Identified,
            string l2PotentialImpact, string l2HowToFix, string documentationUrl, RecommendationAnalyticsCauseLocation analyticsCauseLocation,
            string note, string alternativeOtherUsagesMenuLabel)
        {
            BestPractice = bestPractice;
            Code = code;
            ShortDescriptionForL1 = shortDescriptionForL1;
            L2Identified = l2Identified;
            L2PotentialImpact = l2PotentialImpact;
            L2HowToFix = l2HowToFix;
            DocumentationUrl = documentationUrl;
            AnalyticsCauseLocation = analyticsCauseLocation;
            Note = note;
            AlternativeOtherUsagesMenuLabel = alternativeOtherUsagesMenuLabel;
        }

        /// <summary>
        /// Deferred, so CanFix runs again each time the result is enumerated.
        /// </summary>
        public IEnumerable<IBestPracticeBotFixer> GetFixersThatCanFix()
        {
            return fixers.Where(f => f.CanFix(this));
        }

        public static BestPracticeBotRecommendationBuilder CreateBuilder()
        {
            return new BestPracticeBotRecommendationBuilder();
        }

        public class BestPracticeBotRecommendationBuilder
        {
            /// <summary>
            /// Throws if no cause location has been set yet.
            /// </summary>
            public Guid CauseLocationId => analyticsCauseLocation.CauseLocationId;

            /// <summary>
            /// Stays None until WithFilteredLocations is called, and each such call replaces the
            /// filtered list.
            /// </summary>
            private Option<List<ILocation>> filteredLocations = Option.None;
            private readonly List<ILocation> nonFilteredLocations = new List<ILocation>();
            private readonly List<IBestPracticeBotFixer> fixers = new List<IBestPracticeBotFixer>();
            private BestPractice bestPractice;
            private string code;
            private string shortDescriptionForL1;
            private string l2Identified;
            private string l2PotentialImpact;
            private string l2HowToFix;
            private string documentationUrl;
            private string note;
            private string alternativeOtherUsagesMenuLabel;
            /// <summary>
            /// Must be set before Build, which throws otherwise, as CauseLocationId does.
            /// </summary>
            private RecommendationAnalyticsCauseLocation analyticsCauseLocation;

            internal BestPracticeBotRecommendationBuilder()
            {
            }

            /// <summary>
            /// A cause location must have been set. It is put first in both location lists when
            /// they do not hold it yet (locations match by their object's ID).
            /// </summary>
            public BestPracticeBotRecommendation Build()
            {
                // Two locations match only when both are DocumentLocation instances over objects
                // with the same ID. Any other kind of location never matches anything, not even
                // itself.
                bool EqualsFunc(ILocation location1, ILocation location2) =>
                    location1 is DocumentLocation d1 && location2 is DocumentLocation d2 && d1.Object.ID == d2.Object.ID;

                var recommendation = new BestPracticeBotRecommendation(bestPractice, code, shortDescriptionForL1, l2Identified,
                    l2PotentialImpact, l2HowToFix, documentationUrl, analyticsCauseLocation, note, alternativeOtherUsagesMenuLabel);

                var comparer = new GenericEqualityComparer<ILocation>(EqualsFunc);
                // The locations are copied into new lists, so the builder's lists are not shared
                // with the recommendation.
                if (filteredLocations.HasValue)
                {
                    recommendation.filteredLocations = new List<ILocation>();
                    recommendation.filteredLocations.Value.AddRange(filteredLocations.Value);
                    // For example, a filtered list B, C with cause A becomes A, B, C. A list B, A
                    // already holds the cause and stays as it is, with A second.
                    if (!recommendation.filteredLocations.Value.Contains(analyticsCauseLocation.CauseLocation, comparer))
                    {
                        recommendation.filteredLocations.Value.Insert(0, analyticsCauseLocation.CauseLocation);
                    }
                }

                recommendation.fixers.AddRange(fixers);

                recommendation.nonFilteredLocations.AddRange(nonFilteredLocations);
                // The same rule holds for the unfiltered list, which is never empty after Build:
                // with no locations added, it holds just the cause.
                if (!recommendation.nonFilteredLocations.Contains(analyticsCauseLocation.CauseLocation, comparer))
                {
                    recommendation.nonFilteredLocations.Insert(0, analyticsCauseLocation.CauseLocation);
                }

                return recommendation;
            }

            /// <summary>
            /// Copies everything except the locations; fixers are added to those already there.
            /// </summary>
            public BestPracticeBotRecommendationBuilder FromRecommendationWithoutLocations(BestPracticeBotRecommendation source)
            {
                // Fixers are appended, so calling this after WithFixer keeps the fixers already
                // added, and calling it twice repeats the source's fixers. The builder's locations
                // are left untouched.
                bestPractice = source.BestPractice;
                code = source.Code;
                shortDescriptionForL1 = source.ShortDescriptionForL1;
                l2Identified = source.L2Identified;
                l2PotentialImpact = source.L2PotentialImpact;
                l2HowToFix = source.L2HowToFix;
                documentationUrl = source.DocumentationUrl;
                fixers.AddRange(source.fixers);
                analyticsCauseLocation = source.AnalyticsCauseLocation;
                note = source.Note;
                alternativeOtherUsagesMenuLabel = source.AlternativeOtherUsagesMenuLabel;
                return this;
            }

            /// <summary>
            /// Takes the code and documentation link from the best practice.
            /// </summary>
            public BestPracticeBotRecommendationBuilder WithBestPractice(BestPractice practice)
            {
                // This also sets the code and documentation link, so a WithCode or
                // WithDocumentationUrl call must come after this one to take effect.
                bestPractice = practice;
                code = practice.Code;
                documentationUrl = practice.DocumentationUrl;
                return this;
            }

            public BestPracticeBotRecommendationBuilder WithCode(string value)
            {
                code = value;
                return this;
            }

            public BestPracticeBotRecommendationBuilder WithShortDescriptionForL1(string value)
            {
                shortDescriptionForL1 = value;
                return this;
            }

            public BestPracticeBotRecommendationBuilder WithL2Identified(string value)
            {
                l2Identified = value;
                return this;
            }

            public BestPracticeBotRecommendationBuilder WithL2PotentialImpact(string value)
            {
                l2PotentialImpact = value;
                return this;
            }

            public BestPracticeBotRecommendationBuilder WithL2HowToFix(string value)
            {
                l2HowToFix = value;
                return this;
            }

            public BestPracticeBotRecommendationBuilder WithDocumentationUrl(string value)
            {
                documentationUrl = value;
                return this;
            }

            public BestPracticeBotRecommendationBuilder WithUsageLocation(IDocumentObject obj)
            {
                // Usage locations are appended without removing duplicates; only the cause
                // location is checked against them in Build.
                nonFilteredLocations.Add(new DocumentLocation(obj));
                return this;
            }

            public BestPracticeBotRecommendationBuilder WithUsageLocations(IEnumerable<IDocumentObject> objects)
            {
                foreach (var obj in objects)
                {
                    WithUsageLocation(obj);
                }
                return this;
            }

            public BestPracticeBotRecommendationBuilder WithFixer(IBestPracticeBotFixer fixer)
            {
                fixers.Add(fixer);
                return this;
            }

            /// <summary>
            /// All given locations become the unfiltered list; those passing the predicate the
            /// filtered one.
            /// </summary>
            public BestPracticeBotRecommendationBuilder WithFilteredLocations(IEnumerable<ILocation> locations, Func<ILocation, bool> predicate)
            {
                // The sequence is read once into a list. All of its items are appended to the
                // unfiltered list, after any usage locations already added. The filtered list is
                // replaced with the items that pass the predicate.
                var allLocations = locations.ToList();
                filteredLocations = new List<ILocation>();
                filteredLocations.Value.AddRange(allLocations.Where(predicate));
                nonFilteredLocations.AddRange(allLocations);
                return this;
            }

            public BestPracticeBotRecommendationBuilder WithCauseLocation(RecommendationAnalyticsCauseLocation analyticsLocation)
            {
                analyticsCauseLocation = analyticsLocation;
                return this;
            }

            public BestPracticeBotRecommendationBuilder WithNote(string value)
            {
                note = value;
                return this;
            }

            /// <summary>
            /// The menu label used for the usage locations other than the cause.
            /// </summary>
            public BestPracticeBotRecommendationBuilder WithAlternativeOtherUsagesMenuLabel(string label)
            {
                alternativeOtherUsagesMenuLabel = label;
                return this;
            }
        }
    }
}
