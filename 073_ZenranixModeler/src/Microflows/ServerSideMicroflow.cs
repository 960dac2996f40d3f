/*
 * Base for server-side microflow documents, holding an undo-aware entity-access flag and the
 * checks tied to it. Predefined variables come from the injected global variables provider for the
 * owning project. When entity access is applied, Check reports an error for each use of an
 * attribute of the restricted system entities. CheckCallIsAllowed rejects a call from a flow that
 * doesn't apply entity access to one that does.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Microflows
{
	[ModelClass("Microflows", "ServerSideMicroflow", SdkName = "Microflows$ServerSideMicroflow")]
	public abstract class ServerSideMicroflow : MicroflowBase, IServerSideMicroflow
	{
		public const bool DEFAULT_APPLY_ENTITY_ACCESS = false;

		/// <summary>
		/// Attributes of these two system entities are flagged by
		/// CheckThatRestrictedAttributesAreNotUsed, and the error message lists both.
		/// </summary>
		private static readonly IList<EntityIdentifier> restrictedEntityIds = new EntityIdentifier[2]
		{
			SystemModule.ErrorId,
			SystemModule.SoapFaultId
		}.ToList();

		private readonly IGlobalVariablesProvider globalVariablesProvider;

		private readonly UndoAware<bool> _applyEntityAccess;

		[ModelProperty("ApplyEntityAccess", RetentionType.Required, SdkName = "applyEntityAccess")]
		public bool ApplyEntityAccessInternal
		{
			get
			{
				return _applyEntityAccess.Value;
			}
			set
			{
				_applyEntityAccess.Value = value;
			}
		}

		public bool ApplyEntityAccess
		{
			get
			{
				return ApplyEntityAccessInternal;
			}
		}

		public override ISet<Variable> PredefinedVariables
		{
			get
			{
				return globalVariablesProvider.GetGlobalVariables(GetProject()).ToSet();
			}
		}

		protected ServerSideMicroflow(IFolder container, string name, IGlobalVariablesProvider globalVariablesProvider)
			: base(container, name)
		{
			this.globalVariablesProvider = globalVariablesProvider;
			_applyEntityAccess = new UndoAware<bool>(this, false, false);
		}

		public override bool MicroflowObjectIsAllowed(Type microflowObjectType)
		{
			return true;
		}

		public override void Check(IProblems problems)
		{
			base.Check(problems);
			if (ApplyEntityAccess)
			{
				CheckThatRestrictedAttributesAreNotUsed(problems);
			}
		}

		private void CheckThatRestrictedAttributesAreNotUsed(IProblems problems)
		{
			// One error for each matching attribute identifier in each usage, placed at the
			// usage's origin. The message names the restricted entities joined with commas and "
			// and ".
			foreach (Usage item in Usages.Collect(this).GetAllUsages())
			{
				foreach (AttributeIdentifier item2 in item.ToplevelIdentifiers.OfType<AttributeIdentifier>())
				{
					if (restrictedEntityIds.Contains<Identifier<IEntity>>(item2.ParentId))
					{
						problems.AddError(ProblemDescriptions.CE0150__FOR_SECURITY_REASONS_ATTRIBUTES(Zenranix.Modeler.Utility.StringUtil.CommasAnd(restrictedEntityIds.Select((EntityIdentifier entityId) => entityId.ToString()), " and "))).At(item.Origin);
					}
				}
			}
		}

		public void CheckCallIsAllowed(IServerSideMicroflow other, IDocumentObject origin, IProblems problems)
		{
			// Only a caller without entity access calling a callee with entity access is an error;
			// all other combinations pass.
			if (!ApplyEntityAccess && other.ApplyEntityAccess)
			{
				problems.AddError(ProblemDescriptions.CE0114__FLOW_THAT_DOES_NOT_APPLY_ENTITY_ACCESS_CAN_ONLY_CALL_FLOWS_RULES_THAT_ALSO_DO_NOT_APPLY_ENTITY_ACCESS(Zenranix.Modeler.Utility.Description.Type(this, true), Zenranix.Modeler.Utility.StringUtil.Pluralize(Zenranix.Modeler.Utility.Description.Type(other, true)))).At(origin);
			}
		}
	}
}
