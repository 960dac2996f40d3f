/*
 * Collects errors and deprecations found in expressions, in the order they were added. Both kinds
 * share one list, so Count, the indexer and enumeration include deprecations. Errors and HasErrors
 * consider only the Error kind.
 */
using System.Collections;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Utility.Expressions
{
    public class ErrorCollection : IEnumerable<Error>
    {
        private readonly IList<Error> errors = new List<Error>();

        /// <summary>
        /// Counts deprecations too; use Errors.Count for errors alone.
        /// </summary>
        public int Count => errors.Count;

        public void AddError(ProblemDescription problemDescription, TextRange range)
        {
            errors.Add(new Error(ErrorKind.Error, problemDescription, range));
        }

        public void LegacyAddError(LocalizableString text, TextRange range)
        {
            // Same as AddError, but built from plain localizable text through
            // Error.LegacyFromString.
            errors.Add(Error.LegacyFromString(ErrorKind.Error, text, range));
        }

        public void AddDeprecation(ProblemDescription problemDescription, TextRange range)
        {
            errors.Add(new Error(ErrorKind.Deprecation, problemDescription, range));
        }

        public void LegacyAddDeprecation(LocalizableString text, TextRange range)
        {
            errors.Add(Error.LegacyFromString(ErrorKind.Deprecation, text, range));
        }

        /// <summary>
        /// Builds the filtered list on every call.
        /// </summary>
        public bool HasErrors => Errors.Count > 0;

        /// <summary>
        /// Returns a new list each time, so changing it does not affect this collection.
        /// </summary>
        public List<Error> Errors => errors.Where(error => error.Kind == ErrorKind.Error).ToList();

        public bool HasDeprecations => errors.Any(error => error.Kind == ErrorKind.Deprecation);

        public Error this[int index]
        {
            get
            {
                // Example: with 3 entries, the valid indexes are 0 to 2; index 3 throws
                // IndexOutOfRangeException, not the ArgumentOutOfRangeException that List would
                // throw.
                if (index < 0 || index > errors.Count - 1)
                    throw new IndexOutOfRangeException();

                return errors[index];
            }
        }

        public IEnumerator<Error> GetEnumerator()
        {
            return errors.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
