/*
 * Collects which entity members the XPath constraints read, as (entity, member) pairs. Each
 * location path is walked step by step, and the current entity changes whenever an entity step
 * appears. The pairs build up in one public set across calls.
 */
namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Security.MemberSecurityUsage;

using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.XPathConstraints;
using Zenranix.Modeler.WebUI.Util;
using Zenranix.Modeler.WebUI.Visitors;

public class XPathConstraintUsageVisitor(IDocumentObject container, IUserRole userRole)
{
    /// <summary>
    /// The set drops duplicate pairs, so reading the same member in many constraints or many calls
    /// leaves one entry.
    /// </summary>
    public readonly HashSet<(EntityIdentifier, Identifier)> ReadMembers = [];

    public void ProcessXPathConstraint(EntityIdentifier rootEntityId, XPathConstraint? xPathConstraint)
    {
        if (xPathConstraint == null)
            return;

        var locationPaths = xPathConstraint.GetAllExprs<LocationPath>();
        foreach (var locationPath in locationPaths)
        {
            // Every path starts again from the root entity. Association and attribute steps before
            // the first entity step count against the root entity.
            var entityId = rootEntityId;
            // A null location path gives a null Path, so the loop body never runs for it.
            for (var path = locationPath?.Path; path != null; path = path.NextStep)
            {
                switch (path)
                {
                    case EntityStep entityStep:
                        entityId = entityStep.EntityId;
                        break;
                    case AssociationStep associationStep:
                        ReadMembers.Add((entityId, associationStep.AssociationId));
                        break;
                    // Attribute steps without an attribute id are skipped and add nothing.
                    case AttributeStep { AttributeId.HasValue: true } attributeStep:
                        ReadMembers.Add((entityId, attributeStep.AttributeId.Value));
                        break;
                }
            }
        }
    }
}
