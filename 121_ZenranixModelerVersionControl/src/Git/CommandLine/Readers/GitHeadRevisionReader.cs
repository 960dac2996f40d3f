using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.Git.CommandLine.Readers
{
    internal class GitHeadRevisionReader : GitResponseReader<Revision>
    {
        protected override Revision GetResult(int exitCode)
        {
            // The format argument below makes the output a bare full hash. Trim removes the
            // trailing newline.
            return new Revision.HashRevision(GetResponse().Trim());
        }

        public override string GetOutputLayoutExtraArguments()
        {
            // Until we have a way to indicate the information we need to get from the output, we are reusing this parameter
            return "--pretty=\"%H\"";
        }
    }
}
