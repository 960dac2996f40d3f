using Zenranix.Common;

namespace Zenranix.Modeler.Storage.Mpr.Storage;

/// <summary>
/// Represents an operation performed on any kind of unit, such as an insert, update, delete, move, or create as an empty document.
/// </summary>
public record MprV2JournalEntry(MprV2JournalOperation Operation, Guid UnitID, [CanBeNull] byte[] PreviousContents);
