/*
 * Holds failure, success and info notification images, read once from project resources into
 * static fields on first use.
 */
using System.Drawing;
using Zenranix.Modeler.Utility.Properties;

namespace Zenranix.Modeler.Utility.NotificationWindows {
  public static class NotificationIcons {
    public static readonly Image Failure = Properties.Resources.NotificationFailure;
    public static readonly Image Success = Properties.Resources.NotificationSuccess;
    public static readonly Image Info = Properties.Resources.NotificationInfo;
  }
}
