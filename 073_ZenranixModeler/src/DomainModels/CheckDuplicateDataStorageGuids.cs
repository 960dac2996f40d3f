/*
 * Finds data storage GUIDs that more than one domain model element shares across every module of a
 * project and reports each shared GUID as one error. Check calls GetDuplicates, which walks every
 * module's entities, their attributes and indexes, associations and cross associations, and feeds
 * each element's GUID to Register. Register fills a table from GUID to elements and notes a GUID
 * as duplicate once a second element brings it. The result pairs each duplicate GUID with all
 * elements holding it, and Check attaches the error to all of them.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Changes;
using Zenranix.Modeler.Projects.Checks;
using Zenranix.Modeler.Utility;
using Wintellect.PowerCollections;
using Index = Zenranix.Modeler.DomainModels.Index;

namespace Zenranix.Modeler.DomainModels
{
	/// <summary>
	/// Checks whether there exist domain model elements with duplicate data storage GUIDs.
	/// </summary>
	[Service]
	public class CheckDuplicateDataStorageGuids : IProjectCheck
	{
		public int Weight => 2;

		public void Check(IProject project, ProjectChanges changes, IProblems problems, CancellationToken cancellationToken)
		{
			// Each loop pass gives one error naming all elements that share one GUID, shown on
			// each of those elements.
			foreach (Duplicate duplicate in GetDuplicates(project))
			{
				problems.AddError(ProblemDescriptions.CE9208__FOLLOWING_ELEMENTS_SAME_DATABASE_TABLE_COLUMN_INDEX_PLEASE_DELETE_ELEMENTS_THAT_NOT_NEED_ANYMORE(
					  duplicate.Elements.Select(o => Description.TypeAndName(o, true, true)).CommasAnd(" and ")))
				   .AtMany(duplicate.Elements);
			}
		}

		public void OnProjectClosed()
		{
		}

		internal IList<Duplicate> GetDuplicates(IProject project)
		{
			// The false argument makes the multi-dictionary store an identical GUID and element
			// pair only once.
			MultiDictionary<Guid, IDocumentObject> table = new MultiDictionary<Guid, IDocumentObject>(false);
			// A set, so a GUID held by three or more elements still yields one Duplicate.
			HashSet<Guid> duplicates = new HashSet<Guid>();

			// Every module type is included, both filter sides, so a GUID must be unique across
			// the whole project, not only within one module.
			foreach (IModule module in project.GetModules(ModuleTypeFilter.All, AppStoreModuleFilter.Both))
			{
				IDomainModel domainModel = module.DomainModel;
				foreach (IEntity entity in domainModel.Entities)
				{
					Register(entity.DataStorageGuid, entity, table, duplicates);

					foreach (IAttr attr in entity.Attributes)
					{
						Register(attr.DataStorageGuid, attr, table, duplicates);
					}

					foreach (Index index in entity.Indexes)
					{
						Register(index.DataStorageGuid, index, table, duplicates);
					}
				}

				foreach (IAssociation association in domainModel.Associations)
					Register(association.DataStorageGuid, association, table, duplicates);

				foreach (IAssociation crossAssociation in domainModel.CrossAssociations)
					Register(crossAssociation.DataStorageGuid, crossAssociation, table, duplicates);
			}

			// Example: entity A and attribute B both hold G, giving one Duplicate with G and
			// elements {A, B}.
			return duplicates.Select(guid => new Duplicate(guid, table[guid])).ToList();
		}

		internal class Duplicate
		{

			public Duplicate(Guid guid, ICollection<IDocumentObject> elements)
			{
				Guid = guid;
				Elements = elements;
			}

			public Guid Guid { get; }

			public ICollection<IDocumentObject> Elements { get; }

		}

		/// <summary>
		/// The key is tested before adding, so the first element with a GUID never counts. Trace: A
		/// with G finds no key and is added; B with G finds it and marks G; C with G marks it
		/// again, which the set ignores.
		/// </summary>
		private void Register(Guid guid, IDocumentObject obj, MultiDictionary<Guid, IDocumentObject> table, HashSet<Guid> duplicates)
		{
			if (table.ContainsKey(guid))
				duplicates.Add(guid);

			table.Add(guid, obj);
		}

	}
}
