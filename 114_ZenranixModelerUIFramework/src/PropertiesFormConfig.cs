/*
 * Extends the control config with dialog settings. The constructor gives every delegate a no-op or
 * always-true default so callers can invoke them without null checks. It also shows the OK button
 * with OK and Cancel captions, leaves the help page empty and allows maximizing and horizontal
 * resizing.
 */
using System;

namespace Zenranix.Modeler.UIFramework
{
    public class PropertiesFormConfig : FormsControlConfig
    {
        public PropertiesFormConfig()
        {
            ShownAction = () => { };
            HelpPageName = "";
            ShowOKButton = true;
            OKCaption = "OK";
            // Defaulting to true means OK is accepted unless a caller supplies a check.
            OKAction = () => true;
            CancelCaption = "Cancel";
            CancelAction = () => { };
            AllowMaximize = true;
            AllowHorizontalResize = true;
        }

        public Action ShownAction { get; set; }

        public String HelpPageName { get; set; }
        public Boolean ShowOKButton { get; set; }
        public String OKCaption { get; set; }
        public Func<Boolean> OKAction { get; set; }
        public String CancelCaption { get; set; }
        public Action CancelAction { get; set; }
        public bool AllowMaximize { get; set; }
        public bool AllowHorizontalResize { get; set; }
    }
}
