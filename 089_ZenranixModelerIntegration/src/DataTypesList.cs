/*
 * A list of alternative data types. It renders as text joined with " or ", either on one line or
 * one entry per line, and can test whether any member fits an expected type.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;


namespace Zenranix.Modeler.Integration
{
    public class DataTypesList : List<DataType>
    {
        private const string OR_SEPARATOR = " or ";

        public override string ToString()
        {
            return ToString(showModuleNames: true);
        }

        public string ToString(bool showModuleNames)
        {
            return string.Join(OR_SEPARATOR, this.Select(d => d.ToString(showModuleNames)).ToArray());
        }

        /// <summary>
        /// Each line but the last ends with the separator. For two types, the first line ends in "
        /// or " and the second does not. On an empty list, this[Count - 1] throws when the
        /// enumeration is run.
        /// </summary>
        public IEnumerable<string> ToMultilineString(bool showModuleNames)
        {
            for (var i = 0; i < Count - 1; i++)
            {
                yield return this[i].ToString(showModuleNames) + OR_SEPARATOR;
            }

            yield return this[Count - 1].ToString(showModuleNames);
        }

        /// <summary>
        /// True if any member can be used as the expected type; an empty list gives false.
        /// </summary>
        public bool CanBeUsedAs(IHasContext context, DataType expectedType)
        {
            return this.Any(d => d.CanBeUsedAs(context, expectedType));
        }
    }
}
