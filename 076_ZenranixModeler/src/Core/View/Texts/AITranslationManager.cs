/*
 * Requests machine translations of a list of texts from the pro service, for a source and a
 * destination language code. GetAITranslationsAsync sends an analytics event, delegates to
 * DoGetAITranslationsAsync and logs the outcome. DoGetAITranslationsAsync runs a fixed chain of
 * checks before asking the connector for translations: the user is signed in, the list is not
 * empty, both codes are non-empty, and both codes are in the service's supported-language list.
 * Validation failures and exceptions from either connector call are returned as a failed Result.
 * GetLanguageDescription turns codes into readable names for the unsupported-language messages.
 */
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Core.View.Texts.AnalyticsEvents;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.ProServiceConnector;
using Zenranix.Modeler.ProServiceConnector.Translator;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.UserManagement;

namespace Zenranix.Modeler.Core.View.Texts
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    [Service]
    internal class AITranslationManager : IAITranslationManager
    {
        private readonly IProjectManager projectManager;
        private readonly ISignInManager signInManager;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IProServiceConnector proServiceConnector;
        private readonly ILogger logger;
        private readonly IAnalyticsEventManager analyticsEventManager;

        public AITranslationManager(
            ILogManager logManager,
            IProjectManager projectManager,
            ISignInManager signInManager,
            IModelerSettingsManager modelerSettingsManager,
            IProServiceConnector proServiceConnector,
            IAnalyticsEventManager analyticsEventManager)
        {
            this.projectManager = projectManager;
            this.signInManager = signInManager;
            this.modelerSettingsManager = modelerSettingsManager;
            this.proServiceConnector = proServiceConnector;
            this.analyticsEventManager = analyticsEventManager;
            this.logger = logManager.GetCurrentClassLogger();
        }

        public async Task<Result<IEnumerable<Translation>>> GetAITranslationsAsync(
            string sourceCode, string destinationCode, IEnumerable<Translation> translations)
        {
            // The event is passed as a factory, so the event object is built only if the analytics
            // manager invokes it. It is sent before any validation, so requests that fail
            // afterwards are counted too.
            analyticsEventManager.SendEvent(() => new TranslationTriggeredAnalyticsEvent(sourceCode, destinationCode));
            
            logger.Info("Requesting AI generated translations");
            // translations?.ToList() keeps null as null, so a missing list reaches the null check
            // in DoGetAITranslationsAsync instead of throwing here, and that method gets a List it
            // can test with Count.
            var result = await DoGetAITranslationsAsync(sourceCode, destinationCode, translations?.ToList())
                .ConfigureAwait(false);
            
            if (result.Failed)
            {
                // Failures that carry an exception are logged as errors together with the
                // exception. Validation failures, such as not being signed in, carry none and are
                // logged only at info level.
                if (result.Exception != null)
                {
                    logger.ErrorException(result.ErrorMessage.OriginalValue, result.Exception);
                }
                else
                {
                    logger.Info(result.ErrorMessage.OriginalValue);
                }
            }

            if (result.Successful)
            {
                logger.Info("AI Generated translations completed successfully.");
            }

            return result;
        }

        private async Task<Result<IEnumerable<Translation>>> DoGetAITranslationsAsync(
            string sourceCode, string destinationCode, List<Translation> translations)
        {
            // The checks run in this order and the first one that fails decides the message. For
            // example, a signed-out user with an empty list gets the sign-in message, and the
            // service is contacted only after all local checks pass.
            if (!this.signInManager.IsUserSignedIn)
            {
                return Result.Failure<IEnumerable<Translation>>("You're not signed in. Please sign in to use this feature...");
            }

            if (translations == null || translations.Count == 0)
            {
                return Result.Failure<IEnumerable<Translation>>("There are no untranslated texts to be translated.");
            }

            if (string.IsNullOrEmpty(sourceCode) || string.IsNullOrEmpty(destinationCode))
            {
                return Result.Failure<IEnumerable<Translation>>("The source or/and destination languages are invalid.");
            }

            List<Language> supportedLanguages;
            try
            {
                // The supported-language list is fetched again from the connector on every call.
                supportedLanguages = (await this.proServiceConnector.GetSupportedLanguagesAsync()
                    .ConfigureAwait(false)).ToList();
            }
            catch (AggregateException exc)
            {
                // Flatten merges nested AggregateExceptions into one level, so the failure holds
                // the inner causes directly.
                return Result.Failure<IEnumerable<Translation>>(exc.Flatten(), "An error occurred while retrieving the supported languages.");
            }
            catch (Exception exc)
            {
                return Result.Failure<IEnumerable<Translation>>(exc, "An error occurred while retrieving the supported languages.");
            }

            var isSourceLanguageSupported = supportedLanguages.Exists(language => language.Code == sourceCode);
            var isDestinationLanguageSupported = supportedLanguages.Exists(language => language.Code == destinationCode);

            // When both codes are missing from the list, one combined message names both languages
            // instead of reporting only the source.
            if (!isSourceLanguageSupported && !isDestinationLanguageSupported)
            {
                return Result.Failure<IEnumerable<Translation>>(
                    "The source ({0}) and destination ({1}) languages are not supported.",
                    GetLanguageDescription(sourceCode),
                    GetLanguageDescription(destinationCode));
            }

            if (!isSourceLanguageSupported)
            {
                return Result.Failure<IEnumerable<Translation>>(
                    "The source language ({0}) is not supported.", GetLanguageDescription(sourceCode));
            }

            if (!isDestinationLanguageSupported)
            {
                return Result.Failure<IEnumerable<Translation>>(
                    "The destination language ({0}) is not supported.", GetLanguageDescription(destinationCode));
            }

            IEnumerable<Translation> aiTranslations;
            try
            {
                // All arguments, including the project ID and the analytics setting, are evaluated
                // inside the try, so an exception while reading them also becomes a failed Result.
                // Each Language carries only its code.
                aiTranslations = await this.proServiceConnector.GetTranslationsAsync(
                    this.projectManager.Project.ID.ToString(),
                    new Language
                    {
                        Code = sourceCode,
                    },
                    new Language
                    {
                        Code = destinationCode,
                    },
                    translations,
                    this.modelerSettingsManager.Settings.SendAnalyticsEvents);
            }
            catch (AggregateException exc)
            {
                return Result.Failure<IEnumerable<Translation>>(exc.Flatten(), "An error occurred while getting translations.");
            }
            catch (Exception exc)
            {
                return Result.Failure<IEnumerable<Translation>>(exc, "An error occurred while getting translations.");
            }

            return Result.Success(aiTranslations);
        }

        /// <summary>
        /// Falls back to the raw code when FromCode finds no language or no description, so an
        /// unknown code "xx" appears as "xx" in the message.
        /// </summary>
        private static string GetLanguageDescription(string code)
        {
            var language = Zenranix.Modeler.Settings.Language.FromCode(code);
            return language?.Description ?? code;
        }
    }
}
