namespace Zenranix.DataImporter.Implementations.PostMessageProcessor
{
    /// <summary>
    /// Runs one web-view command. The arguments are what the hosting view passes: the document or
    /// action being edited, the view itself, and for the new-document dialog the target folder.
    /// The result is the JSON reply, or null for no reply.
    /// </summary>
    internal interface ICommandExecutor
    {
        string Execute(params object[] args);
    }

    /// <summary>
    /// An executor that must run asynchronously (it waits on the user or the shell).
    /// </summary>
    internal interface IAsyncCommandExecutor : ICommandExecutor
    {
        Task<string> ExecuteAsync(params object[] args);
    }

    internal static class CommandExecutorExtensions
    {
        /// <summary>
        /// Runs an asynchronous executor as such; any other executor runs synchronously.
        /// (Stands in for a default interface method, which the net48 runtime cannot run.)
        /// </summary>
        public static Task<string> ExecuteAsync(this ICommandExecutor executor, params object[] args)
        {
            return executor is IAsyncCommandExecutor asyncExecutor
                ? asyncExecutor.ExecuteAsync(args)
                : Task.FromResult(executor.Execute(args));
        }
    }
}
