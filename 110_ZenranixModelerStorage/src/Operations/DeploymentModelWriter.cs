/*
 * Writes a deployment package for a unit tree as one BSON stream: first a nested object holding
 * the IDs, types and unit-valued properties of every reachable unit, then the contents of each
 * unit collected along the way. The structure pass fills a shared set that the contents pass then
 * walks, so the two must run in that order on the same writer. Cancellation is checked per unit in
 * both passes, and progress is reported only during the contents pass.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Storage.Operations
{
    public class DeploymentModelWriter
    {
        private readonly ITypeCache typeCache;
        private readonly UnitWriter unitWriter;

        public DeploymentModelWriter(ITypeCache typeCache)
        {
            this.typeCache = typeCache;
            // A single writer, built with the deploy flag set, serves every unit in the contents
            // pass.
            unitWriter = new UnitWriter(typeCache, isDeploy: true);
        }

        public void Deploy(IStorageUnit unit, string targetFilePath, IProgressInfo info)
        {
            // FileMode.Create replaces any file already at the target path.
            using (var writer = new BsonDataWriter(new FileStream(targetFilePath, FileMode.Create)))
            {
                var units = new HashSet<IStorageUnit>();
                WriteUnitStructure(writer, unit, units, info);
                WriteUnitsContents(writer, units, info);
            }
        }

        private void WriteUnitStructure(BsonDataWriter writer, IStorageUnit unit, HashSet<IStorageUnit> units, IProgressInfo info)
        {
            info.ThrowIfCancellationRequested();

            // Every visited unit is recorded here so the contents pass can write it later, and a
            // unit reached twice is held in the set once.
            units.Add(unit);
            writer.WriteStartObject();
            var type = typeCache.GetCachedType(unit.GetType());
            UnitWriter.WriteIDAndType(writer, type, unit);
            foreach (var prop in type.GetProperties(StoragePropertyType.Units, StorageMoment.Deploy, includeInherited: true))
            {
                writer.WritePropertyName(prop.Attribute.Name);
                var value = prop.Property.GetValue(unit, null);
                if (prop.IsList)
                {
                    writer.WriteStartArray();
                    foreach (IStorageUnit subUnit in (IList)value)
                    {
                        WriteUnitStructure(writer, subUnit, units, info);
                    }
                    writer.WriteEndArray();
                }
                else if (value != null)
                    WriteUnitStructure(writer, (IStorageUnit)value, units, info);
                else
                    writer.WriteNull();
            }
            writer.WriteEndObject();
        }

        private void WriteUnitsContents(BsonDataWriter writer, HashSet<IStorageUnit> units, IProgressInfo info)
        {
            var index = 0;
            foreach (var unit in units)
            {
                info.ThrowIfCancellationRequested();

                unitWriter.WriteBson(writer, unit);
                // Reports how many units are done against the set size; with 4 units the calls are
                // 1/4, 2/4, 3/4, 4/4.
                info.ReportProgress(++index, units.Count);
            }
        }
    }
}
