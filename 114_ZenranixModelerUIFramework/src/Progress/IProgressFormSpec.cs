/*
 * A form spec that can also refresh, report percentage progress and close.
 */
namespace Zenranix.Modeler.UIFramework.Progress
{
    public interface IProgressFormSpec : IFormSpec
    {
        void Refresh();
        void UpdateProgress(int progressPercentage);
        void Close();
    }
}
