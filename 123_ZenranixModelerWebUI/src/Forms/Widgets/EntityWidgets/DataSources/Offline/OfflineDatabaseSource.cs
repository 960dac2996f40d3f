/*
 * Defines a data source that reads entities from the offline database and keeps an undo-aware list
 * of filter options. Its Config limits the entity path to a persistable path with at most one
 * association step, and that step must be a reference owned by the far entity. Changing the entity
 * path clears every filter option, because they name attributes of the old entity. Export writes
 * the source type and either the entity or the path, then a filter array. Check validates the
 * options only after the base check passes.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.WebUI.Forms.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Util;
using Newtonsoft.Json;
using Zenranix.Common;
using Zenranix.Modeler.Undo;
namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.Offline
{
	[ModelClass("Forms", "OfflineDatabaseSource"), UINameAttribute("Offline database")]
	public class OfflineDatabaseSource : EntityPathSource, IGridSource
	{
		/// <summary>
		/// Stateless, so GetEntityPathConfig hands out a new instance on each call.
		/// </summary>
		private class Config : IEntityPathConfig
		{
			public Zenranix.Modeler.Utility.Result IsValidPath(IHasContext context, IEntity enclosingEntity, EntityPath entityPath)
			{
				// Path validity is decided entirely by the persistability check.
				return EntityPathConfigUtil.CheckPersistability(context, enclosingEntity, entityPath, true);
			}
			public Zenranix.Modeler.Utility.Result IsValidAssociation(IHasContext context, EntityPath path, IAssociation association)
			{
				// An association may only be added to a path that has no steps yet, so an accepted
				// path has at most one step.
				if (path.HasSteps)
				{
					return Zenranix.Modeler.Utility.Result.Failure("Following multiple associations is not allowed for this data source.", new object[0]);
				}
				// The association is followed from the path's current end entity, and end is the
				// entity on its other side.
				IEntity start = path.EndPointId.ApplyResolve(context);
				IEntity end = association.OtherSide(start);
				if (end == null)
				{
					return Zenranix.Modeler.Utility.Result.Failure("Other side of association '{0}' does not exist.", new object[]
					{
						association.Identifier
					});
				}
				// Accepted only for a Reference with Default owner that is owned by end. The
				// failure message names end as the place the reference should start.
				bool isReference = association.Type == AssociationType.Reference && association.Owner == AssociationOwner.Default && end.IsOwnerOf(association);
				return Zenranix.Modeler.Utility.Result.Conditional(isReference, string.Format("The association should be a reference that starts in {0}.", end.Identifier));
			}
		}
		/// <summary>
		/// One list is exposed two ways: as an IList under the stored model property
		/// "FilterOptions", and as a read-only sequence for callers. Changes go through
		/// AddFilterOption and RemoveFilterOption.
		/// </summary>
		private readonly UndoAwareList<OfflineFilterOption> filterOptions;
		private readonly OfflineDatabaseSourceFormPart formPart;
		[ModelProperty("FilterOptions", RetentionType.DefaultOff)]
		private IList<OfflineFilterOption> DbFilterOptions
		{
			get
			{
				return this.filterOptions;
			}
		}
		public IEnumerable<OfflineFilterOption> FilterOptions
		{
			get
			{
				return this.filterOptions;
			}
		}
		public OfflineDatabaseSource(EntityWidget container, EntityPath entityPath) : base(container, entityPath)
		{
			this.filterOptions = new UndoAwareList<OfflineFilterOption>(this);
			this.formPart = new OfflineDatabaseSourceFormPart(this);
		}
		/// <summary>
		/// Starts with a null entity path, which GetDescriptionDetails turns into an empty
		/// description.
		/// </summary>
		[UsedImplicitly]
		private OfflineDatabaseSource(EntityWidget container) : this(container, null)
		{
		}
		public IEnumerable<ItemType> GetAllowedButtonTypes()
		{
			return AvailableButtonTypes.GetAllowedButtonTypesFor<OfflineDatabaseSource>();
		}
		protected override LocalizableString GetDescriptionDetails()
		{
			if (base.EntityPath == null)
			{
				return LocalizableString.Empty;
			}
			// With a step, the first step's association is named, as in ", from offline database
			// over association 'Orders'". These strings are marked as not localized.
			if (base.EntityPath.HasSteps)
			{
				return Localizations.NotI18n(string.Format(", from offline database over association '{0}'", base.EntityPath.Steps[0].AssociationId.Name));
			}
			return Localizations.NotI18n(", from offline database");
		}
		public override void WriteProperties(IExportContext context, JsonWriter writer)
		{
			// With a step, the output is "offlineReference" plus the whole path string. Without
			// one, it is "offline" plus the end entity's id.
			if (base.EntityPath.HasSteps)
			{
				writer.WriteProperty("type", "offlineReference");
				writer.WriteProperty("path", base.EntityPath.ToString());
			}
			else
			{
				writer.WriteProperty("type", "offline");
				writer.WriteProperty("entity", base.EntityPath.EndPointId.ToString());
			}
			writer.WriteStartArrayProperty("filter");
			this.filterOptions.ForEach(delegate(OfflineFilterOption option)
			{
				writer.WriteStartObject();
				// Each attribute is resolved against the data source and written by its FullName.
				// The operator is written in lower case and the value as the raw string.
				writer.WriteProperty("attribute", Zenranix.Modeler.Common.IdentifierUtil.Resolve<IAttr>(option.AttributeId, base.Container).FullName);
				writer.WriteProperty("operator", option.Operator.ToLowerString());
				writer.WriteProperty("value", option.Value);
				writer.WriteEndObject();
			});
			writer.WriteEndArray();
		}
		public override IEntityPathConfig GetEntityPathConfig()
		{
			return new OfflineDatabaseSource.Config();
		}
		protected override void OnEntityPathChanged()
		{
			base.OnEntityPathChanged();
			// The base handling runs first, then the options are dropped because their attribute
			// ids belong to the previous entity.
			this.filterOptions.Clear();
		}
		public override void CollectControls(IGroup grp)
		{
			base.CollectControls(grp);
			this.formPart.CollectControls(grp);
		}
		public OfflineFilterOption AddFilterOption()
		{
			// The new option belongs to this source and starts with no attribute, operator Equals
			// and an empty value.
			OfflineFilterOption option = new OfflineFilterOption(this);
			this.filterOptions.Add(option);
			return option;
		}
		public void RemoveFilterOption(OfflineFilterOption filterOption)
		{
			this.filterOptions.Remove(filterOption);
		}
		public override bool Check(IProblems problems)
		{
			// When the base check fails, the options are not checked at all. Otherwise the return
			// value depends only on the base check, and problems with options are reported only
			// through problems.
			if (!base.Check(problems))
			{
				return false;
			}
			this.FilterOptions.ForEach(delegate(OfflineFilterOption fo)
			{
				fo.Check(problems);
			});
			return true;
		}
	}
}
