/*
 * Contract for generating proxy code for a given project.
 */
using Zenranix.Modeler.Core;


namespace Zenranix.Modeler.JavaActions.CodeGeneration
{
    internal interface IProxiesCodeGenerator
    {
        void Generate(IProject project);
    }
}
