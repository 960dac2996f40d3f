/*
 * A test double built on Problems. Each add method it overrides still records the problem through
 * the base class. The method then returns a preset problem when one was supplied, or the recorded
 * one otherwise. The Contains overloads let tests check recorded problems by message, by predicate
 * or by description.
 */
using System;
using System.Linq;

namespace Zenranix.Modeler.Common.TestHelpers
{
    /*
     *   Usage:
     * 
     *   var testManager = new FakeProblems();
     *   SUT = new SomeClassToTest(testManager);
     *   testManager.Contains("some message").Should().Be(true);
     */
    public class FakeProblems : Problems
    {
        /// <summary>
        /// When set, every overridden add method returns this object instead of the problem it
        /// recorded.
        /// </summary>
        private readonly IProblem returnProblem;

        public FakeProblems(IUsages usages = null, IProblem returnProblem = null) 
            : base(usages, null)
        {
            this.returnProblem = returnProblem;
        }
        public override IProblem AddDeprecation(ProblemDescription deprecation)
        {
            // The base call still runs, so the problem is recorded even when returnProblem is
            // returned.
            var fakeProblem = base.AddDeprecation(deprecation);
            return returnProblem ?? fakeProblem;
        }

        public override IProblem LegacyAddDeprecation(string messageFormat, params object[] args)
        {
            var fakeProblem = base.LegacyAddDeprecation(messageFormat, args);
            return returnProblem ?? fakeProblem;
        }

        public override IProblem AddError(ProblemDescription error)
        {
            var fakeProblem = base.AddError(error);
            return returnProblem ?? fakeProblem;
        }

        public override IProblem LegacyAddError(string messageFormat, params object[] args)
        {
            var fakeProblem = base.LegacyAddError(messageFormat, args);
            return returnProblem ?? fakeProblem;
        }

        public override IProblem AddWarning(ProblemDescription warning)
        {
            var fakeProblem = base.AddWarning(warning);
            return returnProblem ?? fakeProblem;
        }

        public bool Contains(string message)
        {
            // Matches on exact message text only, regardless of error code.
            return GetAllProblems().Any(problem => problem.Message == message);
        }

        public bool Contains(Func<IProblemInfo, bool> predicate)
        {
            return GetAllProblems().Any(predicate);
        }

        public bool Contains(ProblemDescription problemDescription)
        {
            // If the expected error code starts with "CI", only the message is compared. Otherwise
            // the error code and message must both match.
            return GetAllProblems().Any(problem => (problemDescription.ErrorCode.StartsWith("CI") || problem.ErrorCode == problemDescription.ErrorCode) && problem.Message == problemDescription.Message);
        }
    }
}
