/*
 * Named model document that stores one regular expression pattern as plain text, persisted under
 * the property name "Expression". New documents start with an empty pattern, and Check reports
 * nothing for them.
 */
namespace Zenranix.Modeler.RegularExpressions
{
    using Zenranix.Common;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Projects;
    using Zenranix.Modeler.Storage;

    [ModelClass("RegularExpressions", "RegularExpression")]
    public class RegularExpression : NamedDocument
    {
        private string regEx;

        public RegularExpression(FolderBase container, string name) : base(container, name)
        {
            this.regEx = "";
        }

        [UsedImplicitly]
        private RegularExpression(FolderBase container) : this(container, "")
        {
        }

        [ModelProperty("Expression", RetentionType.Always)]
        public string RegEx
        {
            get
            {
                return this.regEx;
            }
            set
            {
                this.regEx = value;
            }
        }

        /// <summary>
        /// Built fresh on each read from the current module and Name, so it follows any later
        /// change to either instead of holding a cached value.
        /// </summary>
        public RegularExpressionIdentifier Identifier
        {
            get
            {
                ModuleIdentifier parentId = GetModule().Identifier;
                return new RegularExpressionIdentifier(parentId, Name);
            }
        }

        /// <summary>
        /// Adds nothing to problems, so the pattern text is never validated here.
        /// </summary>
        public override void Check(IProblems problems)
        {
        }

        public override string GetHelpPageName()
        {
            return "regular-expressions";
        }
    }
}
