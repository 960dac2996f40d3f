/*
 * Declares two ways to make pages in a folder. IPageCreator creates and saves a page for a target
 * platform and returns an Option, so it can yield no page; IPageInstantiator builds a page from a
 * given name, layout, optional template item and language code. Both take an optional callback
 * that receives the new page.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.ModelSDK.Client;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Common.Expressions;
using Zenranix.Modeler.WebUI.Forms.Documents.BuildingBlocks;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Documents.PageTemplates;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.Variables;
using Zenranix.Modeler.WebUI.Pages;

namespace Zenranix.Modeler.WebUI.Forms.Documents.Pages {
    public interface IPageCreator {
        /// <summary>
        /// The defaults leave template types and the callback null, the name prefix empty and
        /// onlyPopupLayouts false.
        /// </summary>
        Option<Page> CreateAndSavePage(
            IFolder container,
            SupportedPlatform targetPlatform,
            IEnumerable<Type> templateTypes = null,
            string namePrefix = "",
            Action<Page> initializePage = null,
            bool onlyPopupLayouts = false
        );
    }

    public interface IPageInstantiator {
        Page InstantiatePage(
            IFolder container,
            string pageName,
            Layout layout,
            Option<Forms.PageTemplates.PageTemplateItem> pageTemplateItem,
            string languageCode,
            Action<Page> initializePage = null
        );
    }
}
