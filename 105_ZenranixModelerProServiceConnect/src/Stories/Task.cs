/*
 * Immutable to-do item exposed as ITask; Done marks completion. In this namespace, Task means this
 * record, not System.Threading.Tasks.Task.
 */
using Zenranix.Modeler.Sprintr.Api;

namespace Zenranix.Modeler.ProServiceConnector.Stories;

public record Task(string Id, string Title, bool Done) : ITask;
