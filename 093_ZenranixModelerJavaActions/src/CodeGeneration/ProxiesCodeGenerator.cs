/*
 * Builds the fixed set of proxy generators for microflows, constants, enumerations and entities,
 * then hands them with the file system to a ProxyGenerationManager that generates proxies for the
 * given project. Only the microflow and constant generators get the file system, and only the
 * microflow generator gets the modeler version provider.
 */
using System.Collections.Generic;
using Zenranix.Modeler.CodeGeneration;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions.CodeGeneration
{
    [Service]
    internal class ProxiesCodeGenerator : IProxiesCodeGenerator
    {
        private readonly IFileSystem fileSystem;
        private readonly ITemplateWriter templateWriter;
        private readonly IModelerVersionProvider modelerVersionProvider;

        public ProxiesCodeGenerator(IFileSystem fileSystem, ITemplateWriter templateWriter, IModelerVersionProvider modelerVersionProvider)
        {
            this.fileSystem = fileSystem;
            this.templateWriter = templateWriter;
            this.modelerVersionProvider = modelerVersionProvider;
        }

        public void Generate(IProject project)
        {
            // A new generator array and a new manager are created on every call, so no generator
            // state carries over from one project to the next. The array order is the order in
            // which the manager receives the generators.
            IEnumerable<IProxyGenerator> generators = new IProxyGenerator[]
            {
                new MicroflowProxyGenerator(fileSystem, templateWriter, modelerVersionProvider),
                new ConstantProxyGenerator(fileSystem, templateWriter),
                new EnumerationProxyGenerator(templateWriter),
                new EntityProxyGenerator(templateWriter)
            };
            new ProxyGenerationManager(fileSystem, generators).Generate(project);
        }
    }
}
