/*
 * Defines the nanoflow document, a MicroflowBase variant with its own allowed return types, a void
 * default return type, a predefined latestError string variable and client expression contexts.
 * Check extends the base checks with errors for disallowed object types, for mixing native and web
 * actions, and for security settings against the allowed module roles. The allowed roles live in
 * an undo-aware list that SetAllowedRoles rewrites inside a single undo step, and CollectUsages
 * reports each role as a usage. GetSupportedPlatform derives native, web or All from the same
 * action list that Check groups.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.ModelSDK.Client;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Microflows
{
    /// <summary>
    /// This document contains a nanoflow.
    /// </summary>
    [ModelClass("Microflows", "Nanoflow", SdkName="Microflows$Nanoflow")]
    public sealed class Nanoflow : MicroflowBase, ICustomPropertiesProvider, IModuleRoleSelectorDocument
    {
        /// <summary>
        /// GetAllowedReturnTypes hands out this same array instance on every call.
        /// </summary>
        private static readonly DataTypeKind[] ALLOWED_NANOFLOW_RETURN_TYPES = {
            DataTypeKind.Void,
            DataTypeKind.Object,
            DataTypeKind.List,
            DataTypeKind.Boolean,
            DataTypeKind.DateTime,
            DataTypeKind.Decimal,
            DataTypeKind.Enumeration,
            DataTypeKind.Integer,
            DataTypeKind.String
        };

        /// <inheritdoc/>
        public override ISet<Variable> PredefinedVariables { get; } = new HashSet<Variable>
        {
            new Variable("latestError", DataType.String, false)
        };

        public Nanoflow(IFolder container, string name)
            : base(container, name)
        {
            // Created here because the field is readonly and the model property getter returns it
            // directly.
            allowedModuleRoleIds = new UndoAwareList<ModuleRoleIdentifier>(this, false);
        }

        /// <summary>
        /// Returns the microflow DataType of a return type that only this microflow type supports.
        /// </summary>
        protected override DataType GetDefaultReturnType()
        {
            return DataType.Void;
        }

        /// <summary>
        /// Returns the array of return data types that this microflow supports.
        /// </summary>
        public override DataTypeKind[] GetAllowedReturnTypes()
        {
            return ALLOWED_NANOFLOW_RETURN_TYPES;
        }

        public NanoflowIdentifier Identifier
        {
            // Built again on each access from the module identifier and the current name, so it
            // reflects renames.
            get { return new NanoflowIdentifier(GetModule().Identifier, Name); }
        }

        public override bool ActionIsAllowed(IMicroflowActionType actionType)
        {
            // An action type is accepted only when its AllowedIn flags include Nanoflows.
            return actionType.AllowedIn.HasFlag(AllowedIn.Nanoflows);
        }

        public override bool MicroflowObjectIsAllowed(Type microflowObjectType)
        {
            // Inheritance splits and error events are rejected, and every other object type is
            // accepted; Check reuses this method to report objects that are already present.
            if (microflowObjectType == typeof(InheritanceSplit) || microflowObjectType == typeof(ErrorEvent))
                return false;

            return true;
        }

        #region Implementation of ExpressionContextFactory
        public override IMicroflowExpressionContext CreateExpressionContext(IEnumerable<Variable> variables, params DataType[] expectedTypes)
        {
            return new ClientExpressionContext(this, variables, expectedTypes);
        }

        public override IMicroflowExpressionContext CreateExpressionContext(IEnumerable<Variable> variables, Func<DataType, Option<ProblemDescription>> checkTypeFunc)
        {
            return new ClientExpressionContext(this, variables, checkTypeFunc);
        }
        #endregion

        public override void Check(IProblems problems)
        {
            // Base checks run first, and the nanoflow-specific errors are added after them.
            base.Check(problems);

            foreach (IMicroflowObject microflowObject in GetAllMicroflowObjects(true))
            {
                if (!MicroflowObjectIsAllowed(microflowObject.GetType()))
                {
                    problems.AddError(ProblemDescriptions.CE0125__NOT_SUPPORTED_YET_IN_NANOFLOWS(microflowObject.Type(false)))
                        .At(microflowObject);
                }
            }

            // Groups actions by platform; actions marked All fall in their own group and never
            // take part in the mix check below.
            var actions = GetAllActions().ToLookup(a => a.SupportedPlatform);

            // For example, one native action and two web actions produce a single error attached
            // to all three.
            if (actions.Contains(SupportedPlatform.Native) && actions.Contains(SupportedPlatform.Web))
            {
                problems.AddError(ProblemDescriptions.CE6051__DESCRIPTION_USING_BOTH_WEB_AND_NATIVE_AND_WEB_ACTIVITIES_TOGETHER(this.Type(false)))
                    .AtMany(actions[SupportedPlatform.Native].Concat(actions[SupportedPlatform.Web]));
            }

            CheckSecuritySettings(problems, this, AllowedRoleIds, Identifier);
        }

        protected internal override void EditProperties()
        {
            // The dialog runs inside a transaction labelled for editing nanoflow properties.
            FormSpecUtil.ShowDialogInTransaction(new NanoflowPropertiesForm(this), this, "edit nanoflow properties");
        }

        public ICustomTypeDescriptor GetCustomProperties()
        {
            return PropertiesControl.GetCustomTypeDescriptor(new NanoflowGridSpec(this), this);
        }

        private readonly UndoAwareList<ModuleRoleIdentifier> allowedModuleRoleIds;

        [ModelProperty("AllowedModuleRoles", RetentionType.Always, SdkName="allowedModuleRoles", IsPublic=true)]
        public IList<ModuleRoleIdentifier> AllowedModuleRoleIds
        {
            get { return allowedModuleRoleIds; }
        }

        public IList<ModuleRoleIdentifier> AllowedRoleIds => AllowedModuleRoleIds;

        /// <summary>
        /// Sets the <see cref="AllowedRoleIds"/>, wraps it into undo/redo action.
        /// </summary>
        public void SetAllowedRoles(IEnumerable<ModuleRoleIdentifier> roleIds)
        {
            // Clearing and refilling happen in one undo step, so a single undo restores the
            // previous role list.
            UndoManager.PropDo(this, "allowed roles", delegate
            {
                ((DefaultList<ModuleRoleIdentifier>)AllowedRoleIds).Clear();
                AllowedRoleIds.AddRange(roleIds);
            });
        }

        /// <summary>
        /// Returns the native/web type of the nanoflow, or All if indeterminate.
        /// </summary>
        public SupportedPlatform GetSupportedPlatform()
        {
            // Actions that run on all platforms are ignored; one distinct platform gives that
            // platform, while none or a mix of both gives All.
            return GetAllActions().Select(action => action.SupportedPlatform)
                .Where(type => type != SupportedPlatform.All)
                .Distinct()
                .SingleOrDefaultSafe(_ => true, SupportedPlatform.All);
        }

        private IEnumerable<MicroflowAction> GetAllActions()
        {
            // Activities whose Action is null are skipped.
            return GetAllMicroflowObjects(true).OfType<ActionActivity>().SelectNotNull(actionActivity => actionActivity.Action);
        }

        /// <summary>
        /// This parameterless-name constructor passes an empty name and is marked as used
        /// implicitly.
        /// </summary>
        [UsedImplicitly]
        private Nanoflow(IFolder container) : this(container, "") {}

        public void CollectUsages(UsagesInfo usages)
        {
            foreach (ModuleRoleIdentifier roleId in AllowedModuleRoleIds)
            {
                // Adds one usage per allowed role, under the label "Allowed module roles".
                usages.AddUsage(this, roleId, "Allowed module roles");
            }
        }

        public override string GetHelpPageName()
        {
            return "nanoflows";
        }
    }
}
