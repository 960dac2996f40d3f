/*
 * Merges HTTP headers that share a name, compared without regard to case, into one header per
 * name. Values of a merged Cookie header use "; " as separator and all other headers use ", ".
 */
#nullable enable
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    public static class CombinedHeadersFactory
    {
        public static IEnumerable<KeyValuePair<string, string>> Build(IEnumerable<KeyValuePair<string, string>> headers)
        {
            static bool HeaderGroupingComparer(string left, string right) => left.EqualsIgnoreCase(right);

            // GroupBy keeps each group's first key and first-seen group order, so ("Accept","a")
            // then ("accept","b") yields one "Accept" entry whose values "a" and "b" are passed in
            // that order to Separated.
            return headers.GroupBy(h => h.Key, new GenericEqualityComparer<string>(HeaderGroupingComparer))
                .Select(grouping =>
                {
                    var separator = IsCookieHeader(grouping.Key) ? "; " : ", ";
                    return new KeyValuePair<string, string>(grouping.Key, grouping.Select(value => value.Value).Separated(separator));
                });
        }

        private static bool IsCookieHeader(string headerName) => headerName.EqualsIgnoreCase(KnownHttpHeaders.Cookie.GetCaption());
    }
}
