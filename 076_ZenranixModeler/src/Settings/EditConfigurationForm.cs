/*
 * Lets the user edit a configuration object in a dialog whose tabs bind controls to the object's
 * properties through getter and setter lambdas. The tabs cover the database, server ports,
 * constant overrides, custom settings, runtime headers and tracing. Most values are written to
 * Element as soon as a control sets them. The Java heap choice and the header list are kept in
 * form fields instead and are written back only in OnOKPressed. Headers are stored as a JSON
 * object inside a custom setting named "Headers", and that setting is hidden from the custom
 * settings grid.
 */
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.UIFramework;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Controls.Grids.Columns;
using Zenranix.Modeler.Core.View.Documents;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Modules;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Security;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;

namespace Zenranix.Modeler.Settings
{
    public class EditConfigurationForm : DocumentObjectForm<IConfiguration>
    {
        /// <summary>
        /// Configuration names that the Name validator rejects as already taken.
        /// </summary>
        private readonly HashSet<string> scopeNames;
        private readonly bool isNew;
        /// <summary>
        /// The heap choice stays in these two fields while the form is open; OnOKPressed folds them
        /// back into MaxJavaHeapSize, where 0 means the default.
        /// </summary>
        private bool useDefaultJavaHeapSize;
        private int javaHeapSize;
        private readonly PasswordFormPart databasePasswordFormPart;
        private readonly IDialogManager dialogManager;
        private readonly IDialogs dialogs;
        private readonly ISecretManager secretManager;
        /// <summary>
        /// Working copy of the headers parsed from the "Headers" custom setting; the headers grid
        /// edits only this list until OnOKPressed serializes it back.
        /// </summary>
        private readonly List<RuntimeHeaderElement> runtimeHeaders;
        private const string HEADERS_SETTING = "Headers";

        /// <summary>
        /// Names hidden from the custom settings grid and handed to the custom setting dialog.
        /// </summary>
        private static readonly string[] reservedCustomSettings = new string[] { "Headers" };

        /// <summary>
        /// The constructor derives the heap state, wraps the password, loads the headers and makes
        /// sure Tracing exists, all before any controls are built.
        /// </summary>
        public EditConfigurationForm(IConfiguration config, HashSet<string> scopeNames, bool isNew, IDialogManager dialogManager, IDialogs dialogs, ISecretManager secretManager) 
            : base(config)
        {
            this.scopeNames = scopeNames;
            this.isNew = isNew;

            this.dialogManager = dialogManager;
            this.dialogs = dialogs;
            this.secretManager = secretManager;
            // Example: a stored MaxJavaHeapSize of 0 selects Default and shows 64, the spinner
            // minimum, while a stored 512 selects Custom with 512.
            this.useDefaultJavaHeapSize = config.MaxJavaHeapSize == 0;
            this.javaHeapSize = useDefaultJavaHeapSize ? 64 : config.MaxJavaHeapSize;
            // The password part works on a SecureString, so the getter converts the stored string
            // into one and the setter converts it back into Element.DatabasePassword.
            this.databasePasswordFormPart = new PasswordFormPart(PointerUtil.New(() => SecureStringUtil.ToSecureString(Element.DatabasePassword),
                value => Element.DatabasePassword = SecureStringUtil.ToUnsecuredString(value)));
            
            var headersSetting = Element.CustomSettings.FirstOrDefault(setting => setting.Name == HEADERS_SETTING);
            // With no "Headers" setting the list starts empty, and malformed JSON also gives an
            // empty list through DeserializeHeadersSetting.
            this.runtimeHeaders = headersSetting != null ? DeserializeHeadersSetting(headersSetting.Value) : new List<RuntimeHeaderElement>();
            if (Element.Tracing == null)
            {
                // Creating Tracing here lets CollectTracingControls read Element.Tracing.Enabled
                // without a null check.
                Element.Tracing = new TracingConfiguration(Element as Configuration);
            }
        }

        public override string HelpPageName
        {
            get { return "configuration"; }
        }

        public override int Width
        {
            get { return 512; }
        }

        public override LocalizableString Title
        {
            get { return isNew ? "New Configuration".T() : "Edit Configuration".T(); }
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            grp.AddGroupBox("Configuration".T()).AddTextBox("Name".T()).
                Get(() => Element.Name).Set(v => Element.Name = v).
                Validate(() =>
                {
                    // Returning null means the name is accepted; any name found in scopeNames
                    // gives a blocking error.
                    return scopeNames.Contains(Element.Name) ?
                        Validation.BlockingError(
                            string.Format("A configuration named '{0}' already exists.".T(),
                                Element.Name))
                        : null;
                });

            var tabs = grp.AddTabControl();
            CollectDatabaseControls(tabs.AddTabPage("Database", false));
            CollectServerControls(tabs.AddTabPage("Server", false));
            CollectConstantValuesControls(tabs.AddTabPage("Constants", false));
            CollectCustomSettingsControls(tabs.AddTabPage("Custom", false));
            CollectHeadersControls(tabs.AddTabPage(HEADERS_SETTING, false));
            CollectTracingControls(tabs.AddTabPage("Tracing", false));
        }
        
        private void CollectDatabaseControls(IGroup group)
        {
            // JTDSConnector is offered only when it is already the selected type; every other type
            // is always listed.
            var allowedValues = EnumUtil.GetValues<DatabaseType>().Where(type =>
                type == Element.DatabaseType || type != DatabaseType.JTDSConnector);
            
            group.AddComboBox("Type".T(), allowedValues, LocalizedEnumUtil.GetLocalizedCaption).
                Get(() => Element.DatabaseType).Set(v => Element.DatabaseType = v);

            // Editable takes a value computed once, when the controls are built, so it reflects
            // the database type at that moment.
            group.AddTextBox("URL".T()).
                Get(() => Element.DatabaseUrl).Set(v => Element.DatabaseUrl = v).
                Editable(Element.DatabaseType != DatabaseType.HSQLDB);

            // The caption is also fixed at build time: Oracle shows "Database SID", all other
            // types show "Database name".
            var dbName = Element.DatabaseType == DatabaseType.Oracle ? "Database SID" : "Database name";
            group.AddTextBox(dbName.T()).
                Get(() => Element.DatabaseName).Set(v => Element.DatabaseName = v).
                Validate(() =>
                {
                    // Only HSQLDB names are checked, against Configuration.DatabaseNameConfig;
                    // every other type accepts any name.
                    if (Element.DatabaseType == DatabaseType.HSQLDB)
                    {
                        Result result = NameUtil.IsValidName(Configuration.DatabaseNameConfig, Element.DatabaseName);
                        if (!result.Successful)
                            return Validation.BlockingError("The database name is not valid. ".T() + result.ErrorMessage);
                    }

                    return null;
                });

            // Integrated security applies only to MicrosoftSQLServer. For other types the getter
            // shows false, but the stored flag is left as it is.
            var enableIntegratedSecurity = Element.DatabaseType == DatabaseType.MicrosoftSQLServer;
            group.AddRadioButtonsBool("Use integrated security".T()).
                Get(() => enableIntegratedSecurity && Element.DatabaseUseIntegratedSecurity).
                Set(v => Element.DatabaseUseIntegratedSecurity = v).
                Editable(enableIntegratedSecurity).
                Width(150);

            // User name and password are locked for HSQLDB, and for SQL Server when integrated
            // security is on.
            var hideUserNameAndPassword = Element.DatabaseType == DatabaseType.HSQLDB ||
                                          enableIntegratedSecurity && Element.DatabaseUseIntegratedSecurity;

            group.AddTextBox("User name".T()).
                Get(() => Element.DatabaseUserName).Set(v => Element.DatabaseUserName = v).
                Editable(!hideUserNameAndPassword);

            databasePasswordFormPart.CollectControls(group, editable: !hideUserNameAndPassword);
        }

        private void CollectServerControls(IGroup group)
        {
            group.AddTextBox("Application root URL".T()).
                Get(() => Element.ApplicationRootUrl).Set(v => Element.ApplicationRootUrl = v).
                Validate(() =>
                {
                    // An absolute URI is required, so a relative value such as "/app" gives a
                    // blocking error.
                    return Uri.IsWellFormedUriString(Element.ApplicationRootUrl, UriKind.Absolute)
                        ? null
                        : Validation.BlockingError("The application root URL address must be a valid URI.".T());
                });

            // The spinner limits ports to the valid TCP range, 1 to 65535.
            group.AddNumericUpDown("Runtime port".T(), min: 1, max: 65535).
                Get(() => Element.RuntimePortNumber).
                Set(v =>
                {
                    // The old port is captured before the assignment so the suffix check below can
                    // match the previous value.
                    var oldPort = Element.RuntimePortNumber;
                    Element.RuntimePortNumber = v;

                    // Auto-update application root URL (if user did not specify a custom path)
                    if (Element.ApplicationRootUrl.EndsWith(":" + oldPort + "/"))
                    {
                        Element.ApplicationRootUrl = Element.ApplicationRootUrl.Substring(0, Element.ApplicationRootUrl.LastIndexOf(':')) + ":" + Element.RuntimePortNumber + "/";
                    }
                });

            group.AddRadioButtonsBool("Runtime port security".T(), 
                    "Open to current machine".T(), "Open to other machines".T()).
                Get(() => Element.RuntimePortOnlyLocal).
                Set(v => Element.RuntimePortOnlyLocal = v);

            group.AddNumericUpDown("Admin port".T(), min: 1, max: 65535).
                Get(() => Element.AdminPortNumber).Set(v => Element.AdminPortNumber = v);

            group.AddRadioButtonsBool("Admin port security".T(),
                    "Open to current machine".T(), "Open to other machines".T()).
                Get(() => Element.AdminPortOnlyLocal).
                Set(v => Element.AdminPortOnlyLocal = v);

            // True selects "Default". The value only goes to the field, not to Element.
            group.AddRadioButtonsBool("Java heap".T(), "Default".T(), "Custom".T()).
                Get(() => useDefaultJavaHeapSize).
                Set(v => useDefaultJavaHeapSize = v);
            // The limits are 64 to 65536 MB in steps of 16. Editability is fixed when the controls
            // are built.
            group.AddNumericUpDown("Maximum size (in MB)".T(), min: 64, max: 65536, stepSize: 16).
                Get(() => javaHeapSize).
                Set(v => javaHeapSize = v).
                Editable(!useDefaultJavaHeapSize);

            group.AddTextBox("Extra JVM parameters".T()).
                Get(() => Element.ExtraJvmParameters).
                Set(v => Element.ExtraJvmParameters = v);
        }
        
        private void CollectConstantValuesControls(IGroup group)
        {
            group.AddLabel("Here you can override the default value of specific constants for this configuration.".T());
            // The grid shows Element.ConstantValues directly, so create and delete act on the
            // configuration itself.
            group.AddGrid("Constant values", elements: () => Element.ConstantValues, initFunc: InitConstantValuesGrid).
                Resizable();
        }
        
        private void InitConstantValuesGrid(IEtoGridConfig<ConstantValue> config)
        {
            config.AddToolNewButton<ConstantValue>(CreateConstantValue);
            config.AddToolEditButton(s => EditConstantValue(false, s));
            config.AddToolDeleteButton<ConstantValue>(DeleteConstantValue);
            config.AddTextColumn("Constant".T(), 10, s => s.ConstantId.ToString()).Sort();
            // The displayed value is resolved through the secret manager with the value's own key.
            config.AddTextColumn("Value".T(), 10, s => s.Value.GetDisplayValue(secretManager, s.SecretManagerKey));
        }
        
        /// <summary>
        /// Returns null when the user cancels the selector, picks a constant that already has a
        /// value, or cancels the edit dialog. Only a confirmed value is added to
        /// Element.ConstantValues.
        /// </summary>
        private ConstantValue CreateConstantValue()
        {
            var constantResult = SelectConfigurationConstant(Element);
            if (!constantResult.HasValue)
                return null;
            
            var constant = constantResult.Value;

            // At most one override per constant identifier is allowed in a configuration.
            if (Element.ConstantValues.Any(v => v.ConstantId == constant.Identifier))
            {
                dialogs.Error("A value for constant '{0}' already exists.".T(constant.Identifier));
                return null;
            }

            var constantValue = new ConstantValue(Element, constant.Identifier)
            {
                Value = new SharedValue(null, constant.DefaultValue) // to trick the SecureString/Shared UI checkbox, if we edit the private setting directly it will be ignored
            };

            if (!EditConstantValue(true, constantValue))
                return null;

            Element.ConstantValues.Add(constantValue);
            return constantValue;
        }

        private static SelectorResult<Constant> SelectConfigurationConstant(IHasContext context)
        {
            return CommonSelectors.SelectDocument<Constant>(context, null, false, null, null);
        }

        private bool EditConstantValue(bool isNewConstantValue, ConstantValue constantValue)
        {
            var title = isNewConstantValue ? "New Constant Value".T() : "Edit Constant Value".T();
            var form = new ConstantValueForm(constantValue, title, this.secretManager);
            // The dialog runs through ShowEtoDialogInTransaction, and its boolean result tells the
            // callers whether the edit was confirmed.
            return dialogManager.ShowEtoDialogInTransaction(form, form.GetDocumentObject(), title.ToLower());
        }

        private void DeleteConstantValue(ConstantValue constantValue)
        {
            // The secret manager's entry for this value's key is set to null before the value
            // leaves the list.
            secretManager.SetValue(Element.GetProject(), constantValue.SecretManagerKey, null);
            Element.ConstantValues.Remove(constantValue);
        }

        private void CollectCustomSettingsControls(IGroup group)
        {
            group.AddLabel("These are custom configuration settings for the Runtime. Only use this functionality if you know exactly what you are doing. Wrong values can prevent the Runtime from starting.".T());
            // Reserved names are filtered out, so the "Headers" setting is only ever edited
            // through the Headers tab.
            group.AddGrid("Custom settings", elements: () => Element.CustomSettings.Where(setting => !reservedCustomSettings.Contains(setting.Name)), initFunc: InitCustomSettingsGrid).
                Resizable();
        }

        private void InitCustomSettingsGrid(IEtoGridConfig<CustomSetting> config)
        {
            config.AddToolNewButton<CustomSetting>(CreateCustomSetting);
            config.AddToolEditButton(s => EditCustomSetting("Edit Custom Setting".T(), s));
            config.AddToolDeleteButton<CustomSetting>(DeleteCustomSetting);

            config.AddTextColumn("Name".T(), 10, s => s.Name).Sort();
            config.AddTextColumn("Value".T(), 10, s => s.Value);
        }

        /// <summary>
        /// The new setting is added to Element.CustomSettings only when its dialog is confirmed;
        /// otherwise null is returned.
        /// </summary>
        private CustomSetting CreateCustomSetting()
        {
            var setting = new CustomSetting(Element);
            if (!EditCustomSetting("New Custom Setting".T(), setting))
                return null;

            Element.CustomSettings.Add(setting);
            return setting;
        }

        private bool EditCustomSetting(LocalizableString title, CustomSetting customSetting)
        {
            var form = new CustomSettingForm(customSetting, title, reservedCustomSettings);
            return dialogManager.ShowEtoDialogInTransaction(form, form.GetDocumentObject(), title.ToLower());
        }

        private void DeleteCustomSetting(CustomSetting customSetting)
        {
            Element.CustomSettings.Remove(customSetting);
        }

        private void CollectHeadersControls(IGroup group)
        {
            group.AddLabel("These are custom headers for the Runtime. Only use this functionality if you know exactly what you are doing.".T());
            // This grid is bound to the form-local runtimeHeaders list, not to Element.
            group.AddGrid(HEADERS_SETTING, elements: () => runtimeHeaders, initFunc: InitHeadersGrid).
                Resizable();
        }

        private void CollectTracingControls(IGroup group)
        {
            group.AddRadioButtonsBool("Enable Tracing".T()).
                Get(() => Element.Tracing.Enabled).
                Set(v => Element.Tracing.Enabled = v);

            // The endpoint and service name fields are built only if tracing was enabled when the
            // controls were built. Their getters use ?. even though the constructor already
            // guarantees Tracing is set.
            if(Element.Tracing.Enabled)
            {
                group.AddTextBox("Endpoint".T()).
                    Get(() => Element.Tracing?.Endpoint).
                    Set(v => Element.Tracing.Endpoint = v);
                group.AddTextBox("Service Name".T()).
                    Get(() => Element.Tracing?.ServiceName).
                    Set(v => Element.Tracing.ServiceName = v);
            }
        }

        private void InitHeadersGrid(IEtoGridConfig<RuntimeHeaderElement> config)
        {
            config.AddToolNewButton<RuntimeHeaderElement>(CreateHeader);
            config.AddToolEditButton<RuntimeHeaderElement>(s => EditHeader(false, s));
            config.AddToolDeleteButton<RuntimeHeaderElement>(DeleteHeader);

            config.AddTextColumn("Name".T(), 10, s => s.Name).Sort();
            config.AddTextColumn("Value".T(), 10, s => s.Value);
        }

        /// <summary>
        /// The header joins runtimeHeaders only after its dialog is confirmed; a cancel returns
        /// null.
        /// </summary>
        private RuntimeHeaderElement CreateHeader()
        {
            var header = new RuntimeHeaderElement();
            if (!EditHeader(true, header))
                return null;

            runtimeHeaders.Add(header);
            return header;
        }

        private bool EditHeader(bool isNewHeader, RuntimeHeaderElement header)
        {
            var title = isNewHeader ? "New Header".T() : "Edit Header".T();
            // The suggestion list leaves out names already used by other headers but keeps the
            // name being edited. Example: with headers A and B, editing B offers B but not A.
            var existingHeaders = runtimeHeaders.Select(h => h.Name).ToHashSet();
            var indexedHeaders = HeaderRepository.Headers.Where(headerInfo => !existingHeaders.Contains(headerInfo.Name) || headerInfo.Name == header.Name);

            // Copy header to avoid side effects from editing dialog if the user cancels.
            var clonedHeader = new RuntimeHeaderElement()
                {Name = header.Name, Value = header.Value};

            // The other headers, without the one being edited, are passed to the dialog along with
            // the suggestions.
            var form = new RuntimeHeaderForm(clonedHeader,
                runtimeHeaders.Except(new[] {header}),
                indexedHeaders,
                title);
            // ShowEtoDialog has no transaction, so the dialog edits the clone and the original
            // changes only on success.
            var isSuccessful = dialogManager.ShowEtoDialog(form);
            if (isSuccessful)
            {
                // Name and value are copied back only when the dialog reports success.
                header.Name = clonedHeader.Name;
                header.Value = clonedHeader.Value;
            }

            return isSuccessful;
        }

        private void DeleteHeader(RuntimeHeaderElement header)
        {
            runtimeHeaders.Remove(header);
        }

        /// <summary>
        /// Four cases keep the "Headers" setting in step with the list: no setting but headers
        /// creates it, a setting with headers overwrites its value, a setting with no headers
        /// removes it, and neither present changes nothing. Afterwards the heap is stored, with
        /// Default written as 0. The method always returns true.
        /// </summary>
        public override bool OnOKPressed()
        {
            var headerSetting = Element.CustomSettings.FirstOrDefault(setting => setting.Name == HEADERS_SETTING);
            if (headerSetting == null && runtimeHeaders.Count > 0)
            {
                headerSetting = new CustomSetting(Element)
                {
                    Name = HEADERS_SETTING,
                    Value = SerializeHeadersSetting(runtimeHeaders)
                };
                Element.CustomSettings.Add(headerSetting);
            }
            else if (headerSetting != null)
            {
                if (runtimeHeaders.Count > 0)
                {
                    headerSetting.Value = SerializeHeadersSetting(runtimeHeaders);
                }
                else
                {
                    Element.CustomSettings.Remove(headerSetting);
                }
            }

            Element.MaxJavaHeapSize = useDefaultJavaHeapSize ? 0 : javaHeapSize;
            return true;
        }

        private static List<RuntimeHeaderElement> DeserializeHeadersSetting(string value)
        {
            try
            {
                // The setting holds a JSON object of header name to value, such as {"X-A":"1"},
                // which becomes one element with Name "X-A" and Value "1".
                return JsonConvert.DeserializeObject<Dictionary<string, string>>(value)
                    .Select(h => new RuntimeHeaderElement()
                    {
                        Name = h.Key,
                        Value = h.Value,
                    }).ToList();
            }
            catch 
            {
                return new List<RuntimeHeaderElement>();
            }
        }

        private static string SerializeHeadersSetting(List<RuntimeHeaderElement> headers)
        {
            // ToDictionary throws if two headers share a name, so names must be unique when OK is
            // pressed. Example: one header X-A=1 serializes to {"X-A":"1"}.
            return JsonConvert.SerializeObject(headers.ToDictionary(h => h.Name, h => h.Value));
        }
    }
}
