/*
 * Reports each association used in a constraint whose two ends do not come from the same remote
 * document. It visits every location path, resolves each association step in it and compares the
 * parent's and the child's remote DocumentId. When they differ, it adds a CE5120 error over the
 * whole path's range. NoResult is a one-value enum that fills the visitor's result type, because
 * the checker collects nothing.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.XPathConstraints
{
	public class RemoteEntitiesXPathAssociationsChecker : ExprVisitor<RemoteEntitiesXPathAssociationsChecker.NoResult>
	{
		public enum NoResult
		{
			NoResult
		}

		private readonly IXPathConstraintContext context;

		private readonly ErrorCollection errors;

		public RemoteEntitiesXPathAssociationsChecker(IXPathConstraintContext context, ErrorCollection errors)
		{
			this.context = context;
			this.errors = errors;
		}

		public override NoResult Visit(LocationPath locationPath)
		{
			// The step chain is walked through NextStep, and every association step in it is
			// checked before the path is passed to the base visitor.
			for (XPathStep step = locationPath.Path; step != null; step = step.NextStep)
			{
				if (step is AssociationStep associationStep)
				{
					Check(associationStep, locationPath.Range);
				}
			}
			return base.Visit(locationPath);
		}

		private void Check(AssociationStep step, TextRange range)
		{
			IAssociation association = IdentifierUtil.Resolve<IAssociation>(step.AssociationId, context);
			// An association that does not resolve is skipped here and gets no CE5120 error.
			if (association == null)
			{
				return;
			}
			RemoteEntitySource parentSource = association.Parent.Source as RemoteEntitySource;
			// A local entity gives a null DocumentId, so object.Equals lets local-to-local pass
			// (null, null). It flags local-to-remote, remote-to-local and links between two
			// different remote documents.
			INamedDocumentIdentifier documentId = (association.ChildEntity?.Source as RemoteEntitySource)?.DocumentId;
			if (!object.Equals(parentSource?.DocumentId, documentId))
			{
				// The error is placed on the whole location path's range, not on the single step.
				errors.AddError(ProblemDescriptions.CE5120__CANNOT_USE_ASSOCIATION_IN_XPATH(step.AssociationId.ToString(), Source(association.Parent), Source(association.ChildEntity)), range);
			}
		}

		/// <summary>
		/// Builds the wording that describes each end of the association in the error message.
		/// </summary>
		private static string Source(IEntity entity)
		{
			if (entity == null)
			{
				return "an unknown entity";
			}
			if (!(entity.Source is RemoteEntitySource remoteSource))
			{
				return "a local entity";
			}
			return $"an entity from '{remoteSource.DocumentId}'";
		}

		/// <summary>
		/// Child results carry no information, so combining them always yields the single enum
		/// value.
		/// </summary>
		protected override NoResult Combine(List<NoResult> results)
		{
			return NoResult.NoResult;
		}
	}
}
