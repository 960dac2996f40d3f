/*
 * Edits one access rule of an entity: documentation, module roles, create and delete rights,
 * per-member read and write rights, and an optional XPath constraint. Each control is bound to the
 * rule (Element) through getter and setter lambdas, and editability comes from container flags
 * read when the form is built or its controls are collected. OnShown stores the UI form, and the
 * bulk actions (set all, append owner, append path to user) change the rule directly and then
 * rebuild the form so the controls reread it. OnOKPressed checks the combination of rights and
 * constraint and, only when every check passes, calls FixFileDocumentAccess before accepting.
 */
#region Using directives

using System;
using System.Drawing;
using System.Linq;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Utility.Trees;
using Node = Zenranix.Modeler.Utility.Trees.Node;
using Zenranix.Modeler.XPathConstraints;
using Zenranix.Modeler.Core.View.XPathConstraints;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Projects;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

#endregion

namespace Zenranix.Modeler.DomainModels
{
    public class AccessRuleForm : DocumentObjectForm<AccessRule>
    {
        private readonly bool isNew;
        /// <summary>
        /// Read once from the container's AreAccessRulesEditable in the constructor; it drives
        /// every rights control, the button set and whether OK skips validation.
        /// </summary>
        private readonly bool editable;
        private static readonly Image attributeInheritedIcon = Icons.AttributeInherited;

        /// <summary>
        /// Set in OnShown and dereferenced by the button handlers, so those handlers depend on
        /// OnShown having run first.
        /// </summary>
        private IUIFrameworkForm uiForm;
        private readonly IIconManager iconManager;

        public AccessRuleForm(AccessRule accessRule, bool isNew) : base(accessRule)
        {
            this.isNew = isNew;
            editable = accessRule.Container.AreAccessRulesEditable;
            iconManager = DIContainer.ServiceLocator.Resolve<IIconManager>();
        }

        /// <summary>
        /// The prefix is "New" or "Edit" depending on isNew, followed by the entity's title-cased
        /// type and name.
        /// </summary>
        public override string Title => (isNew ? "New" : "Edit") + " Access Rule of " + StringUtil.TitleCase(Entity.TypeAndName(false), new string[0]);

        public override int ControlMargin => 180;

        public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
        {
            // A read-only form gets a single Close button in place of the base buttons.
            if (!editable)
            {
                return ObjectUtil.Singleton<CloseButton>
                    (new CloseButton("Close", true, false, false));
            }

            return base.GetButtons(form);
        }

        public override void OnShown(IUIFrameworkForm form)
        {
            base.OnShown(form);
            uiForm = form;
            // When the rule's member accesses no longer match the entity, they are updated and the
            // form is rebuilt; the info dialog appears only for existing rules.
            if (!Element.AreMemberAccessesUpToDate())
            {
                Element.UpdateMemberAccesses();
                form.RebuildContents(); //Needed to load the updated set of memberaccesses into the grid
                if (!isNew)
                {
                    Dialogs.Info("The object members have been updated.");
                }
            }
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm form)
        {
            CollectDocumentationControls(grp);
            CollectModuleRolesControls(grp);
            CollectSecurityAndConstraintControls(grp);
        }

        private void CollectSecurityAndConstraintControls(IGroup grp)
        {
            var accessRightsPage = grp;
            IGroup constraintPage = null;
            // Tabs are created only when the entity allows XPath constraints; otherwise rights
            // controls go straight into grp and constraintPage stays null, used only under the
            // same flag.
            var canHaveXPathConstraints = Entity.Capabilities.CanHaveAccessRuleXPathConstraints.Successful;
            if (canHaveXPathConstraints)
            {
                var tc = grp.AddTabControl();
                accessRightsPage = tc.AddTabPage("Access rights", false);
                constraintPage = tc.AddTabPage("XPath constraint", false);
            }

            // Create and delete rights are omitted entirely for remote entities.
            if (!Entity.IsRemote)
            {
                CollectCreateDeleteRightsControls(accessRightsPage);
            }
            
            CollectReadWriteRightsControls(accessRightsPage);

            if (canHaveXPathConstraints)
            {
                CollectXPathConstraintControls(constraintPage);
            }
        }

        private void CollectDocumentationControls(IGroup grp)
        {
            grp.AddGroupBox("Documentation").AddMultilineTextBox("Documentation")
                .Get(() => Element.Documentation).Set(v => Element.Documentation = v)
                .ShowLabel(false)
                .Editable(editable);
        }

        private void CollectModuleRolesControls(IGroup grp)
        {
            var moduleRolesGroup = grp.AddGroupBox("Rule applies to the following module roles");
            // The module role selector's editability uses the container flag directly rather than
            // the editable field.
            moduleRolesGroup.AddFormControl("Module roles", new ModuleRoleSelectorEditController(Entity.GetModule(), 103, Element.Container.AreAccessRulesEditable)).Get(() => Element.ModuleRoleIds).Set(v => Element.SetModuleRoleIds(v)).ShowLabel(false);
        }

        private void CollectCreateDeleteRightsControls(IGroup page)
        {
            var createDeleteRightsGroupBox = page.AddGroupBox("Create and delete rights");
            var createDeleteTable = createDeleteRightsGroupBox.AddTable();
            // Each checkbox is editable only if the form is editable and the entity's capability
            // succeeds; when Capabilities is null the capability counts as allowed.
            createDeleteTable.AddColumn(160, true).AddCheckBox("Allow creating new objects").Get(() => Element.AllowCreate).Set(v => Element.AllowCreate = v).Editable(editable && (Entity.Capabilities?.CanCreate.Successful ?? true));
            createDeleteTable.AddColumn(10).AddCheckBox("Allow deleting existing objects").Get(() => Element.AllowDelete).Set(v => Element.AllowDelete = v).Editable(editable && (Entity.Capabilities?.CanBeDeleted.Successful ?? true));
        }

        private void CollectReadWriteRightsControls(IGroup page)
        {
            var readWriteRightsGroupBox = page.AddGroupBox("Member read and write rights");
            if (editable)
            {
                var readWriteRights = new KeyValueList<MemberAccessRights>();
                readWriteRights.Add("None", MemberAccessRights.None);
                readWriteRights.Add("Read", MemberAccessRights.ReadOnly);
                // The "Read, Write" choice is offered unless the entity reports it cannot write; a
                // null entity counts as writable.
                if (Entity?.Capabilities.CanWrite.Successful ?? true)
                {
                    readWriteRights.Add("Read, Write", MemberAccessRights.ReadWrite);
                }

                // The default-rights radio buttons exist only in editable mode; the member grid
                // below is shown in both modes.
                readWriteRightsGroupBox.AddRadioButtons("Default rights for new members", readWriteRights.Values, readWriteRights.FindKey, false).Get(() => Element.DefaultMemberAccessRights).Set(v => Element.DefaultMemberAccessRights = v);
            }

            readWriteRightsGroupBox.AddGrid<MemberAccess>("Member rights", () => Element.GetSortedMemberAccesses(), InitMemberAccessesGrid, 200)
                .Resizable(true);

            // In read-only mode the form stops here, so no "Set all to" buttons are added.
            if (!editable)
            {
                return;
            }

            var allRightsTable = readWriteRightsGroupBox.AddTable();
            allRightsTable.AddColumn(10);
            allRightsTable.AddColumn(52, true).AddLabel("Set all to", 4, false);
            allRightsTable.AddColumn(79, true).AddButton("None", () => SetAllMemberAccess(MemberAccessRights.None)).Width(75);
            allRightsTable.AddColumn(79, true).AddButton("Read", () => SetAllMemberAccess(MemberAccessRights.ReadOnly)).Width(75);
            if (Entity?.Capabilities.CanWrite.Successful ?? true)
            {
                allRightsTable.AddColumn(75, true).AddButton("Read, Write", () => SetAllMemberAccess(MemberAccessRights.ReadWrite));
            }
        }

        private void InitMemberAccessesGrid(IEtoGridConfig<MemberAccess> config)
        {
            config.AddIconColumn("", 24, memberAccess => GetMemberIcon(memberAccess).ToEtoImage()).FixedWidth(true);
            config.AddTextColumn("Member", 100, m => GetMemberCaption(m.MemberId));
            var accessRightsKeyValues = KeyValueList.FromEnum<MemberAccessRights>();
            // When the entity cannot be written, ReadWrite is removed from the drop-down so a row
            // cannot be set to it.
            if (Entity.Capabilities.CanWrite.Failed)
            {
                accessRightsKeyValues = KeyValueList.FromEnum<MemberAccessRights>(rights => rights != MemberAccessRights.ReadWrite);
            }

            config.AddDropDownColumn("Access rights", 100, accessRightsKeyValues, m => m.AccessRights)
                    .FixedWidth(true).Set((m, r) => m.AccessRights = r).Editable(_ => editable)
                ;
        }

        private IEntity Entity => Element.Container.GetEntity();

        private Image GetMemberIcon(MemberAccess memberAccess)
        {
            var attribute = memberAccess.GetAttribute();
            // An attribute declared on this entity gets the attribute icon, an attribute not in
            // Entity.Attributes gets the inherited icon, and a member with no attribute gets the
            // association icon.
            return attribute != null ? 
                Entity.Attributes.Contains(attribute) ? iconManager.GetLegacyIcon(typeof(Attr), IconSize.Size16) : attributeInheritedIcon : iconManager.GetLegacyIcon(typeof(AbstractAssociation), IconSize.Size16);
        }

        private string GetMemberCaption(Identifier identifier)
        {
            // Members are resolved relative to the rule; anything that resolves to neither an
            // attribute nor an association falls back to the identifier's name.
            var identifiable = IdentifierUtil.ResolveUntyped(identifier, Element);
            switch (identifiable)
            {
                case Attr attr:
                    return attr.NameAndType;
                case AbstractAssociation attr:
                    return attr.NameAndType(Entity);
                default:
                    return identifier.Name;
            }
        }

        private void SetAllMemberAccess(MemberAccessRights newAccessRights)
        {
            Element.SetAllMemberAccess(newAccessRights);
            // The rebuild makes the grid reread the rights that were changed in bulk.
            uiForm.RebuildContents();
        }

        private void CollectXPathConstraintControls(IGroup page)
        {
            var xPathConstraintGroup = page.AddGroupBox("XPath constraint (used to constrain read, write and delete rights)");

            // Constraint editing is gated by its own container flag, independent of the editable
            // field.
            var hasPermissionToEditConstraints = Element.Container.AreAccessRuleXPathConstraintsEditable;
            if (hasPermissionToEditConstraints)
            {
                var xPathConstraintMenu = xPathConstraintGroup.AddTable();
                xPathConstraintMenu.AddColumn(10);
                xPathConstraintMenu.AddColumn(100, true).AddLabel("Append constraint:", 4, false);
                xPathConstraintMenu.AddColumn(79, true).AddButton("Owner", AppendOwner).Width(75);
                xPathConstraintMenu.AddColumn(92, true).AddButton("Path to user...", AppendPathToUser).Width(92);
            }

            // The getter shows an empty string when no constraint is set; the setter reparses the
            // edited text through FromString.
            xPathConstraintGroup
                .AddFormControl<string>("XPath constraint", new TextEditorController(new XPathConstraintLanguage(Element.GetXPathConstraintContext()), false).SetHeight(168))
                .Get(() => Element.XPathConstraint?.ToString() ?? "")
                .Set(v => Element.XPathConstraint = XPathConstraint.FromString(v))
                .ShowLabel(false)
                .Resizable(true)
                .Editable(hasPermissionToEditConstraints);
        }

        private void AppendOwner()
        {
            // Appends an owner predicate to the current text, e.g. "[a]" becomes
            // "[a][<OwnerId>='[%CurrentUser%]']"; with no constraint, the null from ToString
            // concatenates as empty, so only the predicate remains.
            Element.XPathConstraint =
                XPathConstraint.FromString(
                    Element.XPathConstraint?.ToString() + string.Format(
                        "[{0}='[%CurrentUser%]']",
                        SystemModule.OwnerId));
            uiForm.RebuildContents();
        }

        private void AppendPathToUser()
        {
            // Only nodes whose entity is a specialization of the system user entity can be
            // selected as the path end.
            var systemUser = IdentifierUtil.Resolve<IEntity>(SystemModule.UserId, Element);
            var rootNodes = ListUtil.New(GetEntityNode(Entity, "", true));
            var entityAndConstraint = CommonSelectors.Select<EntityAndConstraint>("Select Path to User", rootNodes, selectable: ec => ec.Entity.IsSpecializationOf(systemUser));
            if (entityAndConstraint.HasValue)
            {
                // The selected node's predicate is appended to the existing constraint text, and
                // the form is rebuilt only if the user made a selection.
                Element.XPathConstraint = XPathConstraint.FromString(Element.XPathConstraint?.ToString() + entityAndConstraint.Value.XPath);
                uiForm.RebuildContents();
            }
        }
        /// <summary>
        /// Each node pairs an entity with the predicate "[xPath='[%CurrentUser%]']" and has one
        /// child per association whose other side exists. The path grows as follows: starting from
        /// Order, association A to Customer gives the path "A"; then Customer's association B gives
        /// "A" + "/Customer/B", so that node's predicate is "[A/Customer/B='[%CurrentUser%]']"
        /// (names written by their identifiers' string form).
        /// </summary>
        private INode GetEntityNode([NotNull] IEntity entity, string xPath, bool first)
        {
            var node = new Node(new EntityAndConstraint(entity,
                "[" + xPath + "='[%CurrentUser%]']"), entity.Name, iconManager.GetLegacyIcon(entity), etoIcon: iconManager.GetIcon(entity));
            foreach (var association in entity.GetAssociations(true, AssociationDirection.Both))
            {
                var child = new Node(association, association.Name, iconManager.GetLegacyIcon(association), etoIcon: iconManager.GetIcon(association));
                var otherSide = association.OtherSide(entity);
                if (otherSide != null)
                {
                    var associationCopy = association;
                    // Children are built only when the node is expanded, so cyclic associations do
                    // not recurse without end while the tree is created.
                    child.MakeLazy(() =>
                    {
                        var associationXPath = first ? associationCopy.Identifier?.ToString() ?? "" : "/"+entity.Identifier?.ToString() + "/" + associationCopy.Identifier?.ToString();
                        return ListUtil.New(GetEntityNode(otherSide,
                            xPath + associationXPath, false));
                    });
                    node.Add(child);
                }
            }
            return node;
        }

        public override bool OnOKPressed()
        {
            // A read-only rule is accepted without any validation.
            if (!editable)
                return true;

            // The rule must grant something: create, delete, or at least one member right other
            // than None.
            if (!Element.AllowCreate && !Element.AllowDelete && !AreMemberAccessRightsGiven())
            {
                Dialogs.Error("No access rights specified.");
                return false;
            }

            // A constraint needs read, write or delete to restrict; for example, a rule with only
            // AllowCreate, all members None and a constraint "[x]" is rejected here.
            if (!AreMemberAccessRightsGiven() && !Element.AllowDelete && Element.XPathConstraint != null)
            {
                Dialogs.Error("Constraint cannot be set if read, write or delete access is not granted.");
                return false;
            }

            // An invalid constraint only produces a warning, and the user may still close the
            // dialog.
            if (Element.XPathConstraint != null && !Element.XPathConstraint.IsValid &&
                !Dialogs.AskWarning("The XPath constraint is not valid. References will not be updated. Are you sure you want to leave this dialog?"))
            {
                return false;
            }

            // The first member access whose write check reports a problem blocks OK, and its
            // message is shown.
            var memberAccessWriteError = Element.MemberAccesses.FirstOrDefault(m => m.CheckWrite().HasValue);
            if (memberAccessWriteError != null)
            {
                Dialogs.Error(memberAccessWriteError.CheckWrite().Value.Message);
                return false;
            }

            // Runs only after every check above has passed.
            Element.FixFileDocumentAccess();

            return true;
        }

        /// <summary>
        /// Returns false when there are no member accesses or all of them are None.
        /// </summary>
        private bool AreMemberAccessRightsGiven()
        {
            return Element.MemberAccesses.Any(m => m.AccessRights != MemberAccessRights.None);
        }
    }
}
