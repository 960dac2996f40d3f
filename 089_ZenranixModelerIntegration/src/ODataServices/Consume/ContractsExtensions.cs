/*
 * Picks a service's metadata from its API contracts. The first contract typed "CSDL" supplies a
 * primary document whose contents become the expanded metadata. Its non-primary documents become
 * includes, and each missing piece returns a failure with a message.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.IntegrationOverview.ApiSearchResults;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.ODataServices.Consume;

public static class ContractsExtensions
{
    public static Result<(string ExpandMetadata, List<string> Includes)> GetMetadata(this IEnumerable<Contract>? @this)
    {
        // A null contract list fails the same way as an empty one. The type must match "CSDL"
        // exactly.
        var contract = @this?.FirstOrDefault(c => c.Type == "CSDL");
        if (contract == null)
        {
            return Result.Failure<(string, List<string>)>("Could not find a contract with type 'CSDL'.");
        }

        // Only the first primary document is used. A primary document with null contents also
        // fails here.
        var primaryDocument = contract.Documents.FirstOrDefault(d => d.IsPrimary())?.Contents;
        if (primaryDocument == null)
        {
            return Result.Failure<(string, List<string>)>("Could not find a primary document.");
        }

        // Includes keep document order. Because every primary is excluded, a second primary
        // document ends up neither main nor included.
        var includes = contract.Documents.Where(d => !d.IsPrimary()).Select(i => i.Contents).ToList();
        return (ExpandMetadata: primaryDocument, Includes: includes);
    }
}
