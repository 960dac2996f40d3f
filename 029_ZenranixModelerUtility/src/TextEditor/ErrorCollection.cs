/*
 * Accumulates errors and deprecations in insertion order, each built from a problem description
 * or, through the Legacy methods, from plain text. Count, the indexer and enumeration cover both
 * kinds together. Errors and HasErrors look only at ErrorKind.Error entries, and HasDeprecations
 * looks only at deprecations.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Utility.TextEditor
{
    public class ErrorCollection : IEnumerable<Error>
    {
        private readonly IList<Error> errors;

        public ErrorCollection()
        {
            errors = new List<Error>();
        }

        public int Count => errors.Count;

        public void AddError(Zenranix.Modeler.Common.ProblemDescription problemDescription, TextRange range)
        {
            errors.Add(new Error(ErrorKind.Error, problemDescription, range));
        }

        public void LegacyAddError(string text, TextRange range)
        {
            errors.Add(Error.LegacyFromString(ErrorKind.Error, text, range));
        }

        public void AddDeprecation(Zenranix.Modeler.Common.ProblemDescription problemDescription, TextRange range)
        {
            errors.Add(new Error(ErrorKind.Deprecation, problemDescription, range));
        }

        public void LegacyAddDeprecation(string text, TextRange range)
        {
            errors.Add(Error.LegacyFromString(ErrorKind.Deprecation, text, range));
        }

        /// <summary>
        /// Builds the whole filtered list on each call just to test whether it is empty.
        /// </summary>
        public bool HasErrors => Errors.Count > 0;

        /// <summary>
        /// Returns a new list on every access, so changes made to it never affect the collection.
        /// </summary>
        public List<Error> Errors => 
            errors.Where(error => error.Kind == ErrorKind.Error).ToList();

        public bool HasDeprecations => errors.Any(error => error.Kind == ErrorKind.Deprecation);
        
        public Error this[int index]
        {
            get
            {
                // Rejects out-of-range indices before reaching the list. For example, with 3
                // entries, index 3 throws because 3 > 2.
                if (index < 0 || index > errors.Count - 1)
                {
                    throw new System.IndexOutOfRangeException();
                }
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
