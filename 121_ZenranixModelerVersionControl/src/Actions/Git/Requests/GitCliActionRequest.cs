/*
 * Base for requests that run through the Git command-line client. CanExecute creates the client
 * lazily from the factory and caches it, so subclasses can use the client field in ExecuteRequest
 * once Execute has checked CanExecute.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Git;

namespace Zenranix.Modeler.VersionControl.Actions.Git.Requests
{
    internal abstract class GitCliActionRequest<T> : GitActionRequest<T>
    {
        private readonly IGitCommandLineClientFactory cliFactory;
        /// <summary>
        /// Null until CanExecute succeeds; subclasses read it without a null check.
        /// </summary>
        protected IGitCommandLineClient client;

        protected GitCliActionRequest(IGitCommandLineClientFactory cliFactory)
        {
            this.cliFactory = cliFactory;
        }

        public override bool CanExecute => CanCallCli();

        private bool CanCallCli()
        {
            if (client != null)
            {
                return true;
            }

            // When creation fails, the field stays null and false is returned; a later CanExecute
            // call tries the factory again.
            if (!cliFactory.TryCreate().IsOk(out var cli))
            {
                return false;
            }

            client = cli;
            return true;
        }
    }
}
