/*
 * Pairs the details of where a search ran with the APIs it found and a MoreId string. Unlike the
 * other result types, it has no JSON extension dictionary.
 */
using JetBrains.Annotations;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Zenranix.Common;

namespace Zenranix.Modeler.IntegrationOverview.ApiSearchResults
{
    [PublicAPI]
    public class ApiSearchResult
    {
        private ApiSearchResultDetails details;
        private ICollection<Api> apis;

        public ApiSearchResult(ApiSearchResultDetails details)
        {
            this.details = details;
        }

        public string MoreId { get; init; }

        public ApiSearchResultDetails Details => details;

        [UsedImplicitly]
        public ICollection<Api> Apis
        {
            // The collection is created empty on first read, so the getter never returns null,
            // even after init assigned null.
            get => apis ??= new Collection<Api>();
            init => apis = value;
        }
    }
}
