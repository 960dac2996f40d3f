/*
 * Base class for microflows run on the server. It adds an undo-aware ApplyEntityAccess setting,
 * which is false by default, and uses the project's global variables as predefined variables. Its
 * checks run only when entity access is applied, and then report any attribute used from a small
 * set of restricted system entities. CheckCallIsAllowed reports an error when a flow that doesn't
 * apply entity access calls one that does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Microflows
{
    /// <summary>
    /// Microflow that is executed on the server side.
    /// </summary>
    [ModelClass("Microflows", "ServerSideMicroflow", SdkName = "Microflows$ServerSideMicroflow")]
    public abstract class ServerSideMicroflow : MicroflowBase, IServerSideMicroflow
    {
        public const bool DEFAULT_APPLY_ENTITY_ACCESS = false;

        /// <summary>
        /// Resolved on the first read of PredefinedVariables, once per instance, through the
        /// service locator.
        /// </summary>
        private readonly Lazy<IGlobalVariablesProvider> globalVariablesProvider = new Lazy<IGlobalVariablesProvider>(() => DIContainer.ServiceLocator.ObsoleteResolve<IGlobalVariablesProvider>());

        /// <summary>
        /// Read-only public view of the stored ApplyEntityAccessInternal value.
        /// </summary>
        public bool ApplyEntityAccess => ApplyEntityAccessInternal;
        private readonly UndoAware<bool> _applyEntityAccess;

        /// <summary>
        /// The entities whose attributes CheckThatRestrictedAttributesAreNotUsed forbids. Their
        /// names also fill the error message.
        /// </summary>
        private static readonly IList<EntityIdentifier> restrictedEntityIds =
            new[] { SystemModule.ErrorId, SystemModule.SoapFaultId }.ToList();

        /// <summary>
        /// Starts every instance at DEFAULT_APPLY_ENTITY_ACCESS, which is false.
        /// </summary>
        protected ServerSideMicroflow(IFolder container, string name) : base(container, name) =>
                _applyEntityAccess = new UndoAware<bool>(this, DEFAULT_APPLY_ENTITY_ACCESS, false);

        [ModelProperty("ApplyEntityAccess", RetentionType.Export, SdkName = "applyEntityAccess")]
        public bool ApplyEntityAccessInternal
        {
            get { return _applyEntityAccess.Value; }
            set { _applyEntityAccess.Value = value; }
        }

        public override bool MicroflowObjectIsAllowed(Type microflowObjectType) => true;

        /// <summary>
        /// Builds a new set from the project's global variables on each access.
        /// </summary>
        public override ISet<Variable> PredefinedVariables => globalVariablesProvider.Value.GetGlobalVariables(GetProject()).ToSet();

        public override void Check(IProblems problems)
        {
            base.Check(problems);

            if (ApplyEntityAccess)
            {
                CheckThatRestrictedAttributesAreNotUsed(problems);
            }
        }

        /// <summary>
        /// Reports one error for each restricted attribute identifier in each usage, at that
        /// usage's origin. The message lists both restricted entities joined by commas and a
        /// localized "and".
        /// </summary>
        private void CheckThatRestrictedAttributesAreNotUsed(IProblems problems)
        {
            foreach (Usage usage in problems.GetUsages(this))
            {
                foreach (var attributeId in usage.TopLevelIdentifiers.OfType<AttributeIdentifier>())
                {
                    if (restrictedEntityIds.Contains(attributeId.ParentId))
                    {
                        problems
                                .AddError(
                                        ProblemDescriptions.CE0150__FOR_SECURITY_REASONS_ATTRIBUTES(
                                                restrictedEntityIds.Select(entityId => entityId.ToString()).CommasAnd(Localizations.I18n(" and "))))
                                .At(usage.Origin);
                    }
                }
            }
        }

        /// <summary>
        /// Only one direction is rejected: a caller without entity access calling a flow that has
        /// it. For example, an off-to-on call fails, while on-to-off and off-to-off calls pass.
        /// </summary>
        public void CheckCallIsAllowed(IServerSideMicroflow other, IDocumentObject origin, IProblems problems)
        {
            if (!ApplyEntityAccess && other.ApplyEntityAccess)
            {
                problems.AddError(ProblemDescriptions.CE0114__FLOW_THAT_DOES_NOT_APPLY_ENTITY_ACCESS_CAN_ONLY_CALL_FLOWS_RULES_THAT_ALSO_DO_NOT_APPLY_ENTITY_ACCESS(Description.Type(this, plaural: true), StringUtil.Pluralize(Description.Type(other, plaural: true)))).At(origin);
            }
        }
    }
}
