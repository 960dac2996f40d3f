/*
 * Rewrites ids in a new model tree so that nested single objects get predictable ids before
 * differences are computed. Unify runs two passes in order. UpdateGuids reassigns the ids of child
 * objects held in non-primitive, non-list properties and records each old-to-new change in a
 * mapping. UpdatePointers then replaces mapped ids in every pointer property, whether single or
 * list. The new contents tree is changed in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Utility;


namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle
{
    public class GuidUnifier
    {
        #region Constructors

        public GuidUnifier(
            Dictionary<Guid, MprObject> baseDictionary,
            MprObject newContents)
        {
            this.baseDictionary = baseDictionary;

            this.newContents = newContents;
        }

        #endregion

        #region Public methods 

        public void Unify()
        {
            var mapping = UpdateGuids();
            // Pointers are rewritten only after all ids have changed, so that every reference to a
            // renamed child picks up its new id.
            UpdatePointers(mapping);
        }

        #endregion

        #region Private properties

        private readonly MprObject newContents;

        private readonly Dictionary<Guid, MprObject> baseDictionary;

        #endregion

        #region Private methods

        private Dictionary<Guid, Guid> UpdateGuids()
        {
            var mapping = new Dictionary<Guid, Guid>();
            newContents.ForEachObject(newObject =>
            {
                // The object is null when the parent does not exist in base. The ?. below then
                // yields null, and a generated id is used.
                var baseObject = baseDictionary.GetOrDefault(newObject.ID);

                foreach (var property in newObject.Properties.Where(p => !p.IsPrimitive && !p.IsList))
                {
                    var propObject = newObject.GetObject(property.Name);
                    if (propObject is null)
                    {
                        continue;
                    }

                    var basePropObject = baseObject?.GetObject(property.Name);

                    // A child reuses the base child's id when base has an object of the same type
                    // under that property. Otherwise an id is built with GuidUtil.Create from the
                    // parent's id and the text "propertyName:type".
                    var correctGuid = (basePropObject is not null && basePropObject.Type == propObject.Type)
                        ? basePropObject.ID
                        : GuidUtil.Create(newObject.ID, property.Name + ":" + propObject.Type);

                    if (propObject.ID != correctGuid)
                    {
                        // Dictionary.Add throws if the same old id is mapped twice. The mapping
                        // holds only ids that actually changed.
                        mapping.Add(propObject.ID, correctGuid);
                        propObject.ID = correctGuid;
                    }
                }
            });
            return mapping;
        }

        private void UpdatePointers(IDictionary<Guid, Guid> mapping)
        {
            newContents.ForEachObject(newObject =>
            {
                foreach (var property in newObject.Properties.Where(property => property.IsPointer))
                {
                    if (property.IsList)
                    {
                        // List pointer values are handled as List<object> of Guid and updated in
                        // place, element by element. Ids that are not in the mapping are left as
                        // they are.
                        var list = (List<object>)property.Value;
                        for (int i = 0; i < list.Count; i++)
                        {
                            var guid = (Guid)list[i];
                            list[i] = mapping.GetOrDefault(guid, guid);
                        }
                    }
                    else
                    {
                        var guid = (Guid)property.Value;
                        property.Value = mapping.GetOrDefault(guid, guid);
                    }
                }
            });
        }

        #endregion
    }
}
