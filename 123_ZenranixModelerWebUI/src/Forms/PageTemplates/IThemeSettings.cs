using System;
using System.Collections.Generic;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.WebUI.Forms.PageTemplates
{
	/// <summary>
	/// Contains an enum of the three types of page templates found in the .pagetemplates file.
	/// </summary>
	public enum PageTemplatesType { DesktopModeler, WebModeler, SAP}
	/// <summary>
	/// Reads the project's .pagetemplates file. This includes its design properties, extra CSS
	/// files and theme versions for web and native.
	/// </summary>
	public interface IThemeSettings
	{
		/// <summary>
		/// Checks whether the .pagetemplates file exists
		/// </summary>
		/// <returns>Whether the .pagetemplates file exists</returns>
		bool HasThemeSettings();

		/// <summary>
		/// Reads and parse the .pagetemplates file and stores the templates available.
		/// </summary>
		/// <param name="headless">Has no effect in desktop modeler. In web modeler whether the file should be read from project or from backup. Since it is possible that page templates were not succesfully parsed the previous time (e.g. if they weren't valid) the backup will contain the last well formed page templates.</param>
		/// <param name="ignoreErrors">Has no effect in desktop modeler. In web modeler whether errors are logged or just let through.</param>
		void RefreshThemeSettings(bool headless, bool ignoreErrors);

		/// <summary>
		/// Controls whether the project has web or native templates registered.
		/// </summary>
		/// <returns>Whether the project to be deployed is native or not</returns>
		PageTemplatesType DeterminePageTemplateType();

		/// <summary>
		/// Returns the different kinds of design properties setting for the web page templates
		/// </summary>
		/// <returns>
		/// A key-value pair where key is the design class and value is its specific design properties setting
		/// </returns>
		IReadOnlyDictionary<string, DesignPropertyDefinition[]> GetWebDesignProperties();

		/// <summary>
		/// Returns the different kinds of design properties setting for the native page templates
		/// </summary>
		/// <returns>
		/// A key-value pair where key is the design class and value is its specific design properties setting
		/// </returns>
		IReadOnlyDictionary<string, DesignPropertyDefinition[]> GetNativeDesignProperties();
	    /// <summary>
	    /// returns the design properties that is valid for a specific document object
	    /// </summary>
	    /// <param name="element">The document object</param>
		IReadOnlyList<DesignPropertyDefinition> GetApplicableDesignProperties(IDocumentObject element);

		/// <summary>
		/// Checks whether the .pagetemplates file exists and has the property to import css files in page editor
		/// </summary>
		/// <returns>Whether the .pagetemplates file exists and has &lt;TEMPLATE_CSSFILES&gt; tag</returns>
		bool HasThemeCssFilesSetting();

		/// <summary>
		/// Returns a list of additional css files from templates
		/// </summary>
		/// <returns>List of additional css files from templates</returns>
		IEnumerable<string> GetThemeCssFiles();

		/// <summary>
		/// Returns the version of a web theme
		/// </summary>
		/// <returns>Web theme version</returns>
		Version GetWebThemeVersion();

		/// <summary>
		/// Returns the version of a native theme
		/// </summary>
		/// <returns>Native theme version</returns>
		Version GetNativeThemeVersion();
	}
}
