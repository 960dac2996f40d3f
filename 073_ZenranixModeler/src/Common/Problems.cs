/*
 * Collects errors, warnings and deprecations, each capped at MAX_PROBLEM_COUNT, together with the
 * usages recorded per document object and the identifiers of public usages. An error past the cap
 * stops the caller with TooManyErrorsException, while excess warnings and deprecations are dropped
 * quietly. The first problem over a cap is replaced by one summary problem of the same severity.
 * CopyWithoutProblems hands its usage dictionary and identifier set to the copy, so both instances
 * keep seeing the same usages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Common
{
    public class Problems : IProblems
    {
        /// <summary>
        /// The cap is counted separately for each severity, so up to 1336 of each kind can be kept.
        /// </summary>
        internal const int MAX_PROBLEM_COUNT = 1336;

        private readonly List<Problem> problems;
        /// <summary>
        /// Usage lists keyed by the document object they were recorded for.
        /// </summary>
        private readonly IDictionary<IDocumentObject, List<Usage>> documentsUsages;
        /// <summary>
        /// Identifiers of usages marked as public use. The set ignores duplicates.
        /// </summary>
        private readonly ISet<IIdentifier> publicIds;

        /// <summary>
        /// Only problems added after construction count toward the warning and deprecation caps.
        /// </summary>
        private int warningCount;
        private int deprecationCount;

        public Problems(IEnumerable<Problem>? problems = null) : this(new Dictionary<IDocumentObject, List<Usage>>(), new HashSet<IIdentifier>(),
            problems)
        {
        }

        private Problems(
            IDictionary<IDocumentObject, List<Usage>> documentsUsages,
            ISet<IIdentifier> publicIds,
            IEnumerable<Problem>? problems = null)
        {
            this.publicIds = publicIds;
            this.documentsUsages = documentsUsages;
            
            this.problems = problems?.ToList() ?? new List<Problem>();
            // Errors passed in count toward the cap, so fewer errors can be added after
            // construction.
            ErrorCount = this.problems.Count(p => p.Severity == ProblemSeverity.Error);
        }

        public int ErrorCount { get; private set; }
        public bool HasErrors => ErrorCount > 0;
        public IEnumerable<IIdentifier> IdsThatNeedModuleRoles => publicIds;

        public IEnumerable<Problem> GetAllProblems() => problems;

        public IProblems CopyWithoutProblems()
        {
            // The same dictionary and set objects are passed on, so usages added through either
            // instance are visible to both. The problem list and the counters start empty.
            return new Problems(documentsUsages, publicIds);
        }

        public virtual IProblem AddError(ProblemDescription error)
        {
            return AddProblem(new Problem(ProblemSeverity.Error, error));
        }

        public virtual IProblem LegacyAddError(string messageFormat, params object[] args)
        {
            // The message is formatted and localized from a format string and arguments, without a
            // ProblemDescription.
            return AddProblem(new Problem(ProblemSeverity.Error, Localizations.I18n(messageFormat, args)));
        }

        public virtual IProblem AddWarning(ProblemDescription warning)
        {
            return AddProblem(new Problem(ProblemSeverity.Warning, warning));
        }

        public virtual IProblem AddDeprecation(ProblemDescription deprecation)
        {
            return AddProblem(new Problem(ProblemSeverity.Deprecation, deprecation));
        }

        void IProblems.AddProblem(Problem problem) => AddProblem(problem);

        public void AddProblems(IEnumerable<Problem> problemsToAdd)
        {
            foreach (var problem in problemsToAdd)
            {
                AddProblem(problem);
            }
        }

        public IEnumerable<Usage> GetUsages(IDocumentObject document)
        {
            if (!documentsUsages.ContainsKey(document))
            {
                return Enumerable.Empty<Usage>();
            }
            
            // Returns the stored list itself, not a copy.
            return documentsUsages[document];
        }

        public IEnumerable<Usage> GetAllUsages()
        {
            return documentsUsages.Values.SelectMany(v => v);
        }

        public void AddUsages(IDocumentObject document, IList<Usage> usages)
        {
            if (documentsUsages.ContainsKey(document))
            {
                // Usages for an existing document are appended. A new document gets a copy of the
                // list, so later changes to the caller's list are not seen.
                documentsUsages[document].AddRange(usages);
            }
            else
            {
                documentsUsages.Add(document, usages.ToList());
            }

            foreach (var publicUsage in usages.Where(u=>u.IsPublicUse))
            {
                publicIds.Add(publicUsage.Identifier);
            }
        }

        /// <summary>
        /// Worked example with the cap of 1336 errors. The 1337th error stores the CE6478 summary
        /// in place of itself and throws. The 1338th and every later error throw without storing
        /// anything, so the list ends with 1336 errors plus the summary. A warning over its cap is
        /// returned but not stored, so calls chained on it change nothing in the list.
        /// </summary>
        private Problem AddProblem(Problem problem)
        {
            if (problem.Severity == ProblemSeverity.Error)
            {
                ErrorCount++;
                if (ErrorCount > MAX_PROBLEM_COUNT)
                {
                    if (ErrorCount == MAX_PROBLEM_COUNT + 1)
                    {
                        problems.Add(new Problem(ProblemSeverity.Error, ProblemDescriptions.CE6478__MANY_ERRORS_ONLY_DISPLAYING_FIRST(MAX_PROBLEM_COUNT.ToString())));
                    }

                    throw new TooManyErrorsException();
                }
            }

            if (problem.Severity == ProblemSeverity.Warning)
            {
                warningCount++;
                if (warningCount > MAX_PROBLEM_COUNT)
                {
                    if (warningCount == MAX_PROBLEM_COUNT + 1)
                    {
                        problems.Add(new Problem(ProblemSeverity.Warning, ProblemDescriptions.CW9511__TOO_MANY_WARNINGS(MAX_PROBLEM_COUNT.ToString())));
                    }

                    return problem;
                }
            }

            if (problem.Severity == ProblemSeverity.Deprecation)
            {
                deprecationCount++;
                if (deprecationCount > MAX_PROBLEM_COUNT)
                {
                    if (deprecationCount == MAX_PROBLEM_COUNT + 1)
                    {
                        problems.Add(new Problem(ProblemSeverity.Deprecation,
                            ProblemDescriptions.CW9512__TOO_MANY_DEPRECATIONS(MAX_PROBLEM_COUNT.ToString())));
                    }

                    return problem;
                }
            }

            problems.Add(problem);
            return problem;
        }
    }
}
