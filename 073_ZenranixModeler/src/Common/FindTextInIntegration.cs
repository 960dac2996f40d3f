/*
 * Offers for text search every non-null string property in the project whose declaring type is in
 * the Zenranix.Modeler.Integration namespace.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using System;

namespace Zenranix.Modeler.Common
{
    [Utility.Service]
    public class FindTextInIntegration : IFindTextQuery
    {
        public string Name => "Mappings and services";

        public void PerformQuery(IProject project, Action<IDocumentObject, string> match)
        {
            project.ForEachPrimitivePropertyDo<string>((obj, prop, value) =>
            {
                // A property without a declaring type is treated as no match because of the "??
                // false".
                if ((prop.Property.DeclaringType?.FullName.StartsWith("Zenranix.Modeler.Integration.") ?? false) && value != null)
                {
                    match((IDocumentObject)obj, value);
                }
            });
        }

        public float Weight => 3f;
    }
}
