/*
 * Two hooks: an object that post-processes itself, and a postprocessor that is given a storage
 * root.
 */
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Projects
{
    using Zenranix.Modeler.Storage;

    public interface IPostprocess
    {
        void Postprocess();
    }

    public interface IPostprocessor
    {
        void Postprocess(IStorageObject root);
    }
}
