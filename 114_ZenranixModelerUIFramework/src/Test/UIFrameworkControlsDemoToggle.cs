
/*
 * Binds two toggles to one flag, the second inverted, plus a check box that sets whether both can
 * be edited.
 */
namespace Zenranix.Modeler.UIFramework.Test
{
    public class UIFrameworkControlsDemoToggle : IComponentTest
    {
        private bool toggleEditable = true;

        private bool Toggle { get; set; }

        public void CollectControls(IGroup grp)
        {
            grp.AddToggle("Toggle").Get(() => Toggle).Set(b => Toggle = b).Editable(toggleEditable);
            // Negates in both directions, so switching either toggle flips the other.
            grp.AddToggle("Inverted Toggle").Get(() => !Toggle).Set(b => Toggle = !b).Editable(toggleEditable);
            grp.AddCheckBox("Enabled").Get(() => toggleEditable).Set(b => toggleEditable = b);
        }
    }
}
