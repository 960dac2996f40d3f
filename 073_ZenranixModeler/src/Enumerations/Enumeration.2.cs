/*
 * Holds the ordered list of values for a named enumeration document. The same list is exposed to
 * the model as the persisted Values property and read-only through IEnumeration. Internal methods
 * add, remove and reorder entries, and adding also points the value's Container back at this
 * enumeration. Check reports an error for an empty list, runs each value's own check, and reports
 * one more error when any two names match ignoring case. ValuesString joins the captions for
 * display.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Enumerations
{
    [ModelClass("Enumerations", "Enumeration", SdkName = "Enumerations$Enumeration")]
    public sealed class Enumeration : NamedDocument, IEnumeration
    {
        #region Field declarations

        private readonly IList<EnumerationValue> values;

        #endregion

        #region IEnumerableType

        IEnumerable<IEnumerationValue> IEnumeration.Values => values;

        #endregion

        #region Properties

        /// <summary>
        /// Joins captions in list order with ", ": captions "Red" and "Green" give "Red, Green",
        /// and an empty list gives an empty string.
        /// </summary>
        public string ValuesString
        {
            get
            {
                IEnumerable<string> valueStrings = from enumValue in values select enumValue.Caption;
                return string.Join(", ", valueStrings);
            }
        }

        /// <summary>
        /// Asks the document type for an identifier built from this document's module and name, and
        /// casts the result to EnumerationIdentifier.
        /// </summary>
        public EnumerationIdentifier Identifier => (EnumerationIdentifier)DocumentType.CreateIdentifier(GetModule(), Name);

        #endregion

        #region Methods

        /// <summary>
        /// The value is appended at the end, and its Container is set to this enumeration so it
        /// refers back to its owner.
        /// </summary>
        internal void AddEnumValue(EnumerationValue enumValue)
        {
            values.Add(enumValue);
            enumValue.Container = this;
        }

        internal void RemoveEnumValue(EnumerationValue enumValue)
        {
            values.Remove(enumValue);
        }

        /// <summary>
        /// Removes the value and reinserts it one slot earlier, so index 2 becomes 1. The value
        /// must be in the list and not first, or the index arithmetic goes out of range.
        /// </summary>
        internal void MoveEnumValueUp(EnumerationValue enumValue)
        {
            int index = values.IndexOf(enumValue);
            values.RemoveAt(index);
            values.Insert(index - 1, enumValue);
        }

        /// <summary>
        /// Removes the value and reinserts it one slot later. With three items, index 1 is removed
        /// (two left) and reinserted at 2, which is the end. The value must be in the list and not
        /// last.
        /// </summary>
        internal void MoveEnumValueDown(EnumerationValue enumValue)
        {
            int index = values.IndexOf(enumValue);
            values.RemoveAt(index);
            values.Insert(index + 1, enumValue);
        }

        /// <summary>
        /// Returns the first value whose name matches exactly, with a case-sensitive ordinal
        /// comparison, or null when none matches.
        /// </summary>
        public IEnumerationValue FindValue(string name)
        {
            return values.FirstOrDefault(value => value.Name == name);
        }

        public override void Check(IProblems problems)
        {
            base.Check(problems);

            // Reported as an error rather than blocking, so the later checks still run on an empty
            // enumeration.
            if (values.Count == 0)
            {
                problems.AddError(ProblemDescriptions.CE0074__MISSING_ENUMERATION_VALUES).At(this);
            }

            // Names are gathered in the same pass that checks each value, so every value is
            // checked even when duplicates exist.
            var enumValueNames = new List<string>();
            foreach (EnumerationValue enumValue in values)
            {
                enumValueNames.Add(enumValue.Name);
                enumValue.Check(problems);
            }

            // Compares names ignoring case with the invariant culture, so "Red" and "red" collide.
            // A single error is added however many duplicates there are.
            if (enumValueNames.Duplicates(s => s, StringComparer.InvariantCultureIgnoreCase).Any())
            {
                problems.AddError(ProblemDescriptions.CE0075__DUPLICATE_ENUMERATION_VALUES).At(this);
            }
        }

        #endregion

        #region Constructors

        public Enumeration(IFolder container, string name) : base(container, name)
        {
            // A new enumeration starts with no values and fails Check until at least one is added.
            values = new List<EnumerationValue>();
        }

        /// <summary>
        /// Chains to the main constructor with an empty name.
        /// </summary>
        [UsedImplicitly]
        private Enumeration(IFolder container) : this(container, "")
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns the same mutable list that the internal add, remove and move methods change, and
        /// marks it persistent, public and mergeable.
        /// </summary>
        [ModelProperty("Values", RetentionType.Persistent, SdkName = "values", IsPublic = true, Mergeable = true)]
        public IList<EnumerationValue> Values => values;

        #endregion

        #region Help mapping

        
        public override string GetHelpPageName()
        {
            return "enumerations";
        }
        #endregion
    }
}
