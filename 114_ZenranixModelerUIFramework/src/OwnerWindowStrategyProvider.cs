using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// Owner strategy that stacks a dialog on the window the user last worked in (the last active
    /// popup of the main form).
    /// </summary>
    public interface IDefaultOwnerStrategy : IDialogOwnerStrategy
    {
    }

    /// <summary>
    /// Owner strategy that always makes the main window the owner (top-level dialogs).
    /// </summary>
    public interface IMainWindowOwnerStrategy : IDialogOwnerStrategy
    {
    }

    /// <summary>
    /// Hands out the registered owner strategies.
    /// </summary>
    public static class OwnerWindowStrategyProvider
    {
        public static TStrategy CreateStrategy<TStrategy>() where TStrategy : class, IDialogOwnerStrategy
            => ServiceLocator.Resolve<TStrategy>();

        public static IDialogOwnerStrategy CreateDefaultStrategy() => CreateStrategy<IDefaultOwnerStrategy>();
    }
}
