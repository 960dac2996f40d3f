/*
 * Describes one analysis finding by its code, descriptions and recommendation, plus the locations
 * it was found at, the fixers offered for it and an optional documentation tag. A problem can be
 * grown in place through its own fluent methods, which change and return the same instance, or
 * assembled through the nested Builder, whose Build copies every collected value into a new
 * problem. FromProblem and FromProblemWithoutLocations seed a builder from an existing problem, so
 * a changed copy can be produced without touching the original.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces.Fixers;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces
{
    public class StaticCodeAnalysisProblem
    {
        /// <summary>
        /// Stays None until WithDocument or a builder sets it; the private setter leaves only this
        /// class and its nested Builder able to change it.
        /// </summary>
        public Option<string> AssistDocsUrl { get; private set; } = Option.None;

        public string Code { get; }
        public string ShortDescriptionForL1 { get; }
        public string DescriptionForL2 { get; }
        public string Recommendation { get; }

        private readonly List<ILocation> locations = new List<ILocation>();
        public ReadOnlyList<ILocation> Locations => locations.ReadOnly();

        private readonly List<IStaticCodeAnalysisFixer> fixers = new List<IStaticCodeAnalysisFixer>();

        /// <summary>
        /// Filled only through Builder.WithNonFilteredLocations or a FromProblem copy; the problem
        /// itself has no method that adds to it.
        /// </summary>
        private readonly List<ILocation> nonFilteredLocations = new List<ILocation>();
        public ReadOnlyList<ILocation> NonFilteredLocations => nonFilteredLocations.ReadOnly();

        /// <summary>
        /// LINQ defers the Where, so CanFix is asked again each time the result is enumerated
        /// rather than once here.
        /// </summary>
        public IEnumerable<IStaticCodeAnalysisFixer> GetFixersThatCanFix()
        {
            return fixers.Where(f => f.CanFix(this));
        }

        /// <summary>
        /// True as soon as any fixer is attached, even if none of them can fix this problem.
        /// </summary>
        public bool IsFixerImplemented => fixers.Any();

        public StaticCodeAnalysisProblem(string code, string shortDescriptionForL1, string descriptionForL2, string recommendation)
        {
            Code = code;
            ShortDescriptionForL1 = shortDescriptionForL1;
            DescriptionForL2 = descriptionForL2;
            Recommendation = recommendation;
        }

        /// <summary>
        /// Mutates this problem instead of copying it; attaching the same fixer twice keeps both
        /// entries.
        /// </summary>
        public StaticCodeAnalysisProblem WithFixer(IStaticCodeAnalysisFixer fixer)
        {
            fixers.Add(fixer);
            return this;
        }

        public StaticCodeAnalysisProblem At(IDocumentObject obj)
        {
            locations.Add(new DocumentLocation(obj, ""));
            return this;
        }

        public StaticCodeAnalysisProblem AtAll(IEnumerable<IDocumentObject> objects)
        {
            objects.ForEach(a => At(a));
            return this;
        }
        /// <summary>
        /// The string is assigned through an implicit conversion to Option&lt;string&gt;, replacing
        /// any earlier value.
        /// </summary>
        public StaticCodeAnalysisProblem WithDocument(string documentTag)
        {
            AssistDocsUrl = documentTag;
            return this;
        }

        /// <summary>
        /// The Builder constructor is internal, so code outside this assembly has to start here.
        /// </summary>
        public static Builder Build() => new Builder();

        /// <summary>
        /// Fluent builder for use with static method Build()
        /// </summary>
        public class Builder
        {
            /// <summary>
            /// Text fields stay null unless set, and Build passes them to the constructor as they
            /// are.
            /// </summary>
            private string code;
            private string shortDescriptionForL1;
            private string descriptionForL2;
            private string recommendation;
            private Option<string> assistDocsUrl = Option.None;

            private readonly List<ILocation> locations = new List<ILocation>();
            private readonly List<IStaticCodeAnalysisFixer> fixers = new List<IStaticCodeAnalysisFixer>();
            private readonly List<ILocation> nonFilteredLocations = new List<ILocation>();

            internal Builder()
            {

            }

            /// <summary>
            /// Each builder list is copied into the new problem with AddRange, so later builder
            /// calls leave already built problems unchanged, and building twice gives two problems
            /// with separate lists holding the same entries.
            /// </summary>
            public StaticCodeAnalysisProblem Build()
            {
                var p =
                    new StaticCodeAnalysisProblem(code, shortDescriptionForL1, descriptionForL2, recommendation)
                    {
                        AssistDocsUrl = assistDocsUrl
                    };
                p.locations.AddRange(locations);
                p.fixers.AddRange(fixers);
                p.nonFilteredLocations.AddRange(nonFilteredLocations);
                return p;
            }

            /// <summary>
            /// Scalar values overwrite what the builder holds, but the three lists are appended to,
            /// so entries added earlier, or copied by a second call, remain beside the source's.
            /// </summary>
            public Builder FromProblem(StaticCodeAnalysisProblem source)
            {
                this.code = source.Code;
                this.shortDescriptionForL1 = source.ShortDescriptionForL1;
                this.descriptionForL2 = source.DescriptionForL2;
                this.recommendation = source.Recommendation;
                this.assistDocsUrl = source.AssistDocsUrl;

                locations.AddRange(source.locations);
                nonFilteredLocations.AddRange(source.nonFilteredLocations);
                fixers.AddRange(source.fixers);
                return this;
            }

            /// <summary>
            /// Copies the texts, documentation tag and fixers but neither location list, so the
            /// caller can supply new locations, for example through WithLocations.
            /// </summary>
            public Builder FromProblemWithoutLocations(StaticCodeAnalysisProblem source)
            {
                this.code = source.Code;
                this.shortDescriptionForL1 = source.ShortDescriptionForL1;
                this.descriptionForL2 = source.DescriptionForL2;
                this.recommendation = source.Recommendation;
                this.assistDocsUrl = source.AssistDocsUrl;
                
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

            public Builder WithDescriptionForL2(string descriptionForL2)
            {
                this.descriptionForL2 = descriptionForL2;
                return this;
            }

            public Builder WithRecommendation(string recommendation)
            {
                this.recommendation = recommendation;
                return this;
            }

            public Builder At(IDocumentObject obj)
            {
                locations.Add(new DocumentLocation(obj, ""));
                return this;
            }

            public Builder AtAll(IEnumerable<IDocumentObject> objects)
            {
                objects.ForEach(a => At(a));
                return this;
            }
            public Builder WithDocument(string documentTag)
            {
                assistDocsUrl = documentTag;
                return this;
            }

            public Builder WithFixer(IStaticCodeAnalysisFixer fixer)
            {
                fixers.Add(fixer);
                return this;
            }

            /// <summary>
            /// Appends rather than replaces, so after FromProblem the copied locations stay in
            /// front of these.
            /// </summary>
            public Builder WithLocations(IEnumerable<ILocation> locations)
            {
                this.locations.AddRange(locations);
                return this;
            }

            public Builder WithNonFilteredLocations(IEnumerable<ILocation> locations)
            {
                nonFilteredLocations.AddRange(locations);
                return this;
            }
        }
    }
}
