/*
 * Navigation contract for a web view, covering remote paths and local pages.
 */
using System;

namespace Zenranix.Modeler.Marketplace.Web;

public interface IWebViewModel
{
    void Navigate(String path);
    void NavigateToLocalPage(String path);
}
