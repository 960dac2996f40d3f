/*
 * Estimates how the bytes of a project's BSON units are divided by module, unit, unit type,
 * property and kind of content. CalculateStats first totals the units' own BsonContentsLength
 * values. It then has each unit's contents report back through AddObject, AddPropertyName,
 * AddArray, AddNull and AddPrimitiveValue, which fill the counters and size lists held in the
 * instance fields. Those counts become byte estimates based on BSON encoding sizes and are packed
 * into StatsCategory groups. The counters are never cleared, so each CalculateStats call on one
 * instance adds to the totals left by earlier calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Storage.Mpr
{
    public class MprStats
    {
        /// <summary>
        /// Bytes spent on an array's element keys, which BSON writes as decimal indices plus a
        /// terminating zero: the sum of IntLength(i) + 1 for i from 0 to length - 1. For length 12,
        /// indices 0 to 9 cost 2 each and indices 10 and 11 cost 3 each, giving 26. Zero or
        /// negative lengths give 0. An array with more than 10,000 items reaches IntLength(10000)
        /// and throws.
        /// </summary>
        private static readonly Func<int, int> calculateArrayOverheadBytes =
            FuncUtil.Memoize((int arrayLength) => arrayLength <= 0
                ? 0
                : calculateArrayOverheadBytes(arrayLength - 1) + IntLength(arrayLength - 1) + 1);

        /// <summary>
        /// Estimated encoded size of one primitive value; any type not listed here throws, so a new
        /// value type needs its own case.
        /// </summary>
        private static readonly Func<object, int> calculatePropertyValueSize = FuncUtil.Memoize((object propertyValue) => {
            switch (propertyValue) {
                case null:
                {
                    return 0;
                }
                case bool _:
                {
                    return 1;
                }
                case int _ or long _ or double _:
                {
                    return 8;
                }
                case string s:
                {
                    // UTF-8 byte count plus 5, for the four-byte length prefix and the trailing
                    // zero of a BSON string; "abc" counts 8.
                    return Encoding.UTF8.GetBytes(s).Length + 5;
                }
                case byte[] b:
                {
                    // Payload plus 5, for the four-byte length and the subtype byte of BSON binary
                    // data.
                    return b.Length + 5;
                }
                case Guid _:
                {
                    // 16 GUID bytes plus the same 5-byte binary header, the same figure
                    // CalculateStats charges per object ID.
                    return 21;
                }
                case DateTime _:
                {
                    return 8;
                }
                default:
                    throw new InvalidOperationException(
                        $"Unknown property value {propertyValue} of type {propertyValue.GetType().FullName}");
            }
        });

        private readonly List<int> arrayLengths = new();
        /// <summary>
        /// blobSizes and stringSizes hold one estimated size per value, header included, and feed
        /// the Strings and BLOBs rows and the big-value thresholds.
        /// </summary>
        private readonly List<int> blobSizes = new();
        private readonly Dictionary<string, int> objectTypeNames = new();
        /// <summary>
        /// Per property name, how many primitive values were seen and the sum of their estimated
        /// sizes.
        /// </summary>
        private readonly Dictionary<string, (int count, int sizeBytes)> propertyValues = new();
        private readonly Dictionary<string, int> propertyNames = new();
        private readonly List<int> stringSizes = new();
        private int numArrayItems;
        private int numArrays;
        private int numObjects;
        private int numProperties;

        /// <summary>
        /// Each object also carries $ID and $Type entries, so both are counted as property names,
        /// alongside a count for the object's type name.
        /// </summary>
        public void AddObject(string typeName)
        {
            numObjects += 1;
            AddPropertyName("$ID");
            AddPropertyName("$Type");
            objectTypeNames[typeName] = objectTypeNames.GetOrCreate(typeName, () => 0) + 1;
        }

        public void AddPropertyName(string propertyName)
        {
            numProperties += 1;
            propertyNames[propertyName] = propertyNames.GetOrCreate(propertyName, () => 0) + 1;
        }

        public void AddArray(int arrayLength)
        {
            numArrays += 1;
            numArrayItems += arrayLength;
            arrayLengths.Add(arrayLength);
        }

        public void AddNull()
        {
        }

        public void AddPrimitiveValue(string propertyName, [CanBeNull] object primitiveValue)
        {
            var valueSize = calculatePropertyValueSize(primitiveValue);

            // The first value for a name starts from (0, 0); for example, the strings "ab" and
            // "abc" under one name give (2, 15).
            var (count, sizeBytes) = propertyValues.GetOrCreate(propertyName, () => (0, 0));
            propertyValues[propertyName] = (count + 1, sizeBytes + valueSize);

            // Only strings and byte arrays are kept individually; a Guid is not added to the BLOB
            // sizes even though it is sized like binary data.
            switch (primitiveValue) {
                case string:
                    stringSizes.Add(valueSize);
                    break;
                case byte[]:
                    blobSizes.Add(valueSize);
                    break;
            }
        }

        public StatsResult CalculateStats(MprInfo mprInfo, StatsOptions options)
        {
            // Groups units by the module found by walking up their containers and drops units with
            // no module. Each row sums its units' BsonContentsLength, counts them, and gets a
            // [Marketplace] prefix when the module has FromAppStore set to true.
            var moduleStats = mprInfo.Units.Values.Select(x => (x, GetModule(mprInfo, x))).Where(x => x.Item2 != null)
                .GroupBy(x => x.Item2).Select(x => new StatsDetail(
                    $"{(IsFromMarketplace(mprInfo, x.Key) ? "[Marketplace] " : "")}{x.Key.Contents["Name"]}",
                    x.Sum(y => y.x.BsonContentsLength), x.Count()))
                .OrderByDescending(x => x.TotalBytes).ToArray();
            // Labels each unit by the part of its type after the first $, so "Projects$ModuleImpl"
            // shows as (ModuleImpl). A type with no $ makes IndexOf return -1 and keeps the full
            // name. A count of -1 marks rows where a count does not apply.
            var unitStats = mprInfo.Units.Values
                .Select(x => new StatsDetail(
                    $"({x.Contents.Type[(x.Contents.Type.IndexOf("$", StringComparison.Ordinal) + 1)..]}) {x.UnitID}",
                    x.BsonContentsLength, -1)).OrderByDescending(x => x.TotalBytes).ToArray();
            var unitTypeStats = mprInfo.Units.Values.GroupBy(x => x.Contents.Type).Select(x =>
                new StatsDetail(x.Key, x.Sum(y => y.BsonContentsLength), x.Count())).OrderByDescending(x => x.TotalBytes).ToArray();
            var marketplaceUnits = mprInfo.Units.Values.Where(x => IsFromMarketplace(mprInfo, x)).ToArray();
            var excludedDocuments = mprInfo.Units.Values.Where(IsExcludedDocument).ToArray();

            // The statistics callbacks are filled only here, so every figure computed below
            // depends on this loop running first.
            foreach (var unit in mprInfo.Units.Values) {
                unit.Contents.CollectStats(this);
            }

            // Each $Type value costs its UTF-8 length plus 5 per object of that type, as a BSON
            // string. Each property name costs its length plus 1 per use, as a zero-terminated
            // element key.
            var typeNameOccurrences = objectTypeNames.Select(x => new StatsDetail(x.Key, x.Value * (Encoding.UTF8.GetBytes(x.Key).Length + 5), x.Value)).OrderByDescending(x => x.TotalBytes).ToArray();
            var propertyNameOccurrences = propertyNames.Select(x => new StatsDetail(x.Key, x.Value * (Encoding.UTF8.GetBytes(x.Key).Length + 1), x.Value)).OrderByDescending(x => x.TotalBytes).ToArray();
            var propertyValueStats = propertyValues.Select(x => new StatsDetail(x.Key, x.Value.sizeBytes, x.Value.count)).OrderByDescending(x => x.TotalBytes).ToArray();

            // Every object's $ID is charged 21 bytes, the Guid size used above.
            var idOverhead = numObjects * 21;

            var typeNameOverhead = typeNameOccurrences.Sum(x => x.TotalBytes);
            var propertyNameOverhead = propertyNameOccurrences.Sum(x => x.TotalBytes);
            var propertyValueOverhead = propertyValueStats.Sum(x => x.TotalBytes);

            // Structural bytes are 5 per object and per array for the length prefix and
            // terminator, 1 per property and per array item for the element type byte, 4 more per
            // array, and the index keys from calculateArrayOverheadBytes. For two objects with six
            // properties and one three-item array: 10 + 6 + 5 + 4 + 6 + 3 = 34.
            var metadataOverhead = (numObjects * 5) + numProperties + (numArrays * 5) + (numArrays * 4) + arrayLengths.Select(x => calculateArrayOverheadBytes(x)).Sum() + numArrayItems;

            var totalOverhead = idOverhead + typeNameOverhead + propertyNameOverhead + propertyValueOverhead + metadataOverhead;

            // The total equals the two subtotals added together, because type and property names
            // are counted apart from the model data.
            var contentStats = new StatsCategory("BSON contents", new[] {
                new StatsDetail("IDs (model data)", idOverhead, numObjects),
                new StatsDetail("Primitive values (model data)", propertyValueOverhead, propertyValueStats.Sum(x => x.Occurrences)),
                new StatsDetail("Objects and arrays (model data)", metadataOverhead, numObjects + numArrays),
                new StatsDetail("Subtotal (model data)", idOverhead + propertyValueOverhead + metadataOverhead, -1),
                new StatsDetail("Type names (metadata)", typeNameOverhead, numObjects),
                new StatsDetail("Property names (metadata)", propertyNameOverhead, propertyNameOccurrences.Sum(x => x.Occurrences)),
                new StatsDetail("Subtotal (metadata)", typeNameOverhead + propertyNameOverhead, -1),
                new StatsDetail("Total of all BSON data", totalOverhead, -1),
            });

            // The thresholds are compared against sizes that already include the 5-byte header,
            // and a value exactly at a threshold counts as big.
            var bigStringSizes = stringSizes.Where(x => x >= options.BigStringThreshold).ToArray();
            var bigBlobSizes = blobSizes.Where(x => x >= options.BigBlobThreshold).ToArray();

            var blobStats = new StatsCategory("Content categories", new[] {
                new StatsDetail("Marketplace units", marketplaceUnits.Sum(x => x.BsonContentsLength),
                    marketplaceUnits.Length),
                new StatsDetail("Excluded documents", excludedDocuments.Sum(x => x.BsonContentsLength),
                    excludedDocuments.Length),
                new StatsDetail("Strings", stringSizes.Sum(), stringSizes.Count),
                new StatsDetail($"Big Strings (>= {options.BigStringThreshold:N0} bytes)", bigStringSizes.Sum(),
                    bigStringSizes.Length),
                new StatsDetail("BLOBs", blobSizes.Sum(), blobSizes.Count),
                new StatsDetail($"Big BLOBs (>= {options.BigBlobThreshold:N0} bytes)", bigBlobSizes.Sum(),
                    bigBlobSizes.Length)
            });

            // Every source array is already sorted by descending size, so Take(20) keeps the 20
            // largest entries.
            var unitTypeCategory = new StatsCategory("Size by unit type", unitTypeStats.Take(20).ToArray());
            var containedByTypeCategory = new StatsCategory("Size by property",propertyValueStats.Take(20).ToArray());
            var unitCategory = new StatsCategory("Size by unit", unitStats.Take(20).ToArray());
            var moduleCategory = new StatsCategory("Size by module", moduleStats.Take(20).ToArray());

            return new StatsResult(new[] { contentStats, blobStats, moduleCategory, unitCategory, unitTypeCategory, containedByTypeCategory });
        }

        /// <summary>
        /// Equals(object, object) compares the boxed value, so a null or non-boolean Excluded value
        /// gives false.
        /// </summary>
        private static bool IsExcludedDocument(MprUnit unit)
        {
            return unit.ContainmentName == "Documents" && Equals(unit.Contents["Excluded"], true);
        }

        /// <summary>
        /// Follows ContainerID upward recursively and returns the first Projects$ModuleImpl unit,
        /// which can be the unit itself. A unit that is its own container is treated as the root
        /// and yields null. That check comes before the type check, so a module that is its own
        /// container is not found.
        /// </summary>
        [CanBeNull]
        private static MprUnit GetModule(MprInfo mprInfo, MprUnit unit)
        {
            if (unit.ContainerID == unit.UnitID) {
                return null;
            }

            if (unit.Contents.Type == "Projects$ModuleImpl") {
                return unit;
            }

            // The parent is looked up by ID, so the recursion depth equals the unit's nesting
            // depth.
            var parent = mprInfo.Units[unit.ContainerID];
            return GetModule(mprInfo, parent);
        }

        /// <summary>
        /// A unit counts as Marketplace only when it has an enclosing module and that module's
        /// FromAppStore value is exactly true.
        /// </summary>
        private static bool IsFromMarketplace(MprInfo mprInfo, MprUnit unit)
        {
            var module = GetModule(mprInfo, unit);
            return module != null && Equals(module.Contents["FromAppStore"], true);
        }

        /// <summary>
        /// Number of decimal digits in an index below 10,000; larger values throw.
        /// </summary>
        private static int IntLength(int arrayIndex)
        {
            return arrayIndex switch {
                < 10 => 1,
                < 100 => 2,
                < 1_000 => 3,
                < 10_000 => 4,
                _ => throw new ArgumentException()
            };
        }
    }
}
