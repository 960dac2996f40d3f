/*
 * Immutable sequence of path steps that identifies an element in a tree. Every change (AddStep,
 * AddNameStep, RemoveLastStep, RuntimePath) builds a new path. The constructor copies the incoming
 * steps and precomputes FullPath, which is each step's storage text joined with '|'. Equality
 * compares FullPath, StartsWith compares steps one by one, and FromStorage splits stored text back
 * into steps for the storage converter.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
    [DebuggerDisplay("{DebuggerDisplay, nq}")]
    public sealed class ElementPath : IElementPath
    {
        [UsedImplicitly]
        public static readonly IElementPath Empty = new ElementPath();

        /// <summary>
        /// Single-step marker paths named "(parameter)" and "(parent)". IsParameterPath and
        /// IsParentPath test against them by value equality, not by reference.
        /// </summary>
        public static readonly IElementPath MappingParameterPath = new ElementPath().AddNameStep("(parameter)");

        public static readonly IElementPath MappingParentPath = new ElementPath().AddNameStep("(parent)");

        private const char STEP_SEPARATOR = '|';
        
        public string FullPath { get; }

        /// <summary>
        /// Owned copy of the steps that is never changed after construction, which keeps the
        /// precomputed FullPath consistent with Steps.
        /// </summary>
        private readonly List<IElementPathStep> steps;

        public ElementPath()
            : this(new List<IElementPathStep>())
        {
        }

        public ElementPath(IElementPathStep step)
            : this(new List<IElementPathStep> {step})
        {
        }

        public ElementPath(IEnumerable<IElementPathStep> steps)
        {
            // Copying into a new list detaches the path from the caller's collection. It also runs
            // deferred queries, such as the Where in RuntimePath, exactly once.
            var stepsList = new List<IElementPathStep>(steps);
            Validate.ListArgument(stepsList, nameof(steps));

            this.steps = stepsList;
            FullPath = ToStorage();
        }

        public IReadOnlyList<IElementPathStep> Steps
        {
            get { return steps; }
        }

        public IElementPathStep LastStep
        {
            get { return steps.LastOrDefault(); }
        }

        public bool IsEmpty
        {
            get { return !steps.Any(); }
        }

        /// <summary>
        /// The steps are filtered before the path is built, so FullPath holds only the runtime
        /// steps and Equals on the result compares the filtered text.
        /// </summary>
        public IElementPath RuntimePath
        {
            get
            {
                var path = new ElementPath(steps.Where(s => s.GetIsRuntimeStep()));

                return path;
            }
        }

        public bool IsParentPath
        {
            get { return Equals(MappingParentPath); }
        }

        public bool IsParameterPath
        {
            get { return Equals(MappingParameterPath); }
        }

        public IElementPath AddNameStep(string name)
        {
            return AddStep(new ElementPathStep(new QName("", name), new QName("", "")));
        }

        public IElementPath AddStep(IElementPathStep step)
        {
            return new ElementPath(new List<IElementPathStep>(steps) {step});
        }

        public IElementPath RemoveLastStep()
        {
            // A path needs at least two steps to be shortened, so a single-step or empty path
            // throws instead of becoming empty. A three-step path yields a new two-step path.
            if (steps.Count < 2)
            {
                throw new InvalidOperationException();
            }
            return new ElementPath(steps.Take(steps.Count - 1));
        }

        [ToStorage]
        public string ToStorage()
        {
            var sb = new StringBuilder();
            foreach (var step in steps)
            {
                if (sb.Length > 0)
                    sb.Append(STEP_SEPARATOR);
                sb.Append(step.ToStorage());
            }
            return sb.ToString();
        }

        [FromStorage]
        public static IElementPath FromStorage(string text)
        {
            var result = new List<IElementPathStep>();
            // Each '|'-separated part becomes one step through ElementPathStep.FromStorage. For
            // example, "a|b^t" yields one step parsed from "a" and one parsed from "b^t".
            var split = text.Split(STEP_SEPARATOR);
            foreach (var part in split)
            {
                IElementPathStep step = ElementPathStep.FromStorage(part);
                result.Add(step);
            }
            return new ElementPath(result);
        }

        public string ToDisplayString()
        {
            return string.Join("/", steps.Select(step => step.ToDisplayString()));
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;

            var other = obj as ElementPath;
            if (other == null)
                return false;

            // Only the precomputed storage text is compared, so two distinct path objects built
            // from equal steps are equal.
            return FullPath == other.FullPath;
        }

        public override int GetHashCode()
        {
            // XOR of the step hashes ignores order and cancels repeated steps. The paths a|b and
            // b|a hash alike, and a path of two equal steps hashes to 0.
            return steps.Aggregate(0, (int hashCode, IElementPathStep step) => hashCode ^ step.GetHashCode());
        }

        public bool StartsWith(IElementPath subPath)
        {
            // An empty subPath matches any path, and a subPath longer than this path never
            // matches. Otherwise steps are compared pairwise from the start using each step's
            // Equals.
            var subCount = subPath.Steps.Count;
            if (steps.Count < subCount)
                return false;

            for (var i = 0; i < subCount; i++)
            {
                if (!steps[i].Equals(subPath.Steps[i]))
                    return false;
            }
            return true;
        }

        public string DebuggerDisplay
        {
            get
            {
                var allSteps = from s in steps select s.ToDebugString();
                return string.Join("|", allSteps);
            }
        }
    }

    public static class ElementPathExtensions
    {
        /// <summary>
        /// Treats null like an empty path, so a possibly missing path can be tested in one call.
        /// </summary>
        public static bool IsNullOrEmpty(this IElementPath path) =>
            path is null || path.IsEmpty;
    }
}
