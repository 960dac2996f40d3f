namespace Zenranix.Modeler.Utility.MessageBoxExLib
{
    /// <summary>
    /// A button of a MessageBoxEx: its caption, the value Show returns when it is clicked, and
    /// whether Enter (IsDefault) or Escape (IsCancelButton) clicks it.
    /// </summary>
    public class MessageBoxExButton
    {
        public string Text { get; set; }

        public string Value { get; set; }

        public bool IsDefault { get; set; }

        public bool IsCancelButton { get; set; }
    }
}
