/*
 * Extension method that reports true only for the three offline profile kinds.
 */
namespace Zenranix.Modeler.WebUI.Navigation
{
    public static class ProfileKindUtil
    {
        public static bool IsOfflineWeb(this ProfileKind kind)
        {
            switch (kind)
            {
                case ProfileKind.ResponsiveOffline:
                case ProfileKind.TabletOffline:
                case ProfileKind.PhoneOffline:
                    return true;

                // This also catches any undefined value cast to ProfileKind.
                default:
                    return false;
            }
        }
    }
}
