/*
 * Wraps a parsed OData v3 IEdmModel as IEdmxModel, always reporting OData3 and exposing each
 * entity container as a fresh EdmxEntityContainerV3. The model is kept because property questions
 * need it: IsKeepInContent and IsAttribute downcast the property and pass the model to the
 * property's own check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility;
using Microsoft.Data.Edm;
using Microsoft.Data.Edm.Library;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
    /// <inheritdoc />
    public class EdmxModelV3 : IEdmxModel
    {
        [NotNull]
        private readonly IEdmModel model;

        /// <summary>
        /// Initializes a new instance of the <see cref="EdmxModelV3"/> class.
        /// </summary>
        /// <param name="model">The model.</param>
        public EdmxModelV3([NotNull] IEdmModel model)
        {
            this.model = model;
        }

        /// <inheritdoc />
        public ODataVersion ODataVersion => ODataVersion.OData3;

        /// <inheritdoc />
        public IEnumerable<IEdmxEntityContainer> EntityContainers => model
            .EntityContainers()
            .Select(entityContainer => new EdmxEntityContainerV3(entityContainer));

        /// <inheritdoc />
        public bool IsKeepInContent([NotNull]IEdmxProperty property)
        {
            // The argument must be an EdmxPropertyV3, such as those EdmxEntityTypeV3 builds for
            // its properties; any other IEdmxProperty implementation makes the cast throw
            // InvalidCastException.
            return ((EdmxPropertyV3) property).IsKeepInContent(model);
        }

        /// <inheritdoc />
        public bool IsAttribute([NotNull] IEdmxProperty property)
        {
            return ((EdmxPropertyV3) property).IsAttribute(model);
        }

        public override string ToString()
        {
            return model.ToString();
        }

        public override bool Equals(object obj)
        {
            if (obj is EdmxModelV3 edmx)
            {
                // Equal when both wrap an equal IEdmModel, which matches GetHashCode below.
                return model.Equals(edmx.model);
            }

            return false;
        }

        public override int GetHashCode()
        {
            return model.GetHashCode();
        }
    }
}
