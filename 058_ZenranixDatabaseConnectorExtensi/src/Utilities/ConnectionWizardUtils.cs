/*
 * Helpers for the connection wizard dialog. Two of them set the dialog height according to the
 * current wizard step and whether an alert is shown. The third builds the translatable message
 * listing which constants a saved connection uses. That message always holds the JDBC string and
 * user name. It adds certificate or key-pair entries for PostgreSQL SSL and Snowflake key-pair
 * setups, adds the password unless key pairs replace it, and finally records its own entry count.
 * A missing constant is reported as its suffix marked not available, rather than being omitted.
 */
using Zenranix.DatabaseConnector.Extension.ModalDialog;
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;
using System.Collections.Generic;
using System.Linq;
using Zenranix.DatabaseConnector.Library;

namespace Zenranix.DatabaseConnector.Extension.Utilities
{
    public static class ConnectionWizardUtils
    {
        /// <summary>
        /// Height grows to make room for an alert. On the "connectionDetails" step, success gives
        /// 705 and failure gives 738. On any other step, success gives 745 and failure gives 770.
        /// </summary>
        public static void AdjustWizardHeightForAlertMessage(bool aIsSuccess, string aCurrentSelection, MxModalWebViewDialogViewModel aModalViewModel)
        {
            switch (aCurrentSelection)
            {
                case "connectionDetails" when aIsSuccess:
                    aModalViewModel.Height = 705;
                    break;
                case "connectionDetails":
                    aModalViewModel.Height = 738;
                    break;
                default:
                    {
                        if (aIsSuccess)
                        {
                            aModalViewModel.Height = 745;
                        }
                        else
                        {
                            aModalViewModel.Height = 770;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Alert-free heights are 665 on the "connectionDetails" step and 705 elsewhere; each is
        /// smaller than the matching alert heights.
        /// </summary>
        public static void AdjustWizardHeight(string aCurrentSelection, MxModalWebViewDialogViewModel aModalViewModel)
        {
            if (aCurrentSelection == "connectionDetails")
            {
                aModalViewModel.Height = 665;
            }
            else
            {
                aModalViewModel.Height = 705;
            }
        }

        /// <summary>
        /// The message code starts as "M017" and becomes "M018" for PostgreSQL SSL or "M019" for
        /// Snowflake key-pair, so the code matches the set of keys in MessageData.
        /// </summary>
        public static TranslationMessageDto GetConstantsSaveMessageForWizard(IDatabaseConnection aDatabaseDocument,
            DatabaseConfigurationDto aDatabaseConfigurationDTO)
        {
            var translationMessageDto = new TranslationMessageDto
            {
                MessageCode = "M017"
            };
            // Each entry is the constant's name, or "<suffix> (Not Available)" when no name can be
            // read.
            var jdbcValue = GetConstantAvailableStatus(aDatabaseDocument.ConnectionString, "DBSource");
            translationMessageDto.MessageData.Add("jdbcString", jdbcValue);
            var username = GetConstantAvailableStatus(aDatabaseDocument.UserName, "DBUsername");
            translationMessageDto.MessageData.Add("userName", username);

            var additionalProperties = aDatabaseDocument.GetAdditionalProperties();
            var isPasswordRequired = true;
            // Database types other than PostgreSQL and Snowflake keep only the common entries plus
            // the password.
            switch (aDatabaseConfigurationDTO.DatabaseType)
            {
                case Library.Enums.DatabaseTypes.PostgreSQL:
                {
                    // The SSL branch needs the AuthenticationMethod entry to be present with
                    // exactly "SSL_AUTHENTICATION". A missing entry or a null property skips the
                    // branch through the null-conditional check.
                    if (aDatabaseConfigurationDTO.AdditionalConnectionProperties.TryGetValue("AuthenticationMethod",
                            out var properties) &&
                        properties?.Value == "SSL_AUTHENTICATION")
                    {
                        var sslAuthenticationCertificateId =
                            GetAdditionalPropertyConstant(additionalProperties, "ClientCertificateIdentifier");
                        var certificateId = GetConstantAvailableStatus(sslAuthenticationCertificateId,
                            "ClientCertificateIdentifier");
                        translationMessageDto.MessageData.Add("certificateId", certificateId);
                        translationMessageDto.MessageCode = "M018";
                    }

                    break;
                }
                case Library.Enums.DatabaseTypes.Snowflake:
                {
                    if (ConnectionStringParameters.IsKeyPairAuthentication(aDatabaseConfigurationDTO
                            .AdditionalConnectionProperties))
                    {
                        // Key-pair authentication replaces the password, so the password entry is
                        // suppressed and the private key and passphrase entries take its place.
                        isPasswordRequired = false;
                        var privateKeyConstant = GetAdditionalPropertyConstant(additionalProperties, "PrivateKey");
                        var passphraseConstant = GetAdditionalPropertyConstant(additionalProperties, "Passphrase");
                        var privateKey = GetConstantAvailableStatus(privateKeyConstant, "PrivateKey");
                        var passphrase = GetConstantAvailableStatus(passphraseConstant, "Passphrase");
                        translationMessageDto.MessageData.Add("privateKey", privateKey);
                        translationMessageDto.MessageData.Add("passphrase", passphrase);
                        translationMessageDto.MessageCode = "M019";
                    }

                    break;
                }
            }

            if (isPasswordRequired)
            {
                var password = GetConstantAvailableStatus(aDatabaseDocument.Password, "DBPassword");
                translationMessageDto.MessageData.Add("password", password);
            }


            // The count is read before it is added, so it excludes itself. A default setup gives
            // "3" (jdbcString, userName, password). PostgreSQL SSL gives "4" with certificateId.
            // Snowflake key-pair gives "4" with privateKey and passphrase and no password.
            translationMessageDto.MessageData.Add("count", translationMessageDto.MessageData.Count.ToString());

            return translationMessageDto;
        }

        /// <summary>
        /// Turns a constant reference into display text, falling back to the given suffix marked as
        /// not available when the name lookup yields null.
        /// </summary>
        private static string GetConstantAvailableStatus(IQualifiedName<StudioPro.ExtensionsAPI.Model.Constants.IConstant> aConstant,
            string aDefaultConstantSuffix)
        {
            var constantName = Documents.MxReadDocument.GetConstantName(aConstant);
            var constant = constantName ?? $"{aDefaultConstantSuffix} (Not Available)";
            return constant;
        }

        /// <summary>
        /// Finds the additional property with the given key and returns the constant reference held
        /// in its value.
        /// </summary>
        private static IQualifiedName<StudioPro.ExtensionsAPI.Model.Constants.IConstant> GetAdditionalPropertyConstant(
            IReadOnlyList<IAdditionalProperty> aAdditionalProperties, string aKey)
        {
            return ((IValueAsConstant)aAdditionalProperties.FirstOrDefault(property =>
                property.Key.Equals(aKey))!.Value).Value;
        }
    }
}
