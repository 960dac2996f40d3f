using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.JavaScriptActions.Conversions
{
    internal class RegenerateJavaScriptActionsConversion : OneTimeConversionBase
    {
        private readonly IJavaScriptFilesProviderFactory javaScriptFilesProviderFactory;

        public RegenerateJavaScriptActionsConversion(IJavaScriptFilesProviderFactory javaScriptFilesProviderFactory)
        {
            this.javaScriptFilesProviderFactory = javaScriptFilesProviderFactory;
        }

        public override string Name => "RegenerateJavaScriptActionsConversion";

        /// <summary>
        /// Files are written only in a conversion that may change files on disk; a model-only
        /// conversion makes no changes on disk.
        /// </summary>
        public override void Convert(IProject project)
        {
            if (Mode != ConversionMode.ModelAndFileSystem)
            {
                return;
            }

            // Writes the JavaScript files for every action in the project through a provider made
            // for that project.
            javaScriptFilesProviderFactory.CreateCodeFilesProvider(project).WriteFiles(CancellationToken.None);
        }
    }
}
