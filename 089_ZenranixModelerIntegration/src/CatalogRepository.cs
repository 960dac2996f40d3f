/*
 * Gives access to a remote catalog over the network: searching for entities and fetching service
 * details. Both requests send a bearer token from the sign-in manager and a user agent carrying
 * the modeler version. JSON responses are deserialized with Newtonsoft.Json, using camel-case
 * property names for search results and default settings for service details. Errors are logged
 * and returned as failed Results instead of being thrown. Sign-in and sign-out raise
 * PropertyChanged for CatalogIsActive so that listeners can update.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Security;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.Catalog;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
    [Service]
    public class CatalogRepository : ICatalog, IConnectorData, INotifyPropertyChanged
    {
        private readonly INetwork network;
        private readonly ISignInManager signInManager;
        private readonly string customCatalogLocation;

        public CatalogRepository([NotNull] INetwork network, [NotNull] ISignInManager signInManager, [NotNull] IntegrationFeatureFlags flags)
        {
            this.network = network;
            this.signInManager = signInManager;
            customCatalogLocation = flags.CustomCatalogLocation;
            
            signInManager.UserSignedIn += UserSignedIn;
            signInManager.UserSignedOut += UserSignedOut;
        }

        /// <summary>
        /// True only when a custom catalog location is configured and a user is signed in.
        /// </summary>
        public bool CatalogIsActive => !string.IsNullOrEmpty(customCatalogLocation) && signInManager.IsUserSignedIn;

        private static string UserAgent => "Zenranix Studio Pro " + Main.ModelerVersion.GetVersionText();

        /// <summary>
        /// Built anew on every access, so each request carries the access token that is current at
        /// that moment.
        /// </summary>
        private IEnumerable<(string, string)> Headers => new List<(string, string)> { ("Authorization", "Bearer " + signInManager.RetrieveAccessToken().ValueOrDefault().ToUnsecuredString()) };

        private const string FAILURE_UNAVAILABLE = "The catalog appears to be unavailable";
        private const string FAILURE_INVALID_LOCATION = "Invalid catalog location specified";
        private const string FAILURE_OTHER = "The catalog can't be reached";
        private const string DataType = "Entity";

        /// <summary>
        /// Logs at error level when that level is enabled, then returns a failed Result with the
        /// same message. The overload below does the same for a problem description.
        /// </summary>
        private static Result<T> Fail<T>(string message, Exception exception = null)
        {
            if (logger.IsErrorEnabled) logger.Log(LogLevel.Error, message, exception);
            return Result.Failure<T>(message);
        }
        
        private static Result<T> Fail<T>(ProblemDescription problemDescription, Exception exception = null)
        {
            if (logger.IsErrorEnabled) logger.Log(LogLevel.Error, problemDescription.Message, exception);
            return Result.Failure<T>(problemDescription);
        }

        /// <summary>
        /// Sign-in raises a notification only if the catalog is then active, which also requires a
        /// configured location. Sign-out always raises one because the catalog can no longer be
        /// active.
        /// </summary>
        private void UserSignedIn()
        {
            if (CatalogIsActive)
            {
                OnPropertyChanged(nameof(CatalogIsActive));
            }
        }

        private void UserSignedOut()
        {
            OnPropertyChanged(nameof(CatalogIsActive));
        }

        /// <summary>
        /// A null or empty query returns an empty successful result without any network call. A
        /// null stream or a null deserialized body counts as unavailable. A UriFormatException,
        /// such as a malformed custom location, gives the invalid-location message, and any other
        /// exception gives the generic one.
        /// </summary>
        public Result<Catalog.SearchResult> Search(string query)
        {
            if (string.IsNullOrEmpty(query))
            {
                return Result.Success(SearchResult.Empty());
            }
            
            try
            {
                var uri = CreateSearchUri(query);
                using (var stream = network.Request(uri, UserAgent, Headers).GetResponseStream())
                {
                    if (stream == null) return Fail<SearchResult>(FAILURE_UNAVAILABLE);

                    var response = ReadSearchResults(stream);

                    return response == null ? Fail<SearchResult>(FAILURE_UNAVAILABLE) : Result.Success(response);
                }
            }
            catch (UriFormatException formatException)
            {
                return Fail<SearchResult>(FAILURE_INVALID_LOCATION, formatException);
            }
            catch (Exception exception)
            {
                return Fail<SearchResult>(FAILURE_OTHER, exception);
            }
        }
        
        private Uri CreateSearchUri(string query)
        {
            var ub = new UriBuilder(customCatalogLocation);
            ub.Path = ub.Path.EnsureEndsWith("/") + "data";

            // Both values are URL-encoded. The contract types restrict results to OData 3.0 and
            // OData 4.0 XML services.
            var parameters = $"dataType={WebUtility.UrlEncode(DataType)}&query={WebUtility.UrlEncode(query)}&contractType=OData_3_0,OData_4_0_Xml";
            if (string.IsNullOrEmpty(ub.Query))
            {
                ub.Query = parameters;
            }
            else
            {
                ub.Query = ub.Query + "&" + parameters;
            }
            return ub.Uri;
        }

        private static SearchResult ReadSearchResults(Stream stream)
        {
            using (var sr = new StreamReader(stream))
            using (var reader = new JsonTextReader(sr))
            {
                return JsonSerializer.Create(new JsonSerializerSettings
                       {
                           ContractResolver = new CamelCasePropertyNamesContractResolver()
                       })
                       .Deserialize<SearchResult>(reader);
            }
        }

        /// <summary>
        /// The URL is used exactly as given. An invalid URL throws in the Uri constructor and ends
        /// in the generic failure, not the invalid-location message that Search uses.
        /// </summary>
        public Result<ServiceDetails> GetServiceDetails(string url)
        {
            try
            {
                var uri = new Uri(url);
                using (var stream = network.Request(uri, UserAgent, Headers).GetResponseStream())
                {
                    if (stream == null) return Fail<ServiceDetails>(ProblemDescriptions.CE6529__CATALOG_APPEARS_TO_BE_UNAVAILABLE);

                    var response = ReadServiceDetails(stream);

                    return response == null ? Fail<ServiceDetails>(ProblemDescriptions.CE6529__CATALOG_APPEARS_TO_BE_UNAVAILABLE) : Result.Success(response);
                }
            }
            catch (Exception exception)
            {
                return Fail<ServiceDetails>(FAILURE_OTHER, exception);
            }
        }
        
        private static ServiceDetails ReadServiceDetails(Stream stream)
        {
            using (var sr = new StreamReader(stream))
            using (var reader = new JsonTextReader(sr))
            {
                return JsonSerializer.Create().Deserialize<ServiceDetails>(reader);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private static readonly Utility.Logging.ILogger logger = LogManager.GetCurrentClassLogger();
    }
}
