/*
 * Wraps the parameter entity for the property grid and returns it as the document object. Equality
 * and hashing use the "Name (not mapped)" text, so wrappers of different entities with the same
 * name compare equal.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.UIFramework.PropertyGrid;

namespace Zenranix.Modeler.Integration
{
    public class ParameterEntity : PropertiesObject, IDocumentObjectProperties
    {
        private readonly IEntity entity;

        public ParameterEntity(IEntity entity)
        {
            this.entity = entity;
        }

        public IDocumentObject GetDocumentObject()
        {
            return entity;
        }

        private string Description
        {
            get { return entity.Name + " (not mapped)"; }
        }

        public override int GetHashCode()
        {
            return Description.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            var po = obj as ParameterEntity;
            if (po == null)
                return false;

            return po.Description == Description;
        }
    }
}
