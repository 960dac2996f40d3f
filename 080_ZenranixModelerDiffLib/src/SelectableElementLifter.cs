using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Diffing;

namespace Zenranix.Modeler.DiffLib
{
	[Service]
	internal class SelectableElementLifter : ISelectableElementLifter
	{
		public IList<StructuredDifference> Lift(IReadOnlyDictionary<Guid, ObjectInfo> objectInfos, IEnumerable<StructuredDifference> structuredDifferences)
		{
			var result = new List<StructuredDifference>();
			foreach (var difference in structuredDifferences)
			{
				LiftSingle(objectInfos, difference, result);
			}

			return result;
		}

		private static void LiftSingle(IReadOnlyDictionary<Guid, ObjectInfo> objectInfos, StructuredDifference diff, ICollection<StructuredDifference> result)
		{
			// Find a previous entry in the result list in the top level. This can happen when there are differences in a selectable child and its parent
			var previousDiffsThisElement = FindStructuredDifference(result, diff.ID);
			// A difference whose element is already in the result, at any depth, is merged into
			// that entry, so a parent's and a child's changes end up as one tree.
			if (previousDiffsThisElement.HasValue)
			{
				previousDiffsThisElement.Value.Absorb(diff);
				return;
			}

			// Once we reach a selectable element, stop lifting
			var thisElementInformation = objectInfos[diff.ID];

			// If an object is created and its parent is also created, no need to show as a separate selectable element
			// Instead, let the parent decide whether the created object is important or not
			var isFullyCreated = thisElementInformation.State == ObjectInfoState.Created && objectInfos[thisElementInformation.ContainerID].State == ObjectInfoState.Created;

			// If an object is deleted and its parent is also deleted, no need to show as a separate selectable element
			// Instead, let the parent decide whether the deleted object is important or not
			var isFullyDeleted = thisElementInformation.State == ObjectInfoState.Deleted && objectInfos[thisElementInformation.ContainerID].State == ObjectInfoState.Deleted;

			// A singular change to a selectable element, do not lift. It can stay where it is
			if (!isFullyCreated && !isFullyDeleted && thisElementInformation.IsSelectableElement)
			{
				result.Add(diff);
				return;
			}

			// Otherwise, if an inner change to a non selectable element, lift it and continue the lift on the new object
			var lifted = new StructuredDifference(thisElementInformation.ContainerID).AddSubdifference(thisElementInformation.ContainerPropertyName,
				thisElementInformation.ContainerPropertyIndex, diff);

			// Repeats one level up until a selectable element or an existing entry is found; this
			// only ends if the container chain reaches one.
			LiftSingle(objectInfos, lifted, result);
		}

		private static Option<StructuredDifference> FindStructuredDifference(IEnumerable<StructuredDifference> haystack, Guid needle)
		{
			foreach (var diff in haystack)
			{
				if (diff.ID == needle)
				{
					return diff;
				}

				var childSearchResult = FindStructuredDifference(diff.Subdifferences.Select(subdifference => subdifference.Difference), needle);
				if (childSearchResult.HasValue)
				{
					return childSearchResult;
				}
			}

			return Option.None;
		}
	}
}
