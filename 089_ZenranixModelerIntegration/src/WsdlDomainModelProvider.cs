/*
 * Domain-model provider backed by the single domain model passed to the constructor. Entities and
 * associations are returned from it as fresh lists.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration
{
	/// <summary>
	/// Provider for domain models built by a Wsdl.
	/// </summary>
	public class WsdlDomainModelProvider : MsdDomainModelProvider
	{
		private readonly IDomainModel domainModel;

		public WsdlDomainModelProvider(IDomainModel domainModel)
		{
			this.domainModel = domainModel;
		}

		public override IList<IEntity> GetEntities()
		{
			return domainModel.Entities.ToList();
		}

		/// <summary>
		/// Attributes come from the entity itself, regardless of the wrapped model.
		/// </summary>
		public override IList<IAttr> GetAttributes(IEntity entity)
		{
			return entity.GetAttributes(true, true, true);
		}

		public override IList<IAssociation> GetAssociations()
		{
			return domainModel.Associations.ToList();
		}

		public override IList<IDomainModel> GetDomainModels()
		{
			return new List<IDomainModel> { domainModel };
		}

		public override IList<IEntity> GetEntities(IDomainModel domainModel)
		{
			// This overload reads the model passed in, not the wrapped one, because the parameter
			// shadows the field.
			return domainModel.Entities.ToList();
		}
	}
}
