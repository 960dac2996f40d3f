/*
 * Builds the dialog for editing a configuration. It has a name field that is checked against names
 * already in scope, plus tabs for database, server, constant overrides and custom settings. Most
 * controls read and write the configuration directly through Get/Set lambdas over Element. The
 * Java heap choice is the exception: it is kept in two fields seeded by the constructor and
 * written back only in OnOKPressed. Constant values and custom settings are edited in nested
 * dialogs, and a new item joins its list only if its dialog returns true.
 */
using System;
using System.Security;
using System.Linq;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Settings
{
	public class EditConfigurationForm : DocumentObjectForm<IConfiguration>
	{
		/// <summary>
		/// Names the name validator treats as taken; a blocking error is raised whenever the
		/// current name is in this set.
		/// </summary>
		private readonly HashSet<string> scopeNames;
		private readonly string verb;
		/// <summary>
		/// Heap choice kept off the configuration until OK is pressed, so toggling Default/Custom
		/// does not touch MaxJavaHeapSize.
		/// </summary>
		private bool useDefaultJavaHeapSize;
		private int javaHeapSize;
		private readonly PasswordControl databasePasswordControl;
		
		public EditConfigurationForm(IConfiguration config, HashSet<string> scopeNames, string verb) : base(config)
		{
			this.scopeNames = scopeNames;
			this.verb = verb;
			// A stored size of 0 means default; for example 0 gives default with 64 shown, and 512
			// gives custom with 512 shown, where 64 is the spinner's minimum.
			useDefaultJavaHeapSize = config.MaxJavaHeapSize == 0;
			javaHeapSize = useDefaultJavaHeapSize ? 64 : config.MaxJavaHeapSize;
			// The pointer converts on each access, reading DatabasePassword into a SecureString
			// and writing a plain string back to it.
			databasePasswordControl = new PasswordControl(
				PointerUtil.New<SecureString>(
					() => SecureStringUtil.ToSecureString(Element.DatabasePassword),
					v => Element.DatabasePassword = SecureStringUtil.ToUnsecuredString(v)), "Password");
		}

		public override string HelpPageName => "configuration";
		public override int Width => 512;

		/// <summary>
		/// For example, a verb of "Edit" gives the title "Edit Configuration".
		/// </summary>
		public override string Title => $"{verb} Configuration";

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			// The name is required, and the validator rejects any name found in scopeNames.
			grp.AddGroupBox("Configuration")
				.AddTextBox("Name", null, true)
					.Get(() => Element.Name)
					.Set(v => Element.Name = v)
					.Validate(() => scopeNames.Contains(Element.Name)
						? Modeler.Utility.Validation.BlockingError($"A configuration named '{Element.Name}' already exists.")
						: null);

			// The four tab pages are added in this order, and each tab's controls are collected
			// into its page.
			var tabs = grp.AddTabControl();
			CollectDatabaseControls(tabs.AddTabPage("Database", false));
			CollectServerControls(tabs.AddTabPage("Server", false));
			CollectConstantValuesControls(tabs.AddTabPage("Constants", false));
			CollectCustomSettingsControls(tabs.AddTabPage("Custom", false));
		}

		private void CollectDatabaseControls(IGroup group)
		{
			var databaseTypes = EnumUtil.GetValues<DatabaseType>();
			group.AddComboBox<DatabaseType>("Type", databaseTypes, EnumUtil.GetCaption)
				.Get(() => Element.DatabaseType)
				.Set(v => Element.DatabaseType = v);

			// The editable flag is computed once, when the controls are collected, so it reflects
			// the database type at that moment.
			group.AddTextBox("URL", null, true)
				.Get(() => Element.DatabaseUrl)
				.Set(v => Element.DatabaseUrl = v)
				.Editable(Element.DatabaseType != DatabaseType.Hsqldb);

			// The label is likewise fixed at collection time: Oracle shows "Database SID" and
			// every other type shows "Database name".
			string dbText = Element.DatabaseType == DatabaseType.Oracle ? "Database SID" : "Database name";
			group.AddTextBox(dbText, null, true)
				.Get(() => Element.DatabaseName)
				.Set(v => Element.DatabaseName = v)
				.Validate(() =>
				{
					// Only Hsqldb names are checked against the DatabaseNameConfig naming rule;
					// other types accept any name.
					if (Element.DatabaseType == DatabaseType.Hsqldb)
					{
						Result test = NameUtil.IsValidName(Configuration.DatabaseNameConfig, Element.DatabaseName);
						if (!test.Successful)
						{
							return Modeler.Utility.Validation.BlockingError(
								$"The database name is not valid. {test.ErrorMessage}");
						}
					}
					return null;
				});

			// Integrated security applies only to SqlServer; for other types the radio shows No
			// even if the stored flag is true.
			var securityOnDbs = Element.DatabaseType == DatabaseType.SqlServer;
			group.AddRadioButtonsBool("Use integrated security", "Yes", "No")
				.Get(() => securityOnDbs && Element.DatabaseUseIntegratedSecurity)
				.Set(v => Element.DatabaseUseIntegratedSecurity = v)
				.Editable(securityOnDbs)
				.Width(150);
			// Credentials are locked for Hsqldb, or for SqlServer when integrated security is on,
			// and the same flag governs the password control.
			var disableCredentials = Element.DatabaseType == DatabaseType.Hsqldb ||
				(securityOnDbs && Element.DatabaseUseIntegratedSecurity);

			group.AddTextBox("User name", null, true)
				.Get(() => Element.DatabaseUserName)
				.Set(v => Element.DatabaseUserName = v)
				.Editable(!disableCredentials);

			databasePasswordControl.CollectControls(group, !disableCredentials, true);
		}

		private void CollectServerControls(IGroup group)
		{
			group.AddTextBox("Application root URL", null, true)
				.Get(() => Element.ApplicationRootUrl)
				.Set(v => Element.ApplicationRootUrl = v)
				.Validate(() =>
				{
					// The URL must parse as an absolute URI; a relative path such as "app/" is
					// blocked.
					if (!Uri.IsWellFormedUriString(Element.ApplicationRootUrl, UriKind.Absolute))
					{
						return Modeler.Utility.Validation.BlockingError("The application root URL address must be a valid URI.");
					}
					return null;
				});

			group.AddNumericUpDown("Runtime port", 1, 65535)
				.Get(() => Element.RuntimePortNumber)
				.Set(v =>
				{
					// The old port is captured before it is overwritten so the root URL can be
					// kept in step with the new port.
					var oldPort = Element.RuntimePortNumber;
					Element.RuntimePortNumber = v;
					if (Element.ApplicationRootUrl.EndsWith($":{oldPort}/"))
					{
						Element.ApplicationRootUrl = $"{Element.ApplicationRootUrl.Substring(0, Element.ApplicationRootUrl.LastIndexOf(':'))}:{Element.RuntimePortNumber}/";
					}
				});

			group.AddRadioButtonsBool("Runtime port security", "Open to current machine", "Open to other machines")
				.Get(() => Element.RuntimePortOnlyLocal)
				.Set(v => Element.RuntimePortOnlyLocal = v);

			group.AddNumericUpDown("Admin port", 1, 65535)
				.Get(() => Element.AdminPortNumber)
				.Set(v => Element.AdminPortNumber = v);

			group.AddRadioButtonsBool("Admin port security", "Open to current machine", "Open to other machines")
				.Get(() => Element.AdminPortOnlyLocal)
				.Set(v => Element.AdminPortOnlyLocal = v);

			// The true option is "Default".
			group.AddRadioButtonsBool("Java heap", "Default", "Custom")
				.Get(() => useDefaultJavaHeapSize)
				.Set(v => useDefaultJavaHeapSize = v);

			// The spinner runs from 64 to 65536 in steps of 16, and its editable state is fixed
			// when the controls are collected.
			group.AddNumericUpDown("Maximum size (in MB)", 64, 65536, 16)
				.Get(() => javaHeapSize)
				.Set(v => javaHeapSize = v)
				.Editable(!useDefaultJavaHeapSize);

			group.AddTextBox("Extra JVM parameters", null, true)
				.Get(() => Element.ExtraJvmParameters)
				.Set(v => Element.ExtraJvmParameters = v);
		}

		private void CollectConstantValuesControls(IGroup group)
		{
			group.AddLabel("Here you can override the default value of specific constants for this configuration.");
			group.AddGrid("Constant values", () => Element.ConstantValues, InitConstantValuesGrid, 160).Resizable(true);
		}

		private void InitConstantValuesGrid(IEtoGridConfig<ConstantValue> config)
		{
			config.AddToolNewButton(CreateConstantValue);
			config.AddToolEditButton(s => EditConstantValue("Edit", s));
			config.AddToolDeleteButton(DeleteConstantValue);
			// Rows start sorted by constant identifier.
			config.AddTextColumn("Constant", 10, s => s.ConstantId.ToString()).Sort().Sortable();
			// Each value is shown through the secret manager together with the row's
			// SecretManagerKey, so secret-backed values display through it.
			config.AddTextColumn("Value", 10, s => s.Value.GetDisplayValue(Utility.DIContainer.ServiceLocator.ObsoleteResolve<ISecretManager>(), s.SecretManagerKey)).Sortable();
		}

		private ConstantValue CreateConstantValue()
		{
			// If the selection is cancelled, null is returned and nothing is added.
			var result = SelectConfigurationConstant(Element);
			if (!result.HasValue)
			{
				return null;
			}
			var constant = result.Value;
			// A constant may be overridden at most once, so a second value for the same identifier
			// is rejected with an error.
			if (Element.ConstantValues.Any(v => v.ConstantId == constant.Identifier))
			{
				Dialogs.Error($"A value for constant '{constant.Identifier}' already exists.");
				return null;
			}

			// The new value starts from the constant's default and is added to the list only after
			// the edit dialog succeeds.
			var newItem = new ConstantValue(Element, constant.Identifier) { Value = new SharedValue(null, constant.DefaultValue) };
			if (!EditConstantValue("New", newItem))
			{
				return null;
			}

			Element.ConstantValues.Add(newItem);
			return newItem;
		}

		private static SelectorResult<Constant> SelectConfigurationConstant(IHasContext context)
		{
			return CommonSelectors.SelectDocument<Constant>(context, null, false, null, null, ModuleCategory.SystemAndAppStoreAndUser);
		}

		private static bool EditConstantValue(string verb, ConstantValue constantValue)
		{
			var title = $"{verb} Constant Value";
			var form = new ConstantValueForm(constantValue, title);
			// The lowercased title is passed as the third argument, and the boolean result decides
			// whether a new item is kept.
			return FormSpecUtil.ShowDialogInTransaction(form, form.GetDocumentObject(), title.ToLower());
		}

		private void DeleteConstantValue(ConstantValue constantValue)
		{
			Element.ConstantValues.Remove(constantValue);
		}
		
		private void CollectCustomSettingsControls(IGroup group)
		{
			group.AddLabel("These are custom configuration settings for the Runtime. Only use this functionality if you know exactly what you are doing. Wrong values can prevent the Runtime from starting.");
			group.AddGrid("Custom settings", () => Element.CustomSettings, InitCustomSettingsGrid, 160).Resizable(true);
		}

		private void InitCustomSettingsGrid(IEtoGridConfig<CustomSetting> config)
		{
			config.AddToolNewButton(CreateCustomSetting);
			config.AddToolEditButton(s => EditCustomSetting("Edit", s));
			config.AddToolDeleteButton(DeleteCustomSetting);
			config.AddTextColumn("Name", 10, s => s.Name).Sort().Sortable();
			config.AddTextColumn("Value", 10, s => s.Value).Sortable();
		}

		private CustomSetting CreateCustomSetting()
		{
			// Custom settings have no duplicate-name check, unlike constant values.
			var newItem = new CustomSetting(Element);
			if (!EditCustomSetting("New", newItem))
			{
				return null;
			}

			Element.CustomSettings.Add(newItem);
			return newItem;
		}

		private static bool EditCustomSetting(string verb, CustomSetting customSetting)
		{
			var form = new CustomSettingForm(customSetting);
			var title = $"{verb} Custom Setting";
			// The same fixed label is passed for both new and edited settings, along with the
			// title and a size of 250.
			return FormSpecUtil.ShowDialogInTransaction(form, form.Element, "edit custom setting", title, "", 250);
		}

		private void DeleteCustomSetting(CustomSetting customSetting)
		{
			Element.CustomSettings.Remove(customSetting);
		}

		public override bool OnOKPressed()
		{
			// Converts the heap choice back to the stored form: 0 for default, otherwise the
			// chosen size, for example custom 1024 stores 1024.
			Element.MaxJavaHeapSize = useDefaultJavaHeapSize ? 0 : javaHeapSize;
			return true;
		}
	}
}
