/*
 * Holds a loaded MPR file's path, its metadata and its units, with the units indexed by unit ID
 * for lookup.
 */
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Storage.Mpr
{
    public class MprInfo
    {
        public string FilePath { get; private set; }
        public MprMetadata Metadata { get; private set; }
        public Dictionary<Guid, MprUnit> Units { get; private set; }

        public MprInfo(string filePath, MprMetadata metadata, List<MprUnit> units)
        {
            this.FilePath = filePath;
            this.Metadata = metadata;
            this.Units = BuildUnitsDictionary(units);
        }

        private static Dictionary<Guid, MprUnit> BuildUnitsDictionary(List<MprUnit> units)
        {
            Dictionary<Guid, MprUnit> result = new Dictionary<Guid, MprUnit>();
            // Dictionary.Add throws ArgumentException when two units share a UnitID, so
            // construction fails on duplicates instead of keeping one of them.
            units.ForEach(u => result.Add(u.UnitID, u));
            return result;
        }
    }
}
