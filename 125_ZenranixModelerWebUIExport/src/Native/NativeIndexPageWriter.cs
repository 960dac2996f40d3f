/*
 * Generates the JavaScript entry module of a native app: import lines first, then one
 * startApp(...) call whose argument is an indented JSON object. That object mixes plain JSON
 * values (languages, system texts, home pages, flags) with raw JavaScript spliced in: the
 * navigationStyle identifier and arrow functions for bottom bar items and page registrations. The
 * direct TextWriter and the JsonTextWriter write into the same output, so text written directly
 * lands between JSON tokens in call order. Write must run once, because each call appends another
 * full module.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.Icons;
using Zenranix.Modeler.WebUI.Native.Navigation;
using Zenranix.Modeler.WebUI.Projects;
using Newtonsoft.Json;
using Zenranix.Common.Util;

namespace Zenranix.Modeler.WebUI.Export.Native
{
	public partial class NativeIndexPageWriter
	{
		private readonly NativeNavigationProfile profile;
		private readonly IEnumerable<Page> pages;
		private readonly IEnumerable<BottomBarItem> bottomBarItems;
		private readonly string pagesDirectory;
		private readonly string imagesDirectory;
		private readonly IEnumerable<SystemText> systemTexts;
		/// <summary>
		/// Shared by jsonWriter and the inline writer in WritePageRegistrations; the direct writes
		/// here are what place JavaScript between their JSON tokens.
		/// </summary>
		private readonly TextWriter writer;
		private readonly JsonTextWriter jsonWriter;
		private readonly NativeExportContext context;
		private readonly bool animationEnabled;
		private readonly string deploymentID;
		private readonly bool checkForOTAUpdates;
		private readonly bool loggingEnabled;
		private readonly bool encryptionDbEnabled;
		private readonly bool encryptLocalFiles;
		private readonly bool encryptSessionCookie;
		private readonly bool applyScreenTransition;
		private readonly int networkTimeoutMs;
		private readonly ScreenNavigationTransition screenNavigationTransition;
		private readonly PopupNavigationTransition popupNavigationTransition;
		private readonly bool rootNavigatorWithoutStackEnabled;

		public NativeIndexPageWriter(
			NativeNavigationProfile profile,
			IEnumerable<Page> pages,
			IEnumerable<BottomBarItem> bottomBarItems,
			string pagesDirectory,
			string imagesDirectory,
			IEnumerable<SystemText> systemTexts,
			NativeExportContext context,
			TextWriter writer,
			bool animationEnabled,
			string deploymentID,
			bool checkForOTAUpdates,
			bool loggingEnabled,
			bool encryptionDbEnabled,
			bool encryptLocalFiles,
			bool encryptSessionCookie,
			ScreenNavigationTransition screenNavigationTransition,
			PopupNavigationTransition popupNavigationTransition,
			bool applyScreenTransition,
			bool rootNavigatorWithoutStackEnabled,
			int networkTimeoutMs
		)
		{
			this.profile = profile;
			this.pages = pages;
			this.bottomBarItems = bottomBarItems;
			this.pagesDirectory = pagesDirectory;
			this.imagesDirectory = imagesDirectory;
			this.systemTexts = systemTexts;
			this.writer = writer;
			// Four-space indentation applies only to the startApp argument; page registration
			// options use their own unindented writer.
			this.jsonWriter = new JsonTextWriter(writer)
			{
				Indentation = 4,
				Formatting = Formatting.Indented
			};
			this.context = context;
			this.animationEnabled = animationEnabled;
			this.deploymentID = deploymentID;
			this.checkForOTAUpdates = checkForOTAUpdates;
			this.loggingEnabled = loggingEnabled;
			this.encryptionDbEnabled = encryptionDbEnabled;
			this.encryptLocalFiles = encryptLocalFiles;
			this.encryptSessionCookie = encryptSessionCookie;
			this.applyScreenTransition = applyScreenTransition;
			this.screenNavigationTransition = screenNavigationTransition;
			this.popupNavigationTransition = popupNavigationTransition;
			this.rootNavigatorWithoutStackEnabled = rootNavigatorWithoutStackEnabled;
			this.networkTimeoutMs = networkTimeoutMs;
		}

		/// <summary>
		/// Imports must come before startApp, so the preamble and icon imports are written first,
		/// then a blank line, then the initialization call.
		/// </summary>
		public void Write()
		{
			WritePreamble();
			WriteTabIconImports();
			writer.WriteLine();
			WriteInitialization();
		}

		private void WritePreamble()
		{
			writer.WriteLine("import { NativeUI, startApp, t } from \"zenranix/native\";");
			writer.WriteLine("import { navigationStyle } from \"./styles.js\";");
		}

		private void WriteTabIconImports()
		{
			// Only image icons need an import; other icon kinds are written inline by
			// WriteExportObject in WriteTabs. The same image used by two tabs is imported only
			// once.
			bottomBarItems.Select(item => item.Icon).OfType<ImageIcon>().Select(icon => IdentifierUtil.Resolve(icon.ImageId, icon).FileName).Distinct().ForEach(filename =>
			{
				// The dot becomes '$' to make a valid identifier, e.g. "home.png" is imported as
				// home$png from "<imagesDirectory>/home.png".
				writer.WriteLine($"import {filename.Replace('.', '$')} from \"{imagesDirectory}/{filename}\";");
			});
		}

		private void WritePageRegistrations()
		{
			// A separate writer keeps each options object on the registerPage line and leaves
			// jsonWriter's state alone, so the outer object's comma tracking is not disturbed.
			var inlineJsonWriter = new JsonTextWriter(writer);
			pages.ForEach(page =>
			{
				var name = page.Identifier.FullName;
				var pageLayout = IdentifierUtil.Resolve(page.LayoutCall.LayoutId, page).Content;
				var sidebar = pageLayout.Sidebar;
				// Null-conditional steps give null when the layout has no right header placeholder
				// or it has no name; otherwise e.g. "Right" becomes "placeholder$Right".
				var headerRegionName = pageLayout.RightHeaderPlaceholder?.Name?.Insert(0, "placeholder$");
				var showBottomBar = pageLayout.ShowBottomBar;
				var type = pageLayout.LayoutType.ToString();
				// The require sits inside an arrow function, so each page module is loaded only
				// when that function is called, e.g. registerPage("Mod.Home", ()=>
				// require("<pagesDirectory>/Mod.Home"), {...});.
				writer.Write($"        NativeUI.registerPage(\"{name}\", ()=> require(\"{pagesDirectory}/{name}\"), ");
				inlineJsonWriter.WriteStartObject();
				inlineJsonWriter.WriteProperty("sidebar", sidebar);
				inlineJsonWriter.WritePropertyIfNotEmpty("headerRegionName", headerRegionName);
				inlineJsonWriter.WriteProperty("showBottomBar", showBottomBar);
				inlineJsonWriter.WriteProperty("type", type);
				inlineJsonWriter.WriteEndObject();
				writer.WriteLine(");");
			});
		}

		private void WriteInitialization()
		{
			writer.Write("startApp(");
			jsonWriter.WriteStartObject();

			jsonWriter.WritePropertyName("languages");
			WriteLanguages();

			jsonWriter.WritePropertyName("systemTexts");
			WriteSystemTexts();

			jsonWriter.WritePropertyName("navigationStyle");
			// WriteRawValue emits the bare identifier imported from styles.js in the preamble, not
			// a quoted string.
			jsonWriter.WriteRawValue("navigationStyle");

			jsonWriter.WritePropertyName("homePages");
			WriteHomePages();

			jsonWriter.WritePropertyName("getBottomBarItems");
			// WriteRaw does not change the JSON state, so the array written by WriteTabs still
			// counts as this property's value, giving "getBottomBarItems": () => ([...] ).
			jsonWriter.WriteRaw(" () => (");
			WriteTabs();
			jsonWriter.WriteRaw(" )");

			jsonWriter.WritePropertyName("registerPages");
			// The function body is opened raw, filled by direct writes in WritePageRegistrations,
			// and closed by WriteRawValue so the closing brace counts as the property's value and
			// the next property gets its comma.
			jsonWriter.WriteRaw(" () => {");
			writer.WriteLine();
			WritePageRegistrations();
			jsonWriter.WriteRawValue("   }");

			jsonWriter.WriteProperty("animationEnabled", animationEnabled);
			jsonWriter.WriteProperty("deploymentID", deploymentID);
			jsonWriter.WriteProperty("checkForOTAUpdates", checkForOTAUpdates);
			jsonWriter.WriteProperty("loggingEnabled", loggingEnabled);
			jsonWriter.WriteProperty("encryptionDbEnabled", encryptionDbEnabled);
			jsonWriter.WriteProperty("encryptLocalFiles", encryptLocalFiles);
			jsonWriter.WriteProperty("encryptSessionCookie", encryptSessionCookie);
			// Both transitions are written as their enum member names via ToString.
			jsonWriter.WriteProperty("screenNavigationTransition", screenNavigationTransition.ToString());
			jsonWriter.WriteProperty("popupNavigationTransition", popupNavigationTransition.ToString());
			jsonWriter.WriteProperty("applyScreenTransition", applyScreenTransition);
			jsonWriter.WriteProperty("rootNavigatorWithoutStackEnabled", rootNavigatorWithoutStackEnabled);
			jsonWriter.WriteProperty("networkTimeoutMs", networkTimeoutMs);

			jsonWriter.WriteEndObject();
			writer.Write(");");
		}

		private void WriteTabs()
		{
			jsonWriter.WriteStartArray();
			bottomBarItems.ForEach(item =>
			{
				jsonWriter.WriteStartObject();
				// An item with no page is written with the page name "Blank".
				jsonWriter.WriteProperty("pageName", item.PageId?.FullName ?? "Blank");
				context.WriteTranslatableProperty("caption", item.CaptionText, jsonWriter);

				if (item.Icon != null)
				{
					jsonWriter.WritePropertyName("icon");
					item.Icon.WriteExportObject(jsonWriter, context);
				}

				// When the project's security level is CheckNothing, no role list is written.
				// Otherwise the list holds the names of the roles allowed on the item's page. A
				// missing page also yields null and omits the property. A page with no allowed
				// roles writes an empty array.
				var visibleForRoles = item.GetProject().Security.SecurityLevel == SecurityLevel.CheckNothing
					? null
					: item.Page?.GetAllowedUserRoleIds().Select(x => x.Name).ToList();
				if (visibleForRoles != null)
				{
					jsonWriter.WriteStartArrayProperty("visibleForRoles");
					visibleForRoles.ForEach(role => jsonWriter.WriteValue(role));
					jsonWriter.WriteEndArray();
				}

				jsonWriter.WriteEndObject();
			});

			jsonWriter.WriteEndArray();
		}

		/// <summary>
		/// The export's language codes, in the order of the t([...]) arrays that hold the translations.
		/// </summary>
		private void WriteLanguages()
		{
			jsonWriter.WriteStartArray();
			context.LanguageCodes.ForEach(code => jsonWriter.WriteValue(code));
			jsonWriter.WriteEndArray();
		}

		private void WriteSystemTexts()
		{
			jsonWriter.WriteStartObject();
			systemTexts.ForEach(systemText =>
			{
				jsonWriter.WritePropertyName(systemText.InternalKey);
				jsonWriter.WriteStartObject();
				// Each system text becomes an object keyed by language code, with codes taken in
				// AllSorted order.
				systemText.TextText.AllSorted().ForEach(code => jsonWriter.WriteProperty(code, systemText.TextText.Get(code)));
				jsonWriter.WriteEndObject();
			});
			jsonWriter.WriteEndObject();
		}

		private void WriteHomePages()
		{
			jsonWriter.WriteStartObject();

			// The default home page is a single object; role-based home pages follow as an array
			// of objects of the same shape.
			var defaultHomePage = profile.NativeHomePage;
			jsonWriter.WritePropertyName("defaultHomePage");
			WriteHomePage(defaultHomePage);

			var roleBasedHomePages = profile.RoleBasedNativeHomePages;
			jsonWriter.WriteStartArrayProperty("roleBasedHomePages");
			roleBasedHomePages.ForEach(WriteHomePage);
			jsonWriter.WriteEndArray();

			jsonWriter.WriteEndObject();
		}
		
		private void WriteHomePage(NativeHomePageBase homepageBase)
		{
			jsonWriter.WriteStartObject();
			
			// A Document that is neither a Page nor a Nanoflow, including null, matches no type
			// pattern and reaches the default case, which throws.
			switch (homepageBase.Document)
			{
				case Page page:
					jsonWriter.WriteProperty("type", "page");
					jsonWriter.WriteProperty("page", page.Identifier.FullName);
					break;

				case Nanoflow nanoflow:
					jsonWriter.WriteProperty("type", "nanoflow");
					jsonWriter.WritePropertyName("nanoflow");
					// The nanoflow reference comes from the context as raw JavaScript and is
					// written unquoted.
					jsonWriter.WriteRawValue(context.GetRawReference(nanoflow, homepageBase));
					break;
				
				default:
					throw new ArgumentException("A homepage must be either a page or a nanoflow.");
			}

			// Only role-based entries get a "role" property; the default home page has none.
			if (homepageBase is RoleBasedNativeHomePage roleBasedHomePage)
			{
				jsonWriter.WriteProperty("role", roleBasedHomePage.UserRoleId.FullName);
			}

			jsonWriter.WriteEndObject();
		}
	}
}
