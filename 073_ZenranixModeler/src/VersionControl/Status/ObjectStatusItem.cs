/*
 * Mutable record of one property's value in the base, head, mine and new versions, plus a flag for
 * purely visual changes.
 */
namespace Zenranix.Modeler.VersionControl.Status
{
    public class ObjectStatusItem
    {
        public string PropertyName { get; set; }

        public string BaseValue { get; set; }

        public string HeadValue { get; set; }

        public string MineValue { get; set; }

        public string NewValue { get; set; }

        public bool IsPurelyVisual { get; set; }
    }
}
