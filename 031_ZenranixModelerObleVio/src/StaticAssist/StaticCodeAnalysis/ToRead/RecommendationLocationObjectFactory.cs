/*
 * Turns an analysis location into the small record stored with read recommendations. A document
 * location yields the object's ID and its full document path. Any other kind of location yields an
 * empty option, so callers skip it.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.Utility;
using C = Zenranix.Modeler.IModelerComponents;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.ToRead {
	public interface IRecommendationLocationObjectFactory {
		Option<RecommendationLocationObject> Create(ILocation location);
	}

	[Service]
	class RecommendationLocationObjectFactory : IRecommendationLocationObjectFactory {
		public Option<RecommendationLocationObject> Create(ILocation location) {
			if (location is DocumentLocation documentLocation)
				return new RecommendationLocationObject {
					Uuid = documentLocation.Object.ID,
					FullPath = DocumentPathProvider.GetFullPath(documentLocation.Object),
				};
			return Option.None;
		}
	}
}
