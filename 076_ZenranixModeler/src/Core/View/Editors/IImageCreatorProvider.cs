/*
 * Try-pattern contract that hands out an ICreateImage through an out parameter.
 */
namespace Zenranix.Modeler.Core.View.Editors
{
    public interface IImageCreatorProvider
    {
        bool TryGetImageCreator(out ICreateImage imageCreator);
    }
}
