using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Exporter
{
    /// <summary>
    /// Hands out short numeric ids per container guid, scoped to one form, so export ids stay
    /// compact; one instance must be reused for the whole form or ids restart at 0.
    /// </summary>
    public class ExportIDGenerator
    {
        private readonly int formId;
        private int idCounter;
        private readonly Dictionary<Guid, string> shortIDs = new Dictionary<Guid, string>();

        public ExportIDGenerator(int formId)
        {
            this.formId = formId;
        }

        /// <summary>
        /// Gets the export id by joining the form id with a short id for each of the given container ids.
        /// </summary>
        /// <returns>The export id.</returns>
        /// <param name="guids">List of containers, sorted from upper to lower.</param>
        public String GetExportID(IEnumerable<Guid> guids)
        {
            // Example: form 7 with guids A, B, A gives "7_0_1_0"; repeated guids reuse their first
            // short id.
            return formId + "_" + EnumerableUtil.Separated(guids.Select(GetShortID), "_");
        }

        private string GetShortID(Guid id)
        {
            // Counter advances only for unseen guids, so short ids are dense from 0 in first-seen
            // order.
            return shortIDs.GetOrCreate(id, () =>
            {
                int currentId = idCounter;
                idCounter++;
                return currentId.ToString();   
            });
        }
    }
}
