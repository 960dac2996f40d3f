/*
 * Turns old desktop and mobile forms into pages that call layouts from the imported layout module.
 * Each form's top-level widgets, and for mobile forms its header buttons and footer, become
 * arguments for named placeholders in the page's layout call. Each new page is added to the form's
 * container, the old form is removed, and the owning LayoutsConversion then runs FixIDs on the
 * page. Layouts and placeholders are found by the fixed names declared on the class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.TextAreas;
using Zenranix.Modeler.WebUI.Forms.Widgets.VerticalFlows;
using Zenranix.Modeler.WebUI.Forms.Documents.Conversion;
// Disable warning "The field is never used"
#pragma warning disable 169

namespace Zenranix.Modeler.WebUI.Conversions.Layouts {
	internal class FormsToPagesConverter {
		/// <summary>
		/// These names must match layouts and placeholders inside the layout module, because
		/// lookups and layout identifiers use them verbatim.
		/// </summary>
		const string DESKTOP_LAYOUT_NAME = "DesktopLayout";
		const string DESKTOP_LAYOUT_WITH_TREE_NAME = "DesktopLayoutWithTree";
		const string PHONE_LAYOUT_NAME = "PhoneLayout";
		const string PHONE_LAYOUT_NO_FOOTER_NAME = "PhoneLayoutNoFooter";
		const string PHONE_LAYOUT_CUSTOM_FOOTER_NAME = "PhoneLayoutCustomFooter";
		const string CONTENT_PLACEHOLDER_NAME = "Content";
		const string HEADER_RIGHT_PLACEHOLDER_NAME = "HeaderRight";
		const string HEADER_LEFT_PLACEHOLDER_NAME = "HeaderLeft";
		const string FOOTER_PLACEHOLDER_NAME = "Footer";

		readonly LayoutsConversion conversion;
		readonly IProject project;
		readonly IModule layoutModule;

		public FormsToPagesConverter(LayoutsConversion conversion, IProject project, IModule layoutModule) {
			this.conversion = conversion;
			this.project = project;
			this.layoutModule = layoutModule;
		}

		public void ConvertDesktopForms(bool useNavigationTreeLayout) {
			EnableLegacyModeForDesktopLayout();

			// ToList takes a snapshot before the loop adds and removes documents in the same
			// containers.
			foreach (var desktopForm in project.GetDocuments<OldDesktopForm>(false, true).ToList()) {
				var page = CreatePage(desktopForm);

				// The navigation-tree flag chooses between the two desktop layouts.
				page.LayoutCall.FormId = new LayoutIdentifier(
					layoutModule.Identifier, 
					useNavigationTreeLayout ? DESKTOP_LAYOUT_WITH_TREE_NAME : DESKTOP_LAYOUT_NAME);
				page.PopupWidth = desktopForm.PopupWidth;
				page.PopupHeight = desktopForm.PopupHeight;
				page.PopupResizable = desktopForm.PopupResizable;

				MoveTopLevels(desktopForm, page);

				// The page is added before the old form is removed, so both exist in the container
				// for a moment and the page keeps the form's name and ID.
				desktopForm.Container.AddDocument(page, false, false);
				desktopForm.Container.RemoveDocument(desktopForm);

				conversion.FixIDs(page);
			}
		}

		void EnableLegacyModeForDesktopLayout() {
			// First throws if the layout module has no layout with this exact name.
			var desktopLayout = layoutModule.GetDocuments<Layout>(l => l.Name == DESKTOP_LAYOUT_NAME).First();

			// Enable legacy calling mode... editor will convert calls to popups into the proper main call '.MainForm()'
			desktopLayout.UseMainPlaceholderForPopups = true;
		}

		public void ConvertMobileForms() {
			foreach (var mobileForm in project.GetDocuments<OldMobileForm>(false, true).ToList()) {
				var page = CreatePage(mobileForm);

				MoveHeader(mobileForm, page);
				MoveFooter(mobileForm, page);
				MoveTopLevels(mobileForm, page);

				// Every page settings object inside the converted page gets Content as its legacy
				// location.
				foreach (var oldSettings in page.GetAllStorageObjects<PageSettings>()) {
					oldSettings.LegacyLocation = FormLocation.Content;
				}

				// Remove specified
				foreach (var textArea in page.GetAllStorageObjects<TextArea>()) {
					// Setting the line count to 0 clears any value the text area specified.
					textArea.NumberOfLines = 0;
				}

				mobileForm.Container.AddDocument(page, false, false);
				mobileForm.Container.RemoveDocument(mobileForm);

				conversion.FixIDs(page);
			}
		}

		/// <summary>
		/// Copies only the shared form data: container, name, excluded flag, ID, allowed roles,
		/// canvas width, class and title. Layout choice and widgets are handled by the callers.
		/// </summary>
		static Page CreatePage(OldFormBase formBase) {
			var page = new Page(formBase.Container, formBase.Name) {
				Excluded = formBase.Excluded,
				ID = formBase.ID
			};

			page.SetAllowedRoles(formBase.AllowedModuleRoleIds);
			page.CanvasWidth = formBase.CanvasWidth;
			page.Class = formBase.Class;
			page.TitleText.MakeEqualTo(formBase.TitleText);

			return page;
		}

		void MoveFooter(OldMobileForm mobileForm, Page page) {
			// The footer type picks the phone layout. Only a Custom footer with a widget adds a
			// Footer placeholder argument.
			switch (mobileForm.Footer.Type) {
				case MobileFooterType.None:
					page.LayoutCall.FormId = new LayoutIdentifier(layoutModule.Identifier, PHONE_LAYOUT_NO_FOOTER_NAME);

					return;
				case MobileFooterType.MenuBar:
					page.LayoutCall.FormId = new LayoutIdentifier(layoutModule.Identifier, PHONE_LAYOUT_NAME);

					return;
				case MobileFooterType.Custom:
					page.LayoutCall.FormId = new LayoutIdentifier(layoutModule.Identifier, PHONE_LAYOUT_CUSTOM_FOOTER_NAME);

					if (mobileForm.Footer.Widget != null) {
						page.LayoutCall.AddFormCallArgument(FOOTER_PLACEHOLDER_NAME, mobileForm.Footer.Widget);
					}

					break;

				default:
					// A footer type outside the three known values stops the whole conversion with
					// an exception.
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Each header button that is present becomes the argument for its own placeholder; absent
		/// buttons add nothing.
		/// </summary>
		static void MoveHeader(OldMobileForm mobileForm, Page form) {
			// Add buttons if they exist:
			// first the left button
			if (mobileForm.Heading.LeftButton != null) {
				form.LayoutCall.AddFormCallArgument(HEADER_LEFT_PLACEHOLDER_NAME, mobileForm.Heading.LeftButton);
			}

			// ... then the right button
			if (mobileForm.Heading.RightButton != null) {
				form.LayoutCall.AddFormCallArgument(HEADER_RIGHT_PLACEHOLDER_NAME, mobileForm.Heading.RightButton);
			}
		}

		static void MoveTopLevels(OldFormBase mobileForm, Page page) {
			// If there are toplevels then all of them need to be moved to the form call
			var topLevelReplacement = GetTopLevelReplacement(mobileForm.Toplevels);

			// A form with no top-level widgets gets no Content argument at all.
			if (topLevelReplacement != null) {
				page.LayoutCall.AddFormCallArgument(CONTENT_PLACEHOLDER_NAME, topLevelReplacement);
			}
		}

		/// <summary>
		///   Returns a single widget that should replace all the top levels collection of the form.
		///   If there are more then one top level widget, they will be contained inside of a vertical flowpanel.
		/// </summary>
		static Widget GetTopLevelReplacement(IList<Widget> oldTopLevels) {
			// For example, three top-level widgets produce a new VerticalFlow named "verticalFlow"
			// holding all three in order, while a single widget is passed through unwrapped.
			if (oldTopLevels.Count == 0) {
				return null;
			}

			if (oldTopLevels.Count == 1) {
				return oldTopLevels[0];
			}

			var verticalFlow = new VerticalFlow(null) {
				Name = "verticalFlow"
			};

			foreach (var w in oldTopLevels) {
				verticalFlow.AddWidget(w);
			}

			return verticalFlow;
		}
	}
}
#pragma warning restore 169
