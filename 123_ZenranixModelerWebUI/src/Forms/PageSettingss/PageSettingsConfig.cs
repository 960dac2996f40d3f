using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;

namespace Zenranix.Modeler.WebUI.Forms.PageSettingss
{
    /// <summary>
    /// What a place that opens a page offers: the property it is shown under, whether a page is
    /// required, the entity of the object passed to it, and what happens after a page is chosen.
    /// </summary>
    public class PageSettingsConfig
    {
        public PageSettingsConfig(LocalizableString propertyName)
        {
            PropertyName = propertyName;
            EnforcePageSecurity = true;
        }

        public LocalizableString PropertyName { get; }

        public bool IsFormRequired { get; set; }

        /// <summary>
        /// The same as IsFormRequired, under the name the selectors set it by.
        /// </summary>
        public bool IsPageRequired
        {
            get { return IsFormRequired; }
            set { IsFormRequired = value; }
        }

        /// <summary>
        /// Whether the page is one to select objects from (the select page of a reference selector).
        /// </summary>
        public bool IsSelectPage { get; set; }

        /// <summary>
        /// The type of what the caller passes on (an object, a list, nothing).
        /// </summary>
        public DataType ContextType { get; set; }

        /// <summary>
        /// How the caller makes a page of its own for this setting (into the given folder), or why it can't.
        /// </summary>
        public Result<Func<IFolder, Page>> CustomCreatePage { get; set; }

        /// <summary>
        /// The caller's own checks of the chosen page, run after the common ones.
        /// </summary>
        public Action<IProblems, Page> CustomCheckPage { get; set; }

        /// <summary>
        /// Whether the page's allowed roles must include those that can reach the caller.
        /// </summary>
        public bool EnforcePageSecurity { get; set; }

        /// <summary>
        /// The entity of the object the caller passes on; null when it passes none.
        /// </summary>
        public IEntity ContextEntity { get; set; }

        /// <summary>
        /// Whether the page must take the caller's object as its parameter.
        /// </summary>
        public bool MustAcceptArgument { get; set; }

        /// <summary>
        /// Run after the user chose a page.
        /// </summary>
        public Action<Page> OnPageSet { get; set; }
    }
}
