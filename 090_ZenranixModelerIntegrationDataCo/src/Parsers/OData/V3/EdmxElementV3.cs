using System;
using Zenranix.Common;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Microsoft.Data.Edm;
using Microsoft.Data.Edm.Values;

namespace Zenranix.Modeler.Integration.DataContract.Parsers.OData.V3
{
    /// <summary>
    /// Base class for schema elements
    /// </summary>
    public abstract class EdmxElementV3
    {
        /// <summary>
        /// The <see cref="IEdmModel"/> that contains the element.
        /// </summary>
        [NotNull]
        protected readonly IEdmModel model;

        /// <summary>
        /// Construct a new schema element that wraps an <see cref="IEdmElement"/>
        /// </summary>
        /// <param name="model">The <see cref="IEdmModel"/> that contains the element.</param>
        protected EdmxElementV3([NotNull] IEdmModel model)
        {
            this.model = model;
        }

        /// <summary>
        /// Get the documentation of the <see cref="IEdmElement"/>.
        /// </summary>
        /// <param name="element"><see cref="IEdmElement"/> to get the documentation of.</param>
        /// <returns>Documentation.</returns>
        [CanBeNull]
        protected ElementDocumentation GetDocumentation([NotNull] IEdmElement element)
        {
            // Returns null when the model is null or the element has no documentation.
            var documentation = model?.GetElementDocumentation(element);
            return documentation;
        }

        /// <summary>
        /// Get the value of an SAP vocabulary annotation as a Boolean.
        /// </summary>
        /// <param name="element">The annotatable upon which the annotation is declared.</param>
        /// <param name="name">The name of the annotation.</param>
        /// <returns>The value of the annotation if it exists, otherwise true.</returns>
        /// <exception cref="ParseException">If the value of the annotation is not a String, or is an
        /// unexpected value.</exception>
        protected bool GetBooleanSapAnnotation(IEdmElement element, string name)
        {
            // The annotation is looked up by this namespace together with the given name.
            const string SapNamespace = "http://www.sap.com/Protocols/SAPData";
            var annotation = model.DirectValueAnnotationsManager.GetAnnotationValue(element, SapNamespace, name);

            // A missing annotation counts as true, so a service that gives no restriction is
            // treated as allowing the feature.
            if (annotation == null)
            {
                return true;
            }

            var value = annotation as IEdmStringValue;
            // A value that is present but not a string is rejected rather than ignored.
            if (!(annotation is IEdmStringValue))
            {
                throw new ParseException($"Malformed SAP '{name}' restriction property; expected a string value.");
            }

            // Matching ignores case, so "True" and "FALSE" are accepted; a null or any other text
            // throws.
            switch (value.Value?.ToLowerInvariant())
            {
                case "true":
                    return true;
                case "false":
                    return false;
                default:
                    throw new ParseException($"Malformed SAP '{name}' restriction property; expected true or false.");
            }
        }
    }
}
