/*
 * Provides the data source of an image viewer widget, which gets one object either directly, with
 * no association steps, or by following an association, and sets the path rules for that source.
 * GetEntityPathConfig returns an ImageViewerPathConfig. Its IsValidPath checks that the end entity
 * of the path is a specialization of the system image entity. Its IsValidAssociation allows only
 * associations that lead to a single object.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets
{
	[ModelClass("Forms", "ImageViewerSource")]
	public class ImageViewerSource : EntityPathSource
	{
		public ImageViewerSource(EntityWidget container, EntityPath entityPath) : base(container, entityPath) { }

		public ImageViewerSource(EntityWidget container) : this(container, null) { }

		public override IEntityPathConfig GetEntityPathConfig()
		{
			return new ImageViewerPathConfig();
		}

		protected override LocalizableString GetDescriptionDetails()
		{
			// With a stepped path the text names only the first step's association, for example ",
			// over association 'Photo_Owner'". A path without steps reads as the caller of the
			// page. With no path at all the text is empty.
			if (EntityPath != null) 
				return Localizations.NotI18n(EntityPath is StepsEntityPath ? String.Format(", over association '{0}'", ((StepsEntityPath)EntityPath).Steps[0].AssociationId.Name) : ", caller of the page");

			return LocalizableString.Empty;
		}
	}

	class ImageViewerPathConfig : IEntityPathConfig
	{
		public Result IsValidPath(IHasContext context, IEntity enclosingEntity, EntityPath entityPath)
		{
			// Resolves the end entity of the path in the given context, and the checks below test
			// that entity.
			var target = entityPath.EndPointId.ApplyResolve(context);

			// A path without steps does not move away from the enclosing entity, so its end point
			// must be that same entity.
			if (!entityPath.HasSteps && target != enclosingEntity) 
				return Result.Failure("Entity should be the same as the enclosing '{0}'.", enclosingEntity.TypeAndName(true, true));

			// The system image entity is resolved through the target.
			var systemImage = SystemModule.ImageId.Resolve(target);
			return EntityPathConfigUtil.CheckIsSpecialization(target, systemImage);
		}

		/// <summary>
		/// A single image object is followed, as for a data view.
		/// </summary>
		public Result IsValidAssociation(IHasContext context, EntityPath path, IAssociation association)
			=> EntityPathConfigUtil.CheckSingleObject(context, path, association);
	}
}
