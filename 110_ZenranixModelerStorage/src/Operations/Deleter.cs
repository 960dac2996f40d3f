/*
 * Deletes a storage unit and, depth first, every unit reachable through its unit-holding
 * properties, removing each from the unit repository. Each unit is removed before its contained
 * units are visited. Recursion follows both list and single unit properties, and null single
 * values are skipped.
 */
using System.Collections;
using System.Reflection;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Storage.Mpr.Storage;

namespace Zenranix.Modeler.Storage.Operations
{
    internal class Deleter
    {
        readonly ITypeCache          typeCache;
        readonly IMprUnitRepository  unitRepository;

        public Deleter(ITypeCache typeCache, IMprUnitRepository unitRepository) {
            this.typeCache       = typeCache;
            this.unitRepository  = unitRepository;
        }

        internal void Delete(IStorageUnit unit) {
            DeleteUnit(unit);
        }

        void DeleteUnit(IStorageUnit unit) {
            unitRepository.DeleteUnit(unit.ID);
            DeleteContainedUnits(unit);
        }

        void DeleteContainedUnits(IStorageUnit unit) {
            var objectType = unit.GetType();

            // Only properties that hold units, as listed for saving, are followed; other contents
            // of the unit are not touched.
            foreach (ICachedProperty property in typeCache.FindCachedType(objectType).GetProperties(StoragePropertyType.Units, StorageMoment.Save, true)) {
                if (property.IsList) {
                    foreach (IStorageUnit containedUnit in (IList) property.Property.GetValue(unit, null)) {
                        DeleteUnit(containedUnit);
                    }
                }
                else {
                    var containedUnit = (IStorageUnit) property.Property.GetValue(unit, null);
                    if (containedUnit != null) {
                        DeleteUnit(containedUnit);
                    }
                }
            }
        }
    }
}
