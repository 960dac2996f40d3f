/*
 * Contract for the marketplace tab: its control, its setup and showing it.
 */
namespace Zenranix.Modeler.Core.View.AppStore
{
    public interface IAppStoreManager
    {
        AppStoreTabContent Control { get; }
        void Init();
        void Show();
    }
}
