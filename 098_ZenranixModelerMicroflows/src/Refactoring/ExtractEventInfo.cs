/*
 * Immutable record grouping an object id, an event location, two connection indices and an
 * optional flow id.
 */
using Zenranix.Modeler.Common;

// ReSharper disable once CheckNamespace
namespace Zenranix.Modeler.Microflows.Refactoring;

public record ExtractEventInfo(
	System.Guid ObjectId,
	Location EventLocation,
	int OriginConnectionIndex,
	int DestinationConnectionIndex,
	System.Guid? FlowId
);
