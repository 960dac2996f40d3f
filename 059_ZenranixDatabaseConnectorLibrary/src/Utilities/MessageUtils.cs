/*
 * Joins the non-blank arguments with a comma and a space, so (E034, null, MySQL) becomes E034,
 * MySQL.
 */
using System.Linq;

namespace Zenranix.DatabaseConnector.Library.Utilities
{
    public class MessageUtils
    {
        public static string JoinWithComma(params object[] args)
        {
            return string.Join(", ", args.Where(arg => arg != null && !string.IsNullOrWhiteSpace(arg.ToString()))
                .Select(arg => arg.ToString()));
        }
    }
}
