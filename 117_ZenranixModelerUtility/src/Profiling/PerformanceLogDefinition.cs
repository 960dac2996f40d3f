/*
 * A mutable value type holding a performance log entry's id, category id and description, compared
 * by value.
 */
namespace Zenranix.Modeler.Utility.Profiling;

public record struct PerformanceLogDefinition(int Id, int CategoryId, string Description) : IPerformanceLogItem
{
    public int Id { get; set; } = Id;

    public int CategoryId { get; set; } = CategoryId;

    public string Description { get; set; } = Description;
}
