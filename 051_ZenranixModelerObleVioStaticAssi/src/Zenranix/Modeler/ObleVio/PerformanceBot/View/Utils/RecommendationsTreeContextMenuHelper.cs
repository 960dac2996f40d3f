/*
 * Builds context-menu labels for recommendation locations. MakeHasDuplicatesDictionary marks which
 * location texts repeat. For those, GetMenuText uses the longer GetLocationText form, which adds
 * the action's variable and the containing document. Every label is capped at 100 characters.
 */
namespace Zenranix.Modeler.ObleVio.PerformanceBot.View.Utils
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.DomainModels;
    using Zenranix.Modeler.Microflows;

    public static class RecommendationsTreeContextMenuHelper
    {
        private const int MAX_MENU_LENGTH = 100;
        private const int MAX_LOCATION_TEXT_LENGTH = 40;
        private const string GO_TO_CAUSE = "Go to cause: ";

        /// <summary>
        /// Maps each distinct ToString text to whether two or more locations share it: texts A, A,
        /// B give A true and B false.
        /// </summary>
        public static Dictionary<string, bool> MakeHasDuplicatesDictionary(IEnumerable<ILocation> locations)
        {
            IEnumerable<Tuple<string, int>> groupByMessage = locations.GroupBy(location => location.ToString())
                .Select(group => Tuple.Create(group.Key, group.Count()));
            
            return groupByMessage.ToDictionary(tuple => tuple.Item1, tuple => tuple.Item2 > 1);
        }

        public static string GetLocationText(ILocation location, int locationTextLength)
        {
            var locationText = location.ToString();

            // Non-document locations, attributes and entities return their full text, with no
            // truncation or document suffix.
            if (!(location is DocumentLocation documentLocation) || 
                documentLocation.Object is Attr || 
                documentLocation.Object is Entity)
            {
                return locationText;
            }

            var documentName = location.GetDocumentText();
            var locationToString = location.ToString().TruncateWithEllipsisAndKeepQuotes(locationTextLength);
            
            if (documentLocation.Object is ActionActivity actionActivity &&
                !string.IsNullOrWhiteSpace(actionActivity.Variable?.Name))
            {
                locationToString = $"{locationToString} ({actionActivity.Variable.Name})";
            }
            
            // The containing document's name is added only when the object is not the document
            // itself.
            return documentLocation.Object != documentLocation.Document
                ? $"{locationToString} in {documentName}"
                : locationToString;
        }

        public static string GetMenuText(ILocation location, bool hasDuplicates, bool isCauseLocation)
        {
            // The cause prefix is added before truncating, so it counts toward the 100-character
            // cap.
            return $"{(isCauseLocation ? GO_TO_CAUSE : string.Empty) + (hasDuplicates ? GetLocationText(location, MAX_LOCATION_TEXT_LENGTH) : location.ToString())}".TruncateWithEllipsisAndKeepQuotes(MAX_MENU_LENGTH);
        }
    }
}
