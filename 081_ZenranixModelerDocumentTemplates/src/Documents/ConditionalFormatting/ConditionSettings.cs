/*
 * Holds the conditional formatting setup of a document object: an attribute identifier and a list
 * of conditions, one per value that attribute can take. CreateConditions rebuilds the list from an
 * attribute, UpdateConditions brings an existing list in line with the attribute's current values,
 * and Check only reports a mismatch without changing anything. For an enumeration attribute the
 * expected set is each enumeration value name plus "(empty)"; for a boolean attribute it is "true"
 * and "false". All three compare by name through the Contains overloads, and the attribute and
 * both condition lists are held in undo-aware wrappers owned by this object.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;

namespace Zenranix.Modeler.DocumentTemplates.Documents.ConditionalFormatting
{
    [ModelClass("DocumentTemplates", "ConditionSettings", SdkName = "DocumentTemplates$ConditionSettings")]
    public sealed class ConditionSettings : DocumentObject<IHasConditionalFormatting>, IConditionsContainer, IHasUsages
    {
        /// <summary>
        /// Backing list for both ConditionsStorage and Conditions; the methods below add and remove
        /// here directly instead of going through the wrapped Conditions list.
        /// </summary>
        private readonly UndoAwareList<Condition> conditions;

        public ConditionSettings(IHasConditionalFormatting container)
            : base(container)
        {
            conditions = new UndoAwareList<Condition>(this);
            oldConditions = new UndoAwareList<OldCondition>(this);
            // The attribute starts as null, so Check returns at once until an attribute is set.
            _attributeId = new UndoAware<AttributeIdentifier>(this, null, false);
        }

        /// <summary>
        /// The stored name "NewConditions" differs from the property name, and the stored name
        /// "Conditions" belongs to OldConditions, so these names must not be swapped.
        /// </summary>
        [ModelProperty("NewConditions", RetentionType.DefaultOrFalse, SdkName = "conditions")]
        private IList<Condition> ConditionsStorage
        {
            get { return conditions; }
        }

        private readonly UndoAwareList<OldCondition> oldConditions;

        /// <summary>
        /// The conditions of older models, stored as Conditions; UnifiedConditionConversion turns
        /// them into <see cref="Conditions"/>.
        /// </summary>
        [ModelProperty("Conditions", RetentionType.DefaultOrFalse)]
        internal IList<OldCondition> OldConditions
        {
            get { return oldConditions; }
        }

        [ModelProperty("Attribute", RetentionType.DefaultOrFalse, SdkName = "attribute", Optional = true)]
        public AttributeIdentifier AttributeId
        {
            get { return _attributeId.Value; }
            set { _attributeId.Value = value; }
        }

        private readonly UndoAware<AttributeIdentifier> _attributeId;

        public IList<Condition> Conditions
        {
            // Callers get the list through WrapWithDo, not the raw undo-aware list.
            get { return conditions.WrapWithDo(); }
        }

        public Identifier<IEnumeration> EnumId
        {
            get
            {
                // Resolves AttributeId against this object as an IAttr, takes its Type as an
                // EnumerationAttributeType and returns that type's EnumerationId; each
                // ObjectUtil.Apply call is given null as its fallback value.
                return ObjectUtil.Apply(ObjectUtil.Apply(IdentifierUtil.Resolve(AttributeId, this) as DomainModels.IAttr, a => a.Type, null) as DomainModels.EnumerationAttributeType, t => t.EnumerationId, null);
            }
        }

        /// <summary>
        /// Clears the list and rebuilds it; for an attribute of any type other than enumeration or
        /// boolean the list is left empty. Example: enumeration values Red and Green give the
        /// conditions Red, Green and "(empty)".
        /// </summary>
        internal void CreateConditions(Attr attr)
        {
            conditions.Clear();
            var enumerationAttrType = attr.Type as DomainModels.EnumerationAttributeType;
            if (enumerationAttrType != null)
            {
                foreach (var enumerationValue in enumerationAttrType.GetEnumerationValues())
                {
                    conditions.Add(new Condition(this, enumerationValue.Name, true));
                }

                // "(empty)" is added last and is the only condition created here with false as its
                // third argument.
                conditions.Add(new Condition(this, "(empty)", false));
            }
            else if (attr.Type is BooleanAttributeType)
            {
                conditions.Add(new Condition(this, "true", true));
                conditions.Add(new Condition(this, "false", true));
            }
        }

        internal void ClearConditions()
        {
            conditions.Clear();
        }

        /// <summary>
        /// Reached only through an IHasUsages reference and reports the usage as "Condition", while
        /// a direct call on ConditionSettings runs the public method below, which reports
        /// "Attribute".
        /// </summary>
        void IHasUsages.CollectUsages(AddUsageCallback addUsage)
        {
            addUsage(this, AttributeId, "Condition", null, null, true, false);
        }

        public void CollectUsages(AddUsageCallback addUsage)
        {
            addUsage(this, AttributeId, "Attribute", null, null, true, false);
        }

        /// <summary>
        /// Returns silently when no attribute is set, the list is empty or the attribute does not
        /// resolve; otherwise it adds CE0400 for an unsupported attribute type, or at most one
        /// CE0401 however many mismatches are found.
        /// </summary>
        internal void Check(IProblems problems)
        {
            if (AttributeId == null || Conditions.Count == 0)
            {
                return;
            }

            var resolvedAttribute = IdentifierUtil.Resolve(AttributeId, this);
            if (resolvedAttribute == null)
            {
                return;
            }

            if (!(resolvedAttribute.Type is BooleanAttributeType) && !(resolvedAttribute.Type is EnumerationAttributeType))
            {
                problems.AddError(ProblemDescriptions.CE0400__SELECTED_ATTRIBUTE_FOR_CONDITION_FOR_VISIBLE_NOT_OF_TYPE_BOOLEAN_OR_ENUMERATION).At(this);
                return;
            }

            var errorFound = false;
            if (resolvedAttribute.Type is EnumerationAttributeType)
            {
                var enumAttributeType = resolvedAttribute.Type as EnumerationAttributeType;

                // Every enumeration value needs a condition with exactly its name; the first one
                // missing is enough to flag the error.
                foreach (var value in enumAttributeType.GetEnumerationValues())
                {
                    if (Contains(value))
                    {
                        continue;
                    }

                    errorFound = true;
                    break;
                }

                // Each condition must name an existing enumeration value or be "(empty)"; a
                // condition left behind by a renamed or deleted value fails here.
                foreach (var cond in Conditions)
                {
                    if (!enumAttributeType.HasEnumerationValue(cond.AttributeValue) && (cond.AttributeValue != "(empty)"))
                    {
                        errorFound = true;
                        break;
                    }
                }

                // Example: values A and B with conditions A and B still fail, because "(empty)" is
                // missing.
                if (!Contains("(empty)"))
                {
                    errorFound = true;
                }
            }
            else if (resolvedAttribute.Type is BooleanAttributeType)
            {
                // Contains(bool) looks for the lowercase names "true" and "false" that
                // CreateConditions writes.
                if (!Contains(true) || !Contains(false))
                {
                    errorFound = true;
                }

                // bool.TryParse ignores case, so a condition named "True" passes this loop, yet
                // without a "true" condition the Contains(true) test above still flags the list.
                foreach (var cond in Conditions)
                {
                    bool boolValue;
                    if (!bool.TryParse(cond.AttributeValue, out boolValue))
                    {
                        errorFound = true;
                        break;
                    }
                }
            }

            if (errorFound)
            {
                problems.AddError(ProblemDescriptions.CE0401__CONDITION_FOR_VISIBLE_NEEDS_TO_BE_UPDATED).At(this);
            }
        }

        /// <summary>
        /// Unlike CreateConditions, keeps the conditions that still match and only adds missing
        /// ones and removes stale ones; AttributeId is not touched, and other attribute types
        /// change nothing.
        /// </summary>
        internal void UpdateConditions(DomainModels.IAttr selectedAttr)
        {
            var enumerationAttrType = selectedAttr.Type as DomainModels.EnumerationAttributeType;
            if (enumerationAttrType != null)
            {
                foreach (var enumerationValue in enumerationAttrType.GetEnumerationValues())
                {
                    if (Contains(enumerationValue))
                    {
                        continue;
                    }

                    conditions.Add(new Condition(this, enumerationValue.Name, true));
                }

                // Stale conditions are collected first so the list is not changed while Conditions
                // is being enumerated.
                var toDelete = new List<Condition>();
                foreach (var cond in Conditions)
                {
                    if (!enumerationAttrType.HasEnumerationValue(cond.AttributeValue) && (cond.AttributeValue != "(empty)"))
                    {
                        toDelete.Add(cond);
                    }
                }

                foreach (var cond in toDelete)
                {
                    conditions.Remove(cond);
                }

                if (!Contains("(empty)"))
                {
                    // Re-added with false as its third argument, as CreateConditions does.
                    conditions.Add(new Condition(this, "(empty)", false));
                }
            }
            else if (selectedAttr.Type is BooleanAttributeType)
            {
                // Example: conditions "true" and "yes" gain "false", and "yes" is then removed
                // because bool.TryParse rejects it.
                if (!Contains(true))
                {
                    conditions.Add(new Condition(this, "true", true));
                }

                if (!Contains(false))
                {
                    conditions.Add(new Condition(this, "false", true));
                }

                var toDelete = new List<Condition>();
                foreach (var cond in Conditions)
                {
                    bool boolValue;
                    if (!bool.TryParse(cond.AttributeValue, out boolValue))
                    {
                        toDelete.Add(cond);
                    }
                }

                foreach (var cond in toDelete)
                {
                    conditions.Remove(cond);
                }
            }
        }

        /// <summary>
        /// Exact, case-sensitive comparison of each condition's AttributeValue with the given name.
        /// </summary>
        private bool Contains(string value)
        {
            foreach (Condition item in Conditions)
            {
                if (item.AttributeValue == value)
                {
                    return true;
                }
            }

            return false;
        }

        private bool Contains(IEnumerationValue value)
        {
            return Contains(value.Name);
        }

        private bool Contains(bool value)
        {
            // bool.ToString gives "True" or "False", so it is lowercased to match the stored
            // names.
            return Contains(value.ToString().ToLowerInvariant());
        }

        public override string GetHelpPageName()
        {
            return "row-document-template";
        }
    }
}
