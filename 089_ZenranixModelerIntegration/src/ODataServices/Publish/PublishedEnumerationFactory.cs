/*
 * Keeps a service's published enumerations and their values in step with the model.
 * UpdateEnumerations first removes entries that no longer resolve or are no longer used. It then
 * refreshes the values of each remaining entry and appends a new entry for each used identifier
 * that still lacks one. UpdateEnumerationValues applies the same prune-then-add pass to the values
 * of a single published enumeration.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using System.Linq;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
    public static class PublishedEnumerationFactory
    {
        public static void UpdateEnumerations(PublishedODataService service)
        {
            var usedEnumerationIds = service.UsedEnumerationIds;

            // The matches are copied with ToList before any removal, so the list being changed is
            // not the one being enumerated.
            foreach (var e in
                (from e in service.Enumerations
                where e.Enumeration == null || !usedEnumerationIds.Contains(e.EnumerationId)
                select e).ToList())
            {
                service.Enumerations.Remove(e);
            }

            // Only entries that survived pruning are refreshed here. Entries added below get their
            // values from CreateEnumeration.
            service.Enumerations.ForEach(UpdateEnumerationValues);

            // This query is lazy, and its filter is re-checked after each Add. If
            // usedEnumerationIds contains the same identifier twice, the second occurrence finds
            // the entry just added and is skipped.
            foreach (var enumerationId in
                from enumerationId in usedEnumerationIds
                where service.Enumerations.All(e => e.EnumerationId != enumerationId)
                select enumerationId)
            {
                service.Enumerations.Add(CreateEnumeration(service, enumerationId));
            }
        }

        public static PublishedEnumeration CreateEnumeration(PublishedODataService container, EnumerationIdentifier enumerationId)
        {
            var publishedEnumeration = new PublishedEnumeration(container, enumerationId);
            UpdateEnumerationValues(publishedEnumeration);
            return publishedEnumeration;
        }

        public static void UpdateEnumerationValues(PublishedEnumeration publishedEnumeration)
        {
            // When the enumeration does not resolve, the existing values are left untouched.
            if (publishedEnumeration.Enumeration == null)
            {
                return;
            }

            var allValues = publishedEnumeration.Enumeration.Values.Select(v => v.Identifier).ToList();

            // Values whose identifier does not resolve, or no longer appears among the model's
            // values, are removed. Surviving values keep their current order and their exposed
            // names.
            foreach (var v in
                (from v in publishedEnumeration.Values
                where v.EnumerationValue == null || !allValues.Contains(v.EnumerationValueId)
                select v).ToList())
            {
                publishedEnumeration.Values.Remove(v);
            }

            // Model values that have no published counterpart are appended in model order. Each
            // new value's exposed name starts as its identifier's name.
            foreach (var valueId in
                from valueId in allValues
                where publishedEnumeration.Values.All(v => v.EnumerationValueId != valueId)
                select valueId)
            {
                publishedEnumeration.Values.Add(new PublishedEnumerationValue(publishedEnumeration, valueId));
            }
        }
    }
}
