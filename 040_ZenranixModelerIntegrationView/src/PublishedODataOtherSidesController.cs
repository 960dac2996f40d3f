/*
 * Collects associations across the given published resources whose other side is not yet published
 * and lists them in one question. If the user agrees it returns them; otherwise it returns an
 * empty list. The single-resource overload wraps its argument in an array and calls the collection
 * overload.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
    public static class PublishedODataOtherSidesController
    {
        public static List<DataAssociation> AskToSelectOtherSides(PublishedODataResource resource, IDialogs dialogs)
        {
            return AskToSelectOtherSides(new [] { resource }, dialogs);
        }

        public static List<DataAssociation> AskToSelectOtherSides(IEnumerable<PublishedODataResource> resources, IDialogs dialogs)
        {
            var missingAssociations = resources.SelectMany(resource => PublishedODataMemberFactory.MissingOtherSides(resource)).ToList();
            // When nothing is missing, the empty list is returned at once and no question is
            // asked.
            if (!missingAssociations.Any()) return missingAssociations;

            var sb = new StringBuilder();
            foreach (var missingAssociation in missingAssociations)
            {
                sb.AppendLine($" - {missingAssociation.AssociationId} (in resource {missingAssociation.EntityId})");
            }

            // The wording follows the count: one missing association gives the singular question,
            // two or more the plural.
            var message = missingAssociations.Count == 1
                ? "Would you like to publish the other side of this association as well?"
                : "Would you like to publish the other sides of these associations as well?";

            // TrimEnd drops the newline left by the last AppendLine, so the question does not end
            // with an empty line.
            if (!dialogs.AskQuestion(message + System.Environment.NewLine + sb.ToString().TrimEnd()))
                return new List<DataAssociation>();

            return missingAssociations;
        }
    }
}
