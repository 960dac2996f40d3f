/*
 * For each page, moves the buttons of every data view's old control bar into that data view's
 * footer, then drops the old control bar. On popup pages, Convert first records the name of the
 * last close button found among the page's data views as the page's popup close action.
 * ConvertControlBar then reads that action, so it must be set before the data views are converted.
 * ConvertButton turns each kept button into a normal button. FixIDs runs once per page, after all
 * its data views are done.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.BackButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.CancelButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.SaveButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews.ControlBar;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.WebUI.Conversions
{
    /// <summary>
    /// Converts data view control bars to footers.
    /// </summary>
    class DataViewControlBarToFooterConversion : OneTimeConversionBase
    {
        public override string Name
        {
            get { return "DataViewControlBarToFooterConversion"; }
        }


        public override void Convert(IProject project)
        {
            foreach (var page in ProjectUtil.GetDocuments<Page>(project, false, true))
            {
                // The ?. chain yields null for a data view with no old control bar or no close
                // button. LastOrDefault gives null when no close button remains.
                var popupCloseButton = page.IsPopup ? page.GetAllStorageObjects<DataView>()
                                                           .SelectNotNull(dataView => dataView.OldControlBar?.CloseButton)
                                                           .LastOrDefault() : null;
                // Non-popup pages, and popups without a close button, get an empty action name.
                page.PopupCloseAction = popupCloseButton != null ? popupCloseButton.Name : "";

                page.GetAllStorageObjects<DataView>().ForEach(dataView =>
                {
                    ConvertControlBar(page, dataView);
                });

                FixIDs(page);
            }
        }


        private static void ConvertControlBar(Page page, DataView dataView)
        {
            // The footer is shown only when the old control bar was both enabled and present. For
            // example, OldShowControlBar true with a null OldControlBar gives false.
            dataView.ShowFooter = dataView.OldShowControlBar && dataView.OldControlBar != null;

            var controlBar = dataView.OldControlBar;
            if (controlBar != null)
            {
                // With the footer hidden, only the button named by the page's popup close action
                // is carried over, so that action still has a matching button. With the footer
                // shown, every control bar button is moved.
                controlBar.Items.OfType<DataViewControlBarButton>()
                                .Where(button => dataView.ShowFooter || button.Name == page.PopupCloseAction)
                                .Select(ConvertButton)
                                .ForEach(button => dataView.AddFooterWidget(button, false));
            }

            // Cleared in every case, including data views that never had a control bar.
            dataView.OldControlBar = null;
        }


        /// <summary>
        /// The control bar buttons turn themselves into footer buttons (ToNormalButton keeps the ID,
        /// so references to the old button resolve to the new one; FixIDs runs afterwards for each
        /// page). Save and cancel take their close-page flag from the owning data view, not from the
        /// button.
        /// </summary>
        private static Button ConvertButton(DataViewControlBarButton button)
        {
            var result = button.ToNormalButton();
            var closePage = button.UIContainer.OldCloseOnSaveOrCancel;
            // A result that is neither a save nor a cancel button keeps its own close-page
            // setting.
            if (result is SaveButton saveButton)
                saveButton.ClosePage = closePage;
            if (result is CancelButton cancelButton)
                cancelButton.ClosePage = closePage;
            return result;
        }
    }
}
