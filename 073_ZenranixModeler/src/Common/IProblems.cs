#nullable enable
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// Interface for objects which track problems that can occur while checking the model.
    /// </summary>
    public interface IProblems
    {
        /// <summary>
        /// Whether any problem of Error severity has been added.
        /// </summary>
        bool HasErrors { get; }

        /// <summary>
        /// The names of the identifiers that are marked as concerning the project security. Indicates
        /// that the user should also add roles to these things.
        /// </summary>
        IEnumerable<IIdentifier> IdsThatNeedModuleRoles { get; }

        /// <summary>
        /// All the problems.
        /// </summary>
        IEnumerable<Problem> GetAllProblems();

        /// <summary>
        /// A copy of this collection that starts with no problems.
        /// </summary>
        IProblems CopyWithoutProblems();

        /// <summary>
        /// Adds an error and returns it, so that it can be made as precise as possible.
        /// </summary>
        IProblem AddError(ProblemDescription error);

        /// <summary>
        /// Older string-format variant of AddError. messageFormat and args follow string.Format
        /// rules, so literal braces in the text must be doubled.
        /// </summary>
        [StringFormatMethod("messageFormat")]
        IProblem LegacyAddError(string messageFormat, params object[] args);

        /// <summary>
        /// Adds a warning and returns it, so that it can be made as precise as possible.
        /// </summary>
        IProblem AddWarning(ProblemDescription warning);

        /// <summary>
        /// Adds a deprecation warning message and returns the object, so that it can be made as precise as possible.
        /// </summary>
        IProblem AddDeprecation(ProblemDescription deprecation);

        /// <summary>
        /// Adds a problem. This method shouldn't be used directly, AddError, AddWarning and AddDeprecation should
        /// be used instead.
        /// </summary>
        void AddProblem(Problem problem);

        /// <summary>
        /// Adds a list of problems. All problems must be tied to a specific object.
        /// </summary>
        void AddProblems(IEnumerable<Problem> problemsToAdd);

        /// <summary>
        /// Usages recorded for the given document through AddUsages.
        /// </summary>
        IEnumerable<Usage> GetUsages(IDocumentObject document);

        /// <summary>
        /// All dependencies. Should only be used by debugging tools.
        /// </summary>
        IEnumerable<Usage> GetAllUsages();

        /// <summary>
        /// Records the usages found in document so GetUsages can return them later.
        /// </summary>
        void AddUsages(IDocumentObject document, IList<Usage> usages);
    }
}
