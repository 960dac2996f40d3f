using System.Collections.Generic;

namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// Adding several problems at once, for checks that first collect them.
    /// </summary>
    public static class ProblemsExtensions
    {
        public static void AddProblems(this IProblems problems, IEnumerable<Problem> problemsToAdd)
        {
            foreach (var problem in problemsToAdd)
            {
                problems.AddProblem(problem);
            }
        }
    }
}
