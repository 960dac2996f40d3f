using Xunit;
using Zenranix.Modeler.Controls.Dialogs;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Windows;

namespace Zenranix.Modeler.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheStartsDialogHandlersServeTheDialogBaseClassesOnTheWpfPlatform()
        {
            // The platform the start gives Eto (there through the Eto application), made the detected one.
            var platform = new Eto.Wpf.Platform();
            Eto.Platform.Initialize(platform);

            HandlerUtil.RegisterDialogHandlers();

            Assert.True(platform.Supports<DialogBase.IDialogBaseHandler>());
            Assert.True(platform.Supports<TransparentDialog.ITransparentDialogHandler>());
            // The icon handler draws no WPF window, so it can be made here.
            Assert.IsType<DialogIconHandler>(platform.Create<DialogIcon.IDialogIconHandler>());
        }
    }
}
