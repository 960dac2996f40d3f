/*
 * Base for one-time conversions: the public Convert records the conversion mode and then runs the
 * subclass's Convert, and FixIDs hands subtrees to a deterministic ID fixer keyed by the
 * conversion's Name.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects.Conversions
{
    public abstract class OneTimeConversionBase : IOneTimeConversion
    {
        public abstract string Name { get; }

        protected ConversionMode Mode { get; private set; }

        private readonly DeterministicIDFixer idFixer = new DeterministicIDFixer(Database.TypeCache);

        public void Convert(IProject project, ConversionMode mode)
        {
            this.Mode = mode;
            this.Convert(project);
        }

        public abstract void Convert(IProject project);

        protected internal void FixIDs(IStorageObject root)
        {
            this.idFixer.FixIDs(Name, root);
        }
    }
}
