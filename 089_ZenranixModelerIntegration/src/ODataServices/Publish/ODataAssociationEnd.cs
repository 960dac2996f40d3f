/*
 * Mutable data for one end of an OData association, read by the association and
 * navigation-property builders.
 */
namespace Zenranix.Modeler.Integration.ODataServices.Publish;

using Zenranix.Common;
using Zenranix.Modeler.Common;

public class ODataAssociationEnd {

	/// <summary>
	/// The owning set, whose Name forms a navigation property's Relationship attribute.
	/// </summary>
	public ODataAssociationSet Container { get; set; }

	public string Role { get; set; }

	public string EntityName { get; set; }

	public string EntitySet { get; set; }

	public EndMultiplicity Multiplicity { get; set; }

	public bool IsExposed { get; set; }

	public PublishedAssociationEnd AssociationEnd { get; set; }
}
