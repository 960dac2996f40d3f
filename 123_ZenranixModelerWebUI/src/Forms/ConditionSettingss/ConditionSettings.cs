/*
 * Holds the visibility-style condition of an element, which can rest on a Boolean or enumeration
 * attribute of the enclosing entity, on module roles, or on ignoring security, all kept in
 * undo-aware fields owned by this object. Edit is the entry point: it attaches settings if none
 * exist, brings stored conditions and roles in line with the model through Update, shows the form,
 * and detaches the settings when the dialog closes with OK and nothing allowed is set. The list of
 * conditions holds one Condition per attribute value, built by CreateConditions, which keeps
 * existing ones so their settings survive a rebuild. Check, CollectUsages, CheckSecurity and the
 * icon and description helpers read this same state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Utility.Undo;
using Zenranix.Modeler.WebUI.Security;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.ConditionSettingss
{
    [ModelClass("Forms", "ConditionSettings")]
    public class ConditionSettings : DocumentObject<IConditionSettingsContainer>, ICheckSecurity, IConditionsContainer, IHasUsages
    {
        /// <summary>
        /// Public while the exclamation-mark icon stays private; GetConditionIcon picks between the
        /// two.
        /// </summary>
        public static readonly System.Drawing.Image QuestionMarkIcon = Resources.conditionalformatting;
        private static readonly System.Drawing.Image ExclamationMarkIcon = Resources.alwaysvisible;
        /// <summary>
        /// Shown by ToString when nothing is set, and used as the default value of the "Visible"
        /// text box.
        /// </summary>
        private const string DEFAULT_VALUE = "Default";

        private readonly UndoAware<DomainModels.AttributeIdentifier> _attributeId;
        private readonly UndoAwareList<Condition> conditions;
        private readonly UndoAwareList<ModuleRoleIdentifier> moduleRoleIds;
        private readonly UndoAware<bool> _ignoreSecurity;

        #region Construction

        public ConditionSettings(IConditionSettingsContainer container)
            : base(container)
        {
            _attributeId = new UndoAware<DomainModels.AttributeIdentifier>(this, null);
            conditions = new UndoAwareList<Condition>(this);
            moduleRoleIds = new UndoAwareList<ModuleRoleIdentifier>(this);
            _ignoreSecurity = new UndoAware<bool>(this, false);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The getter resolves the stored identifier against this object; the setter keeps only the
        /// identifier of the given attribute.
        /// </summary>
        public IAttr Attribute
        {
            get { return AttributeId.ApplyResolve(this); }
            set { AttributeId = value.Apply(v => v.Identifier); }
        }

		[ModelProperty("Attribute", RetentionType.Fingerprint)]
		public DomainModels.AttributeIdentifier AttributeId
		{
			get { return _attributeId.Value; }
			set { UndoManager.PropDo(this, "attribute", () => _attributeId.Value = value); }
		}

        /// <summary>
        /// Returns "" when no attribute is set, no enclosing entity is found, or the identifier
        /// does not resolve; otherwise the path from the entity to the attribute.
        /// </summary>
        [ModelProperty("Attribute", RetentionType.RawCache)]
        protected string AttributeWithStartpoint
        {
            get
            {
                if (AttributeId == null)
                {
                    return "";
                }

                IEntity entity = Container.FindConditionEntity();
                IAttr attribute = Attribute;
                if (entity == null || attribute == null)
                {
                    return "";
                }

                return AttributePathUtil.ToStringWithStartpoint(entity.Identifier, new AttributePath(attribute));
            }
        }

        [ModelProperty("Conditions", RetentionType.Model)]
        protected UndoAwareList<Condition> DbConditions
        {
            get { return conditions; }
        }

        /// <summary>
        /// Each read builds a new wrapper over the same stored list.
        /// </summary>
        public IList<Condition> Conditions
        {
            get { return new SimpleUndoAwareList<Condition>(conditions); }
        }

        public Identifier<IEnumeration> EnumId
        {
            // The "as" cast yields null for non-enumeration attributes, so EnumId is null for a
            // Boolean attribute.
            get { return Attribute.Apply(a => (a.Type as EnumerationAttributeType)?.EnumerationId); }
        }

		[ModelProperty("ModuleRoles", RetentionType.Fingerprint)]
		protected UndoAwareList<ModuleRoleIdentifier> DbModuleRoleIds
        {
            get { return moduleRoleIds; }
        }

        public IList<ModuleRoleIdentifier> ModuleRoleIds
        {
            get { return new SimpleUndoAwareList<ModuleRoleIdentifier>(moduleRoleIds); }
        }

        [ModelProperty("UserRoles", RetentionType.RawCache)]
        protected List<UserRoleIdentifier> DbUserRoleIds
        {
            // Recomputed from the module roles on every read; nothing is stored here.
            get { return GetProject().ComputeAllowedUserRoles(ModuleRoleIds).ToList(); }
        }

        public ReadOnlyList<UserRoleIdentifier> UserRoleIds
        {
            get { return DbUserRoleIds.ReadOnly(); }
        }

		[ModelProperty("IgnoreSecurity", RetentionType.Model)]
		public bool IgnoreSecurity
		{
			get { return _ignoreSecurity.Value; }
			set { _ignoreSecurity.Value = value; }
		}

		#endregion

        /// <summary>
        /// Only settings the container allows count as content. Example: a container allowing just
        /// Attribute, with roles set but no attribute, is empty, so Edit drops the settings after
        /// OK.
        /// </summary>
        private bool IsEmpty
        {
            get
            {
                bool hasContent = (Container.AllowedConditionSettings.HasFlag(AllowedConditionSettings.Attribute) && AttributeId != null) ||
                                  (Container.AllowedConditionSettings.HasFlag(AllowedConditionSettings.ModuleRoles) && moduleRoleIds.Count > 0) ||
                                  (Container.AllowedConditionSettings.HasFlag(AllowedConditionSettings.IgnoreSecurity) && IgnoreSecurity);
                return !hasContent;
            }
        }

        #region Conditions

        /// <summary>
        /// Enumerations give one condition per value plus "(empty)", which is always created with
        /// false; Booleans give "true" and "false", always created with true whatever the argument;
        /// any other type gives an empty list.
        /// </summary>
        private List<Condition> CreateConditions(IAttr attribute, IList<Condition> oldConditions, bool defaultEnabledVisible)
        {
            var newConditions = new List<Condition>();
            if (attribute.Type is EnumerationAttributeType)
            {
                foreach (var value in ((EnumerationAttributeType)attribute.Type).GetEnumerationValues())
                {
                    newConditions.Add(CreateCondition(value.Name, oldConditions, defaultEnabledVisible));
                }
                newConditions.Add(CreateCondition("(empty)", oldConditions, false));
            }
            else if (attribute.Type is BooleanAttributeType)
            {
                newConditions.Add(CreateCondition("true", oldConditions, true));
                newConditions.Add(CreateCondition("false", oldConditions, true));
            }

            return newConditions;
        }

        private Condition CreateCondition(string attributeValue, IEnumerable<Condition> _conditions, bool defaultEnabledVisible)
        {
            // Matches on the exact value string; a match is reused unchanged, so
            // defaultEnabledVisible applies only to new conditions.
            var existingCondition = _conditions.FirstOrDefault(c => c.AttributeValue == attributeValue);
            return existingCondition ?? new Condition(this, attributeValue, defaultEnabledVisible);
        }

        #endregion

        #region IUsers Members

        void IHasUsages.CollectUsages(AddUsageCallback addUsage)
        {
            CollectUsages(new UsagesInfo(addUsage));
        }

        private void CollectUsages(UsagesInfo usages)
        {
            // The attribute is added first, then each module role, all under the label
            // "Condition".
            usages.AddUsage(this, AttributeId, "Condition");
            foreach (ModuleRoleIdentifier id in moduleRoleIds)
            {
                usages.AddUsage(this, id, "Condition");
            }
        }

        #endregion

        #region Checking

        /// <summary>
        /// Nothing is checked without an attribute. Attribute errors win; staleness is reported
        /// only for a valid attribute, e.g. "Condition for visible needs to be updated."
        /// </summary>
        internal void Check(Problems problems)
        {
            if (AttributeId == null)
            {
                return;
            }

            string description = "Condition for " + Container.ConditionType.ToString().ToLowerInvariant();
            var attrResult = IsAttributeValid();
            if (attrResult.Failed)
            {
                problems.AddErrorIfFailed(attrResult).AtProperty(this, description);
            }
            else if (!AreConditionsUpToDate())
            {
                problems.LegacyAddError("{0} needs to be updated.", description.UpperCaseFirst()).AtProperty(this, description);
            }
        }

        /// <summary>
        /// The checks run in order and the first failure is returned: no attribute, no enclosing
        /// entity, not a member of that entity, then wrong type.
        /// </summary>
        internal Result IsAttributeValid()
        {
            IAttr attribute = Attribute;
            if (attribute == null)
            {
                return Result.Failure("No attribute selected.");
            }
            IEntity entity = Container.FindConditionEntity();
            if (entity == null)
            {
                return Result.Failure("An attribute is selected even though there is no enclosing entity.");
            }
            if (!entity.GetAttributes(true, true, false).Contains(attribute))
            {
                return Result.Failure("The selected attribute '{0}' is not a member of enclosing entity '{1}'.", attribute.Name, entity.Name);
            }
            if (!(attribute.Type is EnumerationAttributeType || attribute.Type is BooleanAttributeType))
            {
                return Result.Failure("The selected attribute '{0}' is not of type Boolean or Enumeration.", attribute.Name);
            }
            return Result.Success();
        }

        /// <summary>
        /// Callers reach this only after the attribute checks out, so it resolves to a Boolean or
        /// enumeration. Order is ignored: for enumeration values A and B, the required list is A,
        /// B, (empty), and a stored list of (empty), A, B counts as up to date.
        /// </summary>
        private bool AreConditionsUpToDate()
        {
            IAttr attribute = AttributeId.Resolve(this);
            List<string> requiredValues = CreateConditions(attribute, new List<Condition>(), false).ConvertAll(c => c.AttributeValue);
            return requiredValues.Count == conditions.Count && conditions.All(c => requiredValues.Contains(c.AttributeValue));
        }

        private void UpdateConditions(bool defaultEnabledVisible)
        {
            if (AttributeId == null)
            {
                conditions.Clear();
                return;
            }
            // The new list is built before clearing because CreateConditions reuses the conditions
            // still stored.
            var newConditions = CreateConditions(AttributeId.Resolve(this), conditions, defaultEnabledVisible);
            conditions.Clear();
            conditions.AddRange(newConditions);
        }

        #endregion

        public override string ToString()
        {
            var x = new List<string>();
            if (AttributeId != null)
            {
                x.Add("based on attribute '" + AttributeId.Name + "'");
            }
            if (moduleRoleIds.Count > 0)
            {
                x.Add("based on selected roles");
            }
            if (IgnoreSecurity)
            {
                x.Add("ignore security");
            }
            // Example: attribute "Status" with IgnoreSecurity gives "Based on attribute 'Status',
            // ignore security".
            return (x.Count == 0 ? DEFAULT_VALUE : x.CommaSeparated().UpperCaseFirst());
        }

        #region Adapter methods

        internal static bool Edit(IConditionSettingsContainer container)
        {
            if (container.ConditionSettings == null)
            {
                container.ConditionSettings = new ConditionSettings(container);
            }
            // Runs before the dialog so the form opens on current data; the result tells the form
            // whether anything was changed.
            bool needToUpdate = container.ConditionSettings.Update();
            {
                bool ok = new ConditionSettingsForm(container, needToUpdate).ShowDialog();
                if (ok && container.ConditionSettings.IsEmpty)
                {
                    container.ConditionSettings = null;
                }
                return ok;
            }
        }

        /// <summary>
        /// Conditions are rebuilt only when the attribute is valid and stale, and new ones start
        /// disabled; module roles that no longer validate are removed. Returns true if either step
        /// changed something.
        /// </summary>
        private bool Update()
        {
            bool update = false;
            if (IsAttributeValid().Successful && !AreConditionsUpToDate())
            {
                UpdateConditions(false);
                update = true;
            }
            var invalidRoleIds = moduleRoleIds.Where(r => !r.IsValid(this)).ToList();
            if (invalidRoleIds.Count > 0)
            {
                ListUtil.RemoveAll(moduleRoleIds, invalidRoleIds.Contains);
                update = true;
            }
            return update;
        }

        internal void SetAttributeId(IAttr newAttribute)
        {
            // The attribute change and the rebuild form one undo step; conditions added here start
            // enabled and visible.
            UndoManager.Do(this, "change attribute", () =>
                                                     {
                                                         Attribute = newAttribute;
                                                         UpdateConditions(true);
                                                     });
        }

        internal void SetModuleRoleIds(IEnumerable<ModuleRoleIdentifier> newModuleRoleIds)
        {
            UndoManager.Do(this, "set module roles", () =>
                                                     {
                                                         // Pass a materialized sequence: one lazily drawn
                                                         // from moduleRoleIds would be empty after Clear.
                                                         moduleRoleIds.Clear();
                                                         moduleRoleIds.AddRange(newModuleRoleIds);
                                                     });
        }

        #endregion

        #region ICheckSecurity Members

        /// <summary>
        /// Checks member access only when an attribute is set, and returns true in every case.
        /// </summary>
        public bool CheckSecurity(ISecurityCheckInfo info)
        {
            if (AttributeId != null)
            {
                var entity = Container.FindConditionEntity();
                info.CheckMemberAccess(Container, "Condition for " + Container.ConditionType, entity, AttributeId, false);
            }
            return true;
        }

        #endregion

        public static System.Drawing.Image GetConditionIcon(ConditionSettings settings)
        {
            if (settings == null)
            {
                return null;
            }
            // IgnoreSecurity takes precedence, so its icon shows even when an attribute or roles
            // are also set.
            if (settings.IgnoreSecurity)
            {
                return ExclamationMarkIcon;
            }
            if (settings.AttributeId != null || settings.ModuleRoleIds.Count > 0)
            {
                return QuestionMarkIcon;
            }
            return null;
        }

        public static void CollectVisibleControl(IGroup group, IConditionSettingsContainerView view)
        {
            // The text box shows GetDescription of the view's element, and the button opens the
            // editor through view.EditCondition.
            group.AddTextBoxAndButton("Visible", "Edit...", view.EditCondition, true)
                .Get(() => GetDescription(view.Element)).DefaultValue(DEFAULT_VALUE);
        }

        #region Adaptation

        private static string GetDescription(IConditionSettingsContainer container)
        {
            ConditionSettings condition = container.ConditionSettings;
            if (container.ConditionType == ConditionType.Visible)
            {
                // Only Visible conditions show "Default" when absent; other condition types show
                // an empty string.
                return condition == null ? DEFAULT_VALUE : condition.ToString();
            }
            return condition == null ? "" : condition.ToString();
        }

        protected override bool Convert()
        {
            bool changes = base.Convert();

            // Conditions left without an attribute are cleared, and the change is reported to the
            // caller.
            if (AttributeId == null && conditions.Any())
            {
                conditions.Clear();
                changes = true;
            }

            return changes;
        }

        #endregion
    }
}
