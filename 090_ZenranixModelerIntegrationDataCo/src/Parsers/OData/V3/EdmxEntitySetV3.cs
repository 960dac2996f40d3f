/*
 * Presents a V3 entity set through the Edmx entity set interface with a fixed capability profile:
 * not insertable, updatable or deletable, with $top and $skip supported. Countability is the one
 * capability read from the model, through an SAP annotation.
 */
using Zenranix.Common;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Microsoft.Data.Edm;

namespace Zenranix.Modeler.Integration.DataContract.Parsers.OData.V3
{
    internal class EdmxEntitySetV3 : EdmxElementV3, IEdmxEntitySet
    {
        [NotNull]
        private readonly IEdmEntitySet entitySet;

        public EdmxEntitySetV3([NotNull] IEdmModel model, [NotNull] IEdmEntitySet entitySet)
            : base(model)
        {
            this.entitySet = entitySet;
        }

        public string Name => entitySet.Name;

        public IEdmxEntityType ElementType => new EdmxEntityTypeV3(model, entitySet.ElementType);

        /// <summary>
        /// Reads the SAP 'countable' annotation; a missing annotation yields true, while a
        /// non-string value or a string other than true/false throws ParseException.
        /// </summary>
        public bool IsCountable => GetBooleanSapAnnotation(entitySet, "countable");

        public bool IsInsertable => false;

        public bool IsUpdatable => false;

        public bool IsDeletable => false;

        public bool IsTopSupported => true;

        public bool IsSkipSupported => true;

        [CanBeNull]
        public ElementDocumentation Documentation => GetDocumentation(entitySet);

        public override bool Equals(object obj)
        {
            return obj is EdmxEntitySetV3 xec && entitySet.Equals(xec.entitySet);
        }

        public override int GetHashCode()
        {
            return entitySet.GetHashCode();
        }

        public override string ToString()
        {
            return entitySet.ToString();
        }
    }
}
