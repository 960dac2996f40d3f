/*
 * Tracks which registered one-time conversions a project has had applied, using one marker per
 * conversion. A new document starts with a marker for every registered conversion.
 * OneTimeConversionsNeeded compares the marker IDs against the IDs derived from the registry, and
 * ApplyOneTimeConversions runs the missing conversions and then drops markers no longer in the
 * registry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects.Conversions
{
	[ModelClass("Projects", "ProjectConversion", SdkName = "Projects$ProjectConversion")]
	public sealed class ProjectConversion : Document {
		readonly IList<OneTimeConversionMarker> markers;

		public ProjectConversion(IProject container)
			: base(container)
		{
			// Derived from the project ID, so a project always gets the same ProjectConversion ID.
			ID = GuidUtil.Create(container.ID, "ProjectConversion");
			// Marking all current conversions means a freshly created project never runs them.
			markers = new List<OneTimeConversionMarker>(PluginBase<OneTimeConversionRegistry>.Instance.OneTimeConversions.Select(t => new OneTimeConversionMarker(this, GuidUtil.Create(ID, t.Name), t.Name)));
		}

		internal IProject Container {
			private get { return (IProject)StorageContainer; }
			set { StorageContainer = (IStorageUnit)value; }
		}

		public override IModule GetModule() {
			// Belongs to the project directly, not to a module.
			return null;
		}

		public override IProject GetProject() {
			return Container;
		}

		public bool OneTimeConversionsNeeded()
		{
			var conversionIDs = GetConversionIDs();
			// For example, if the registry holds A and B and the markers hold A and C, B is not
			// yet applied, C is obsolete, and the method returns true.
			var conversionsNotApplied = !conversionIDs.All(c => markers.Any(m => m.ID == c));
			var obsoleteConversions = markers.Any(c => !conversionIDs.Contains(c.ID));
			return conversionsNotApplied || obsoleteConversions;
		}
		
		public void ApplyOneTimeConversions(ConversionMode mode)
		{
			foreach (var oneTimeConversion in PluginBase<OneTimeConversionRegistry>.Instance.OneTimeConversions)
				ApplyOneTimeConversion(oneTimeConversion, mode);

			var conversionIDs = GetConversionIDs();
			// Markers of conversions that are no longer registered are removed only after all
			// pending conversions have run.
			markers.RemoveAll(c => !conversionIDs.Contains(c.ID));
		}
		
		void ApplyOneTimeConversion(IOneTimeConversion oneTimeConversion, ConversionMode mode) {
			var name = oneTimeConversion.Name;
			var conversionID = GuidUtil.Create(ID, name);
			if (markers.Any(c => c.ID == conversionID))
				return;
			// The marker is added only after Convert returns, so a conversion that throws stays
			// pending.
			oneTimeConversion.Convert(Container, mode);
			markers.Add(new OneTimeConversionMarker(this, conversionID, name));
		}

		Guid[] GetConversionIDs() {
			return PluginBase<OneTimeConversionRegistry>.Instance.OneTimeConversions.Select(oneTimeConversion => GuidUtil.Create(ID, oneTimeConversion.Name)).ToArray();
		}

		[ModelProperty("OneTimeConversions", RetentionType.Model, SdkName = "markers", Mergeable = true)]
		public IList<OneTimeConversionMarker> Markers => markers;
	}
}
