/*
 * Internal interface with one parameterless void method, KillStudioPro, for implementers to
 * supply.
 */
namespace Zenranix.Modeler.Utility.ErrorHandling
{
    internal interface IProcessKiller
    {
        void KillStudioPro();
    }
}
