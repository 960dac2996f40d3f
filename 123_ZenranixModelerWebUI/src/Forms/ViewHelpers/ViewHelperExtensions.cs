/*
 * Above builds a TopBottomViewHelper with the receiver on top and the argument below it.
 */
namespace Zenranix.Modeler.WebUI.Forms.ViewHelpers {
    public static class ViewHelperExtensions {
        public static IViewHelper Above(this IViewHelper top, IViewHelper bottom, bool enlargeTopFirst = true) {
            return new TopBottomViewHelper(top, bottom, enlargeTopFirst);
        }
    }
}
