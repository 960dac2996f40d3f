/*
 * Test double for Problems that records each description passed to AddDeprecation, AddError and
 * AddWarning in public lists, while still letting the base class store it. Each add method returns
 * the problem given to the constructor if there is one, otherwise the problem the base created, so
 * tests can control what callers receive. The Contains overloads search every stored problem
 * through GetAllProblems.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Common.TestHelpers {
    public class FakeProblems : Problems {
        private readonly IProblem returnProblem;
        public List<ProblemDescription> Deprecations { get; } = new List<ProblemDescription>();
        public List<ProblemDescription> Errors { get; } = new List<ProblemDescription>();
        public List<ProblemDescription> Warnings { get; } = new List<ProblemDescription>();

        /// <summary>
        /// Leaving returnProblem null makes every add method pass on the base's own result.
        /// </summary>
        public FakeProblems(IProblem returnProblem = null) : base(null) {
            this.returnProblem = returnProblem;
        }

        public override IProblem AddDeprecation(ProblemDescription deprecation) {
            Deprecations.Add(deprecation);
            var problem = base.AddDeprecation(deprecation);
            return returnProblem ?? problem;
        }

        public override IProblem AddError(ProblemDescription error) {
            Errors.Add(error);
            var problem = base.AddError(error);
            return returnProblem ?? problem;
        }

        /// <summary>
        /// Goes only to the base class, so legacy errors appear in GetAllProblems but not in
        /// Errors.
        /// </summary>
        public override IProblem LegacyAddError(string messageFormat, params object[] args) {
            var problem = base.LegacyAddError(messageFormat, args);
            return returnProblem ?? problem;
        }

        public override IProblem AddWarning(ProblemDescription warning) {
            Warnings.Add(warning);
            var problem = base.AddWarning(warning);
            return returnProblem ?? problem;
        }

        public bool Contains(LocalizableString message) {
            return GetAllProblems().Any(problem => problem.Message.Equals(message));
        }

        /// <summary>
        /// Checks whether or not this instance holds a problem where the specified predicate evaluates to
        /// <code>true</code>.
        /// </summary>
        /// <param name="predicate">
        /// A function to test each problem in this instance for a condition.
        /// </param>
        public bool Contains(Func<IProblemInfo, bool> predicate) {
            return GetAllProblems().Any(predicate);
        }

        /// <summary>
        /// A description whose error code starts with "CI" matches on message alone, and any other
        /// must match both error code and message. For example, code "CI7" matches a stored problem
        /// with code "X1" and the same message.
        /// </summary>
        public bool Contains(ProblemDescription problemDescription) {
            return GetAllProblems().Any(problem => 
                (
                    problemDescription.ErrorCode.StartsWith("CI")
                    || problem.ErrorCode == problemDescription.ErrorCode
                )
                && problem.Message == problemDescription.Message);
        }
    }
}
