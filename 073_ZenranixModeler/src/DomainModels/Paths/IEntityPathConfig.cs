namespace Zenranix.Modeler.DomainModels.Paths
{
	using Zenranix.Common;
	using Zenranix.Modeler.Projects;
	using Zenranix.Modeler.Utility;

	/// <summary>
	/// This config can be passed to TreeBuilder builds to filter the tree nodes (filter in/out tabs etc)
	/// </summary>
	public interface IEntityPathConfig
	{
		/// <summary>
		/// Unlike the attribute path config, entityPath must not be null here.
		/// </summary>
		Result IsValidPath(IHasContext context, IEntity enclosingEntity, [NotNull] EntityPath entityPath);
		/// <summary>
		/// Same role as in IAttributePathConfig: checks one association step against the path so
		/// far.
		/// </summary>
		Result IsValidAssociation(IHasContext context, EntityPath path, IAssociation association);
	}
}
