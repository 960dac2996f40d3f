/*
 * Turns a concrete association name into a reusable naming pattern by finding the parent and child
 * entity names inside it and replacing them with {0} and {1}. GetPattern builds a regex from the
 * two names and splits the association name into a parent part, a child part and an optional
 * numeric suffix. It then rewrites each part with ReplaceEntityName.
 */
using System.Text.RegularExpressions;

namespace Zenranix.Modeler.DomainModels
{
  public static class NamePatternDetector
  {
    private const string PARENT_GROUP = "parentGroup";
    private const string CHILD_GROUP = "childGroup";
    private const string SUFFIX_GROUP = "suffixGroup";
    private const string IDENTIFIER = "[a-zA-Z0-9_]*";
    private const string NUMBER_SUFFIX = "(?:_\\d+)?";

    public static string GetPattern(string associationName, string parentName, string childName)
    {
      // Example: "Order_Customer" with parent "Order" and child "Customer" gives "{0}_{1}",
      // "MyOrder_Customer" gives "My{0}_{1}", and "Order_Customer_2" gives "{0}_{1}_2". A name
      // that does not match returns an empty string.
      Match match = Regex.Match(associationName, GetNamePatternRegEx(parentName, childName));
      if (!match.Success)
        return "";
      string parentPart = match.Groups["parentGroup"].Value;
      string childPart = match.Groups["childGroup"].Value;
      string suffix = match.Groups["suffixGroup"].Value;
      string parentPattern = NamePatternDetector.ReplaceEntityName(parentPart, parentName, "{0}");
      string childPattern = NamePatternDetector.ReplaceEntityName(childPart, childName, "{1}");
      return parentPattern + "_" + childPattern + suffix;
    }

    private static string GetNamePatternRegEx(string parentName, string childName)
    {
      // The names are inserted into the pattern as given and matched case-insensitively, and each
      // part may carry extra identifier characters around its name.
      return "^(?<parentGroup>[a-zA-Z0-9_]*(?:(?i)" + parentName + ")[a-zA-Z0-9_]*)_(?<childGroup>[a-zA-Z0-9_]*(?:(?i)" + childName + ")[a-zA-Z0-9_]*)(?<suffixGroup>(?:_\\d+)?)$";
    }

    private static string ReplaceEntityName(string namePart, string entityName, string newText)
    {
      return Regex.Replace(namePart, "((?i)" + entityName + ")", newText);
    }
  }
}
