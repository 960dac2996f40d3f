/*
 * Where a page opens: in the content area, in a pop-up, or in a blocking pop-up; each Description
 * gives the display label.
 */
namespace Zenranix.Modeler.WebUI.Forms
{
    public enum FormLocation
    {
        [System.ComponentModel.Description("In content")]
        Content, 
        [System.ComponentModel.Description("Pop-up")]
        Popup, 
        [System.ComponentModel.Description("Blocking pop-up")]
        ModalPopup
    }
}
