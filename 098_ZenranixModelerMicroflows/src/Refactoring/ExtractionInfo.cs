/*
 * Immutable record bundling a collection id, a middle point, parameters and optional start event,
 * end event and return variable.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;

// ReSharper disable once CheckNamespace
namespace Zenranix.Modeler.Microflows.Refactoring;

/// <summary>
/// Record equality compares Parameters by reference, not by its items.
/// </summary>
public record ExtractionInfo(
	System.Guid CollectionId,
	Location MiddlePoint,
	[CanBeNull]
	ExtractEventInfo? StartEventInfo,
	[CanBeNull]
	ExtractEventInfo? EndEventInfo,
	[CanBeNull]
	Variable? ReturnVariable,
	IEnumerable<ExtractParameterInfo> Parameters
);
