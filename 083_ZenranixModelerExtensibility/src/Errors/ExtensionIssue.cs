/*
 * Records why one extension had a problem, with Message formatted as "name: reason", so "MyExt"
 * with reason "missing file" gives "MyExt: missing file". ExtensionLoadIssue also keeps the
 * failing extension's description and takes the name from it, so a null description throws before
 * the base constructor runs.
 */
namespace Zenranix.Modeler.Extensibility.Errors
{
    public class ExtensionIssue
    {
        public ExtensionIssue(string extensionName,
            string reason)
        {
            Extension = extensionName;
            Reason = reason;
        }

        public string Extension { get; }
        public string Reason { get; }

        public string Message => $"{Extension}: {Reason}";
    }

    public class ExtensionLoadIssue : ExtensionIssue
    {
        public ExtensionLoadIssue(string reason,
            Zenranix.Modeler.Extensibility.ExtensionDescriptions.IExtensionDescription extensionDescription)
            : base(extensionDescription.ExtensionName, reason)
        {
            ExtensionDescription = extensionDescription;
        }

        public Zenranix.Modeler.Extensibility.ExtensionDescriptions.IExtensionDescription ExtensionDescription { get; set; }
    }
}
