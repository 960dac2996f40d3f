/*
 * Writes a default value for a connection-related constant into the app's active local run
 * configuration. The constructor captures the model and its active configuration once.
 * AddConstantToActiveConfiguration finds the constant, then inside one model transaction either
 * creates a new constant value or updates the existing one. Shared values hold the text directly,
 * while private values store it through the secret manager service under the constant value's key.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using Zenranix.DatabaseConnector.Extension.Utilities;
using Zenranix.DatabaseConnector.Library.Exceptions;
using static Zenranix.DatabaseConnector.Services.StudioProServices;
using static Zenranix.DatabaseConnector.Services.UI.StudioProUiServices;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.Constants;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;
using Zenranix.StudioPro.ExtensionsAPI.Model.Settings;
using Zenranix.StudioPro.ExtensionsAPI.Services;

namespace Zenranix.DatabaseConnector.Extension.Configuration
{
    public class MxAppActiveConfiguration
    {
        private readonly IModel Model;
        private readonly IConfiguration ActiveConfiguration;
        private readonly IDatabaseConnection DatabaseConnectionDocument;
        private readonly string ModuleName;

        public MxAppActiveConfiguration(IDatabaseConnection aDatabaseConnectionDocument, string aModuleName)
        {
            Model = ExtensionState.GetInstance.Model;
            // The active configuration is fetched here and reused by every later call on this
            // instance.
            ActiveConfiguration = LocalRunConfigurationsService.GetActiveConfiguration(ExtensionState.GetInstance.Model);
            DatabaseConnectionDocument = aDatabaseConnectionDocument;
            ModuleName = aModuleName;
        }

        public void AddConstantToActiveConfiguration(string aConstantSuffix, string aDefaultValue, bool isPrivateValue)
        {
            // The constant is resolved from the module, a name suffix and the connection document;
            // when none is found, error E009 is thrown before any transaction starts.
            IConstant constant = ConstantDocument.GetConstant(
                                    ModelUtils.GetModule(Model, ModuleName),
                                    aConstantSuffix,
                                    DatabaseConnectionDocument);
            if (constant == null)
            {
                throw new MxCreateConstantException("E009");
            }
            var constantFullName = constant.QualifiedName.FullName;
            // Existing values are matched by the constant's full qualified name, and the first
            // match is taken.
            IConstantValue activeConfigurationconstantValue = ActiveConfiguration
                                                                .GetConstantValues()
                                                                .FirstOrDefault(constantValue => constantValue.Constant.FullName.Equals(constantFullName));
            using (var transaction = Model.StartTransaction("Started"))
            {
                if (activeConfigurationconstantValue == null)
                {
                    activeConfigurationconstantValue = Model.Create<IConstantValue>();
                    activeConfigurationconstantValue.Constant = constant.QualifiedName;
                    // A private value is created by default and is replaced by a shared one
                    // carrying the default text when isPrivateValue is false.
                    ISharedOrPrivateValue constantValue = Model.Create<IPrivateValue>();
                    if (!isPrivateValue)
                    {
                        constantValue = Model.Create<ISharedValue>();
                        ((ISharedValue)constantValue).Value = aDefaultValue;
                    }
                    activeConfigurationconstantValue.SharedOrPrivateValue = constantValue;
                    ActiveConfiguration.AddConstantValue(activeConfigurationconstantValue);
                    // The secret is written only after the constant value has been added to the
                    // configuration, using that value's SecretManagerKey.
                    if (isPrivateValue)
                    {
                        SetPrivateConstantValue(aDefaultValue, activeConfigurationconstantValue.SecretManagerKey);
                    }
                }
                else
                {
                    // For an existing value, its current kind decides the path and isPrivateValue
                    // is ignored, so a shared value stays shared.
                    if (activeConfigurationconstantValue.SharedOrPrivateValue is IPrivateValue)
                    {
                        SetPrivateConstantValue(aDefaultValue, activeConfigurationconstantValue.SecretManagerKey);
                    }
                    else
                    {
                        ((ISharedValue)activeConfigurationconstantValue.SharedOrPrivateValue).Value = aDefaultValue;
                    }
                }
                // Nothing is committed to the model until this point; an exception thrown earlier
                // leaves the transaction uncommitted when the using block disposes it.
                transaction.Commit();
            }
        }

        private void SetPrivateConstantValue(string aValue, SecretManagerKey aKey)
        {
            // The plain text is copied into a SecureString one character at a time before it is
            // handed to the secret manager service.
            SecureString value = new SecureString();
            aValue.ToList().ForEach(c => value.AppendChar(c));
            SecretManagerService.SetValue(Model, aKey, value);
            value.Dispose();
        }

        public static string GetValueFromSecureString(SecureString aSecureString)
        {
            // Null yields an empty string. Otherwise the text is copied to unmanaged memory and
            // read back as a managed string, and the unmanaged copy is zeroed and freed in the
            // finally block.
            if (aSecureString == null)
            {
                return string.Empty;
            }
            IntPtr pointer = IntPtr.Zero;
            try
            {
                pointer = Marshal.SecureStringToGlobalAllocUnicode(aSecureString);
                return Marshal.PtrToStringUni(pointer);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(pointer);
            }
        }
    }
}
