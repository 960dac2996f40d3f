/*
 * Collects problems of one run and counts them per severity, and holds a usages collection next to
 * them. Each severity is capped at MAX_PROBLEM_COUNT. An error past the cap throws
 * TooManyErrorsException, while warnings and deprecations past the cap are dropped silently. The
 * first overflow of each severity adds a single notice problem in its place.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Common {
    public class Problems : IProblems {
        /// <summary>
        /// The cap applies to each severity separately, not to the total.
        /// </summary>
        internal const int MAX_PROBLEM_COUNT = 1336;
        readonly List<Problem> problems;
        int warningCount;
        int deprecationCount;

        public Problems(IUsages usages, IEnumerable<Problem> problems = null) {
            // ErrorCount starts from the errors in the given list, but the warning and deprecation
            // counters start at zero. Problems passed in here are not capped.
            this.problems = problems?.ToList() ?? new List<Problem>();
            Usages = usages;
            ErrorCount = this.problems.Count(p => p.Severity == ProblemSeverity.Error);
        }

        public int ErrorCount { get; private set; }
        public bool HasErrors => ErrorCount > 0;
        public IUsages Usages { get; }
        public IEnumerable<Usage> GetAllUsages() => Usages.GetAllUsages();

        public IEnumerable<IProblemInfo> GetAllProblems() => problems;

        public virtual IProblem AddError(ProblemDescription error)
            => AddProblem(new Problem(ProblemSeverity.Error, error));

        public virtual IProblem LegacyAddError(string messageFormat, params object[] args)
            => AddProblem(new Problem(ProblemSeverity.Error, messageFormat, args));

        public virtual IProblem AddWarning(ProblemDescription warning)
            => AddProblem(new Problem(ProblemSeverity.Warning, warning));

        public virtual IProblem AddDeprecation(ProblemDescription deprecation)
            => AddProblem(new Problem(ProblemSeverity.Deprecation, deprecation));

        public virtual IProblem LegacyAddDeprecation(string messageFormat, params object[] args)
            => AddProblem(new Problem(ProblemSeverity.Deprecation, messageFormat, args));

        void IProblems.AddProblem(Problem problem)
            => AddProblem(problem);

        public void AddProblems(IEnumerable<Problem> problemsToAdd) {
            foreach (var problem in problemsToAdd)
                AddProblem(problem);
        }

        public void AddUsages(IDocumentObject document, IList<Usage> usages) {
            foreach (var usage in usages)
                Usages.AddUsage(usage);
        }

        // The copy shares the usages collection; its problem list and counters start empty.
        public IProblems CopyWithoutProblems() => new Problems(Usages);

        /// <summary>
        /// Example for errors: the first 1336 are stored. The 1337th raises ErrorCount to 1337,
        /// adds the "Too many errors" notice instead of itself, and throws. Later errors throw
        /// without another notice. ErrorCount keeps counting past the cap. A warning past the cap
        /// is returned without being stored, so chained At calls on it still work but it is never
        /// listed.
        /// </summary>
        private Problem AddProblem(Problem problem) {
            if (problem.Severity == ProblemSeverity.Error) {
                ErrorCount++;
                if (ErrorCount > MAX_PROBLEM_COUNT) {
                    if (ErrorCount == (MAX_PROBLEM_COUNT + 1))
                        problems.Add(new Problem(ProblemSeverity.Error, "Too many errors. Only displaying the first {0}.", MAX_PROBLEM_COUNT));
                    throw new TooManyErrorsException();
                }
            } else if (problem.Severity == ProblemSeverity.Warning) {
                warningCount++;
                if (warningCount > MAX_PROBLEM_COUNT) {
                    if (warningCount == (MAX_PROBLEM_COUNT + 1))
                        problems.Add(new Problem(ProblemSeverity.Warning, "Too many warnings. Only displaying the first {0}.", MAX_PROBLEM_COUNT));
                    return problem;
                }
            } else if (problem.Severity == ProblemSeverity.Deprecation) {
                deprecationCount++;
                if (deprecationCount > MAX_PROBLEM_COUNT) {
                    if (deprecationCount == (MAX_PROBLEM_COUNT + 1))
                        problems.Add(new Problem(ProblemSeverity.Deprecation, "Too many deprecations. Only displaying the first {0}.", MAX_PROBLEM_COUNT));
                    return problem;
                }
            }
            problems.Add(problem);
            return problem;
        }
    }
}
