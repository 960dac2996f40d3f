namespace Zenranix.Modeler.VersionControl.Status
{
    /// <summary>
    /// One property's values on the base, head, mine and new sides.
    /// </summary>
    public class ObjectStatusItem
    {
        public string PropertyName { get; set; }
        public string BaseValue { get; set; }
        public string HeadValue { get; set; }
        public string MineValue { get; set; }
        public string NewValue { get; set; }
        public bool IsPurelyVisual { get; set; }

        //although only the value corresponding to the document status kind is important, it is still useful to know what the alternatives would be
        //if the user chooses a different status to base the document on.
    }
}
