/*
 * Contract for writing XPath predicates as JSON relative to a context entity, and for gathering
 * arguments from an optional XPath constraint and an entity path source; each argument is two
 * strings plus an optional string.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.XPathConstraints;
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.Forms.Actions
{
    public interface IConstraintWriter
    {
        void Write(JsonWriter writer, IEntity contextEntity, IReadOnlyCollection<XPathPredicate> xpathPredicates);
        IEnumerable<(string, string, Option<string>)> GatherArguments(
            Option<XPathConstraint> xPathConstraint,
            EntityPathSource entityPathSource);
    }
}
