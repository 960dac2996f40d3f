/*
 * Entity container that holds sortings, exposing its member tree config and whether calculated
 * attributes can be sorted on.
 */
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Microflows.Actions
{
	public interface ISortingsListContainer : IEntityContainer
	{
		MemberTreeConfig MemberTreeConfig { get; }

		bool SortingSupportedForCalculatedAttributes { get; }
	}
}
