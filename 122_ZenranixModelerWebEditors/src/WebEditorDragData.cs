/*
 * Immutable record pairing a drag type string with optional content, shaped for TypeScript
 * consumers.
 */
#region

using System.Diagnostics.CodeAnalysis;
using Zenranix.Common;

#endregion

namespace Zenranix.Modeler.WebEditors;

/// <summary>
/// Content may be null; Type is never validated.
/// </summary>
[SuppressMessage("ReSharper", "InconsistentNaming",  Justification = "This record is a data transfer object for use in TypeScript")]
public record WebEditorDragData(
    [UsedImplicitly] string Type,
    [UsedImplicitly] object? Content);
