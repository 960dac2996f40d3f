/*
 * Describes a microflow action category by its name, icon and weight, and always reports itself as
 * flexible.
 */
namespace Zenranix.Modeler.Integration
{
    using System.Drawing;
    using Zenranix.Modeler.Microflows.Actions;

    public class AppServiceActionCategory : IMicroflowActionCategory
    {
        public string Name { get; set; }

        public Image Icon { get; set; }

        public float Weight { get; set; }

        public bool Flexible => true;
    }
}
