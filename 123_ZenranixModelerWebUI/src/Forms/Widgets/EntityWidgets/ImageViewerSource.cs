using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets
{
	/// <summary>
	/// Data source that feeds an image viewer, either over an association path or from the page's
	/// caller.
	/// </summary>
	[ModelClass("Forms", "ImageViewerSource")]
	public class ImageViewerSource : AssociationSource
	{
		public ImageViewerSource(EntityWidget container, EntityPath entityPath) : base(container, entityPath) { }

		public ImageViewerSource(EntityWidget container) : this(container, null) { }

		public override IEntityPathConfig GetEntityPathConfig()
		{
			return new ImageViewerPathConfig();
		}

		protected override string GetDescriptionDetails()
		{
			if (EntityPath != null) 
				return EntityPath is StepsEntityPath ? String.Format(", over association '{0}'", ((StepsEntityPath)EntityPath).Steps[0].AssociationId.Name) : ", caller of the page";

			return "";
		}
	}

	class ImageViewerPathConfig : DataViewPathConfig
	{
		/// <summary>
		/// Without steps the target must be the enclosing entity itself; either way the target must
		/// specialize the system image entity.
		/// </summary>
		public override Result IsValidPath(IHasContext context, IEntity enclosingEntity, EntityPath entityPath)
		{
			var target = entityPath.EndPointId.ApplyResolve(context);

			if (!entityPath.HasSteps && target != enclosingEntity) 
				return Result.Failure("Entity should be the same as the enclosing '{0}'.", enclosingEntity.TypeAndName(true, true));

			var systemImage = SystemModule.ImageId.Resolve(target);
			return EntityPathConfigUtil.CheckIsSpecialization(target, systemImage);
		}
	}
}
