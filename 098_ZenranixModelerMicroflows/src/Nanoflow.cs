/*
 * Defines the nanoflow document: it fixes which return types, actions and flow objects a nanoflow
 * may contain, and it keeps the module roles allowed to run it. Check runs the base checks first.
 * It then adds errors for disallowed objects and for mixing web and native actions, and finally
 * checks the security settings. GetSupportedPlatform and Check both work from the same set of
 * enabled actions. SetAllowedRoles changes the role list through the undo manager. CollectUsages
 * reports each stored role identifier.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.ModelSDK.Client;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Common;
using Zenranix.Modeler.Utility.Collections;
using System.Collections.Generic;
using System;
using IUndoManagerProvider = Zenranix.Modeler.Undo.IUndoManagerProvider;

namespace Zenranix.Modeler.Microflows
{
    [ModelClass("Microflows", "Nanoflow", SdkName = "Microflows$Nanoflow")]
    public sealed class Nanoflow : MicroflowBase, IModuleRoleSelectorDocument
    {
        /// <summary>
        /// A new identifier is built on every read from the current module and name, so after a
        /// rename it carries the new name.
        /// </summary>
        public NanoflowIdentifier Identifier => new NanoflowIdentifier(GetModule().Identifier, Name);

        /// <summary>
        /// Return kinds offered for a nanoflow. Void, the default from GetDefaultReturnType, is one
        /// of them.
        /// </summary>
        private static readonly DataTypeKind[] ALLOWED_NANOFLOW_RETURN_TYPES =
        {
            DataTypeKind.Void, 
            DataTypeKind.Boolean,
            DataTypeKind.Enumeration,
            DataTypeKind.Integer,
            DataTypeKind.Decimal,
            DataTypeKind.String,
            DataTypeKind.DateTime,
            DataTypeKind.Object,
            DataTypeKind.List,
            DataTypeKind.Binary,
        };

        protected override DataType GetDefaultReturnType()
        {
            return DataType.Void;
        }

        public override DataTypeKind[] GetAllowedReturnTypes()
        {
            return ALLOWED_NANOFLOW_RETURN_TYPES;
        }

        public override bool ActionIsAllowed(IMicroflowActionType actionType)
        {
            return actionType.AllowedIn.HasFlag(AllowedIn.Nanoflows);
        }

        /// <summary>
        /// Every object type passes except ErrorEvent. Check uses this same test to report
        /// unsupported objects.
        /// </summary>
        public override bool MicroflowObjectIsAllowed(Type microflowObjectType)
        {
            return microflowObjectType != typeof(ErrorEvent);
        }

        public override Zenranix.Modeler.Microflows.Expressions.IMicroflowExpressionContext CreateExpressionContext(IEnumerable<Variable> variables, params DataType[] expectedTypes)
        {
            return new ClientExpressionContext(this, variables, expectedTypes);
        }

        public override Zenranix.Modeler.Microflows.Expressions.IMicroflowExpressionContext CreateExpressionContext(IEnumerable<Variable> variables, Func<DataType, Option<ProblemDescription>> checkTypeFunc)
        {
            return new ClientExpressionContext(this, variables, checkTypeFunc);
        }

        public override void Check(IProblems problems)
        {
            base.Check(problems);

            // Each object that fails MicroflowObjectIsAllowed gets its own CE0125 error, placed on
            // that object.
            foreach (var unsupportedActivity in GetAllMicroflowObjects(true).Where(item => !MicroflowObjectIsAllowed(item.GetType())))
            {
                problems.AddError(ProblemDescriptions.CE0125__NOT_SUPPORTED_YET_IN_NANOFLOWS(Description.Type(unsupportedActivity)))
                    .At(unsupportedActivity);
            }

            var enabledActions = GetAllEnabledActions();
            // Groups enabled actions by platform. The None group is present but ignored, so only
            // having both Web and Native actions triggers the error. For example, one web action
            // and two native actions give a single error placed on all three.
            var groupedByPlatform = enabledActions.ToLookup(a => a.SupportedPlatform);
            if (groupedByPlatform.Contains(SupportedPlatform.Web) && groupedByPlatform.Contains(SupportedPlatform.Native))
            {
                problems
                    .AddError(ProblemDescriptions.CE6051__DESCRIPTION_USING_BOTH_WEB_AND_NATIVE_AND_WEB_ACTIVITIES_TOGETHER(Description.Type(this)))
                    .AtMany(groupedByPlatform[SupportedPlatform.Web].Concat(groupedByPlatform[SupportedPlatform.Native]));
            }

            // Role checks receive AllowedRoleIds, which is the same list exposed as
            // AllowedModuleRoleIds.
            CheckSecuritySettings(problems, this, AllowedRoleIds, Identifier);
        }

        public IList<ModuleRoleIdentifier> AllowedRoleIds => allowedModuleRoleIds;

        public void SetAllowedRoles(IEnumerable<ModuleRoleIdentifier> roleIds)
        {
            // Clearing and refilling happen inside one PropDo call labelled "allowed roles".
            // Duplicate ids in roleIds are kept, because AddRange adds every element.
            UndoManager.PropDo(this, "allowed roles", () =>
            {
                allowedModuleRoleIds.Clear();
                allowedModuleRoleIds.AddRange(roleIds);
            });
        }

        public SupportedPlatform GetSupportedPlatform()
        {
            // None is removed and duplicates are collapsed, so a nanoflow whose actions are all
            // web, or web plus None, reduces to Web. SingleOrDefaultSafe is given None as its
            // fallback value.
            return GetAllEnabledActions()
                .Select(action => action.SupportedPlatform)
                .Where(type => type != SupportedPlatform.None)
                .Distinct()
                .SingleOrDefaultSafe(SupportedPlatform.None);
        }

        private IEnumerable<MicroflowAction> GetAllEnabledActions()
        {
            // Only action activities that are not disabled count, and activities with a null
            // Action are dropped. Disabled activities therefore never affect the platform checks.
            return GetAllMicroflowObjects(true)
                .OfType<ActionActivity>()
                .Where(actionActivity => !actionActivity.Disabled)
                .SelectNotNull(actionActivity => actionActivity.Action);
        }

        private readonly UndoAwareList<ModuleRoleIdentifier> allowedModuleRoleIds;

        public Nanoflow(IFolder container, string name)
            : base(container, name)
        {
            // The role list must exist before anything else runs. The return type storage is then
            // set to VoidType, which matches GetDefaultReturnType.
            this.allowedModuleRoleIds = new UndoAwareList<ModuleRoleIdentifier>(this);
            UndoManager.JustDo(this, () => MicroflowReturnTypeStorage = new Modeler.DataTypes.VoidType(this));
        }

        [UsedImplicitly]
        private Nanoflow(IFolder container)
            : this(container, "")
        {
        }

        [ModelProperty("AllowedModuleRoles", RetentionType.AlwaysInclude, SdkName = "allowedModuleRoles", IsPublic = true)]
        public IList<ModuleRoleIdentifier> AllowedModuleRoleIds => allowedModuleRoleIds;

        /// <summary>
        /// The initializer runs per instance, so each nanoflow has its own set. That set holds the
        /// single String variable "latestError".
        /// </summary>
        public override ISet<Variable> PredefinedVariables { get; } = new HashSet<Variable> { new Variable("latestError", DataType.String) };

        public void CollectUsages(AddUsageCallback addUsage)
        {
            // One usage is reported per stored role id, including repeated ids.
            foreach (var allowedRoleId in AllowedModuleRoleIds)
            {
                addUsage(this, allowedRoleId, @"Allowed module roles");
            }
        }

        public override string GetHelpPageName()
        {
            return "nanoflows";
        }
    }
}
