using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;

namespace Zenranix.Modeler.Url
{
    /// <summary>
    /// Segments can have multiple variants that match different url patterns
    /// The minLength/maxLength of a segment is the distance between the
    /// longest and the shortest variant.
    ///
    /// i.e have always the same length:
    ///     1) <code>/{param1 : Contains(@first_element)}/</code>
    ///     2) <code>/First{param1 : Contains(@cat_gene)}/</code>
    /// Have variable length
    ///     3) <code>/First{param1 : Contains(@cat_gene)}/{param2 : Begins_with(@_first_ele)}/</code>
    /// </summary>
    public interface IRouteSegment
    {
        /// <returns>
        /// A string the matches this url segment.
        ///
        /// This should only be used in PageAdded URL guessing
        /// User should be instructed to set the correct URL
        /// </returns>
        string GenerateExample();

        /// <summary>
        /// The URL segment whose variants this route segment matches. The identifiers yielded by
        /// CollectIdentifiers come from its matching expression, and GenerateExample only guesses a
        /// matching string.
        /// </summary>
        UrlSegment UrlSegment { get; }

        /// <summary>
        /// Yields all identifiers found in the matching expression of this segment
        /// </summary>
        IEnumerable<Identifier> CollectIdentifiers();
    }
}
