/*
 * Finds domain model elements that share a storage GUID across the app-store and user modules of a
 * project. GetDuplicates walks each module's entities with their attributes and indexes, then its
 * associations and cross associations, registering every GUID in a multi-valued table and noting
 * repeats. Indexes register their DataStorageGuid rather than an ID. Check then turns each
 * repeated GUID into one error that lists and is attached to all elements sharing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Wintellect.PowerCollections;
using Index = Zenranix.Modeler.DomainModels.Index;

namespace Zenranix.Modeler.DomainModels 
{
   internal static class CheckDuplicateGuids
   {

      /// <summary>
      /// Emits one error per duplicated GUID, naming each element by type and name and attaching
      /// the error to all of them.
      /// </summary>
      public static void Check(IProject project, IProblems problems) {
         foreach (Duplicate duplicate in GetDuplicates(project)) {
            problems.LegacyAddError(
               "The following elements map to the same database table, column or index: {0}. Please delete the elements that you do not need anymore.",
               StringUtil.CommasAnd(duplicate.Elements.Select(o => Description.TypeAndName(o))))
               .AtMany(duplicate.Elements);
         }
      }

      internal static IList<Duplicate> GetDuplicates(IProject project)
      {
          var table = new MultiDictionary<Guid, IDocumentObject>(false);
          // A set, so a GUID shared by three elements is recorded once while all three stay in the
          // table.
          var duplicates = new HashSet<Guid>();
          foreach (IModule module in project.GetModules(ModuleCategory.AppStoreAndUser))
          {
              var domainModel = module.DomainModel;
              foreach (IEntity entity in domainModel.Entities)
              {
                  Register(entity.ID, entity, table, duplicates);

                  foreach (IAttr attr in entity.Attributes)
                  {
                      Register(attr.ID, attr, table, duplicates);
                  }

                  foreach (Index index in entity.Indexes)
                  {
                      Register(index.DataStorageGuid, index, table, duplicates);
                  }
              }
              foreach (IAssociation assocation in domainModel.Associations)
              {
                  Register(assocation.ID, assocation, table, duplicates);
              }
              foreach (IAssociation assocation in domainModel.CrossAssociations)
              {
                  Register(assocation.ID, assocation, table, duplicates);
              }
          }
          // Pairs each duplicated GUID with every element registered under it; the order follows
          // the set's enumeration.
          return duplicates.Select(guid => new Duplicate(guid, table[guid])).ToList();
      }

      /// <summary>
      /// Flags the GUID before adding, so the second and later registrations mark it as duplicated
      /// while a first registration alone does not.
      /// </summary>
      private static void Register(Guid guid, IDocumentObject obj, MultiDictionary<Guid, IDocumentObject> table, HashSet<Guid> duplicates) {
         if (table.ContainsKey(guid)) {
            duplicates.Add(guid);
         }

         table.Add(guid, obj);
      }

      internal class Duplicate {

         public Duplicate(Guid guid, ICollection<IDocumentObject> elements) {
            Guid = guid;
            Elements = elements;
         }

         public Guid Guid { get; }

         public ICollection<IDocumentObject> Elements { get; }
      }
   }
}
