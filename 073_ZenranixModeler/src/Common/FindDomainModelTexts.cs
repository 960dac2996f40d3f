/*
 * Walks every module's domain model and hands each searchable text to the match callback with the
 * object that owns it. The texts are entity, attribute and association names and documentation,
 * access rule documentation and annotation captions. Attributes and access rules are visited
 * inside their entity's loop, so they are reported right after that entity. Associations, cross
 * associations and annotations follow once all entities are done.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using System;

namespace Zenranix.Modeler.Common
{
    [Utility.Service]
    public class FindDomainModelTexts : IFindTextQuery
    {
        public string Name => "Domain model (entity, association and attribute names and documentation)";

        public void PerformQuery(IProject project,
            Action<IDocumentObject, string> match)
        {
            foreach (var module in project.GetModules())
            {
                var domainModel = module.DomainModel;
                foreach (var entity in domainModel.Entities)
                {
                    match(entity, entity.Name);
                    match(entity, entity.Documentation);
                    foreach (var attr in entity.Attributes)
                    {
                        match(attr, attr.Name);
                        match(attr, attr.Documentation);
                    }
                    // Access rules have no name offered here; only their documentation is matched.
                    foreach (var accessRule in entity.AccessRules)
                    {
                        match(accessRule, accessRule.Documentation);
                    }
                }
                foreach (var association in domainModel.Associations)
                {
                    match(association, association.Name);
                    match(association, association.Documentation);
                }
                // Cross associations are a separate collection from Associations, so they need
                // their own loop with the same two texts.
                foreach (var association in domainModel.CrossAssociations)
                {
                    match(association, association.Name);
                    match(association, association.Documentation);
                }
                foreach (var annotation in domainModel.Annotations)
                {
                    match(annotation, annotation.Caption);
                }
            }
        }

        public float Weight => 0f;
    }
}
