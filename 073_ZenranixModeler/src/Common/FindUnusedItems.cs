/*
 * Reports model elements that no user-relevant usage refers to. PerformQuery first collects the
 * identifiers of all relevant usages into one set. ProcessAllElements then checks entities,
 * associations, cross associations, module documents and all ICanBeUnused storage objects against
 * that set. Each element whose identifier is missing from the set becomes a row showing its type
 * and name.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Common
{
    public class FindUnusedItems : FindQueryBase
    {
        private readonly IProject project;
        public FindUnusedItems([NotNull] IProject project)
        {
            this.project = project ?? throw new ArgumentNullException(nameof(project));
        }

        public override string SearchText => "unused items";

        public override FindResultSet PerformQuery()
        {
            var results = new FindResultSet("Element");

            var allIdentifiers = new HashSet<IIdentifier>();
            // Usages not marked relevant to the user are dropped, so an element that only those
            // usages reference is still reported as unused.
            var allUsages = project.CollectUsages().GetAllUsages().Where(u => u.IsRelevantToUser);
            foreach (var usage in allUsages)
            {
                foreach (var id in usage.Identifiers)
                {
                    allIdentifiers.Add(id);
                }
            }

            ProcessAllElements(project, allIdentifiers, results);

            return results;
        }

        private static void ProcessAllElements(IProject project, HashSet<IIdentifier> allIdentifiers, FindResultSet resultSet)
        {
            foreach (var module in project.GetModules())
            {
                foreach (var entity in module.DomainModel.Entities)
                {
                    // ProcessElement returns true for an entity that is in use, and only that case
                    // goes on to its attributes.
                    if (ProcessElement(entity, allIdentifiers, resultSet))
                    {
                        // optimization: if the entity is completely unused, we will not display every attribute of that entity
                        foreach (var a in entity.Attributes)
                        {
                            ProcessElement(a, allIdentifiers, resultSet);
                        }
                    }
                }
                foreach (var association in module.DomainModel.Associations)
                {
                    ProcessElement(association, allIdentifiers, resultSet);
                }
                foreach (var association in module.DomainModel.CrossAssociations)
                {
                    ProcessElement(association, allIdentifiers, resultSet);
                }
                // Documents flagged UsedImplicitly are skipped, so they are never reported even
                // when no usage points at them.
                foreach(var d in module.GetDocuments(true, false))
                {
                    if (!d.UsedImplicitly)
                    {
                        ProcessElement(d, allIdentifiers, resultSet);
                    }
                }
            }
            // Storage objects implementing ICanBeUnused are checked across the whole project,
            // after the module loop.
            foreach (var o in project.GetAllStorageObjects<ICanBeUnused>())
            {
                ProcessElement(o, allIdentifiers, resultSet);
            }
        }

        /// <summary>
        /// Adds a row under the element's document when its identifier is absent from the usage
        /// set, and returns false. Returns true when the element is used. The result means "in
        /// use", not "was reported".
        /// </summary>
        private static bool ProcessElement<TElement>(TElement element, HashSet<IIdentifier> allIdentifiers, FindResultSet resultSet) where TElement : IDocumentObject, IIdentifiable
        {
            if (!allIdentifiers.Contains(element.Identifier))
            {
                var row = resultSet.Add(element.GetDocument(), element);
                row.WithText(Utility.Description.TypeAndName(element));
                return false;
            }
            else
            {
                return true;
            }
        }
    }
}
