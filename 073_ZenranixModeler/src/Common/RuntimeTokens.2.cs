/*
 * Recognises and validates runtime tokens written as [%Name%]: the current user, the current
 * object, the current date and time, the BeginOf/EndOf date boundaries, the *Length time spans and
 * user roles. ParseTokenExpression splits an expression on whitespace and classifies each operand
 * with CheckTokenType. It accepts only a DateTime on the left combined with a TimeSpan on the
 * right through + or -, optionally scaled by an integer multiplier, and maps the resulting token
 * type to a DataType. The BeginOf/EndOf list is built once in the static constructor and stores
 * bare names, so callers compare names without brackets against it.
 */
using System.Collections.Generic;
using System.Linq;

using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common
{
  public static class RuntimeTokens
  {
    public static readonly string CURRENT_USER_TOKEN = "CurrentUser";
    public static readonly string CURRENT_OBJECT_TOKEN = "CurrentObject";
    public static readonly string CURRENT_DATE_TIME_TOKEN = "CurrentDateTime";
    public static readonly string CURRENT_DATE_TIME_TOKEN_EXPRESSION = ToTokenExpression(CURRENT_DATE_TIME_TOKEN);

    /// <summary>
    /// Filled by the static constructor with bare names, without [% %], and returned by reference
    /// from GetBeginEndTokens.
    /// </summary>
    private static readonly List<string> BEGIN_END_TOKENS = new List<string>();

    static RuntimeTokens()
    {
      // Produces 2 × 6 × 2 = 24 names, for example BeginOfCurrentDay followed by
      // BeginOfCurrentDayUTC, with the End variants after all the Begin ones.
      List<string> beginEnd = new List<string> {"Begin", "End"};
      List<string> units = new List<string> {"Minute", "Hour", "Day", "Week", "Month", "Year"};
      foreach (string be in beginEnd)
      {
        foreach (string unit in units)
        {
          var token = $"{be}OfCurrent{unit}";
          BEGIN_END_TOKENS.Add(token);
          BEGIN_END_TOKENS.Add(token + "UTC");
        }
      }
    }

    public static List<string> GetBeginEndTokens()
    {
      return BEGIN_END_TOKENS;
    }

    public static bool IsTokenExpression(string text)
    {
      return text.StartsWith("[%") && text.EndsWith("%]");
    }

    public static string ToTokenExpression(this string text)
    {
      return "[%" + text + "%]";
    }

    /// <summary>
    /// Drops the first two and the last two characters, so it expects text shaped like
    /// ToTokenExpression output; "[%CurrentUser%]" gives "CurrentUser".
    /// </summary>
    public static string FromTokenExpression(this string text)
    {
      return text.Substring(2, text.Length - 4);
    }

    /// <summary>
    /// Parses a token expression.
    /// </summary>
    /// <param name="text">The text to parse</param>
    /// <param name="reason">Will refer to the reason when parsing the token expression has failed.</param>
    /// <param name="dataType">The DataType as result of parsing the token expression.</param>
    /// <returns>Is valid expression or not.</returns>
    public static bool ParseTokenExpression(string text, out string reason, out DataType dataType)
    {
      reason = "";
      dataType = DataType.Unknown;

      RuntimeTokenType tokenType;
      // A null separator splits on whitespace and empty entries are removed, so operators and the
      // multiplier must be separated from the tokens by spaces.
      // "[%CurrentDateTime%]-[%DayLength%]" is read as one unknown token and fails.
      string[] tokens = text.Split(null as char[], System.StringSplitOptions.RemoveEmptyEntries);
      switch (tokens.Length)
      {
        // A lone token of any known type passes here; a TimeSpan on its own, such as
        // [%DayLength%], still fails in the type switch below.
        case 1:
          // Check for runtime tokens.
          if (!CheckTokenType(tokens[0], out tokenType, ref reason))
            return false;
          break;

        // Form: DateTime operator TimeSpan; for example, "[%CurrentDateTime%] + [%DayLength%]"
        // gives DateTime.
        case 3:
          // Check the left token.
          RuntimeTokenType tokenType1;
          if (!CheckTokenType(tokens[0], out tokenType1, ref reason))
            return false;

          // Check the right token.
          RuntimeTokenType tokenType2;
          if (!CheckTokenType(tokens[2], out tokenType2, ref reason))
            return false;

          // Check the combination of the left and right token types.
          tokenType = GetResultingTokenType(tokenType1, tokenType2);
          if (tokenType == RuntimeTokenType.Unknown)
          {
            reason = "Invalid token types in token expression.";
            return false;
          }

          // Check if the operator is valid.
          if (tokens[1] != "+" && tokens[1] != "-")
          {
            reason = "Invalid operator in token expression.";
            return false;
          }
          break;

        // Form: DateTime operator integer * TimeSpan; "[%BeginOfCurrentDay%] - 3 * [%HourLength%]"
        // passes every check and yields DataType.DateTime. The multiplier is only validated; its
        // value is not kept.
        case 5:
          // Check the left token.
          RuntimeTokenType tokenType3;
          if (!CheckTokenType(tokens[0], out tokenType3, ref reason))
            return false;

          // Check the right token.
          RuntimeTokenType tokenType4;
          if (!CheckTokenType(tokens[4], out tokenType4, ref reason))
            return false;

          // Check the combination of the left and right token types.
          tokenType = GetResultingTokenType(tokenType3, tokenType4);
          if (tokenType == RuntimeTokenType.Unknown)
          {
            reason = "Invalid token types in token expression.";
            return false;
          }

          // Check if the multiplier is an integer.
          int result;
          if (!int.TryParse(tokens[2], out result))
          {
            reason = "Multiplier in token expression must be an Integer.";
            return false;
          }

          // Check if the operators are valid.
          if ((tokens[1] != "+" && tokens[1] != "-") || tokens[3] != "*")
          {
            reason = "Invalid operator in token expression.";
            return false;
          }
          break;

        default:
          reason = "Invalid token expression.";
          return false;
      }

      // Maps the combined token type to a data type. CurrentObject is accepted, but its type
      // cannot be known here, so it stays Unknown while the method returns true.
      switch (tokenType)
      {
        case RuntimeTokenType.CurrentUser:
          dataType = DataType.Object(SystemModule.UserId);
          break;
        case RuntimeTokenType.UserRole:
          dataType = DataType.Object(SystemModule.UserRoleId);
          break;
        case RuntimeTokenType.DateTime:
          dataType = DataType.DateTime;
          break;
        case RuntimeTokenType.CurrentObject:
          dataType = DataType.Unknown;
          break;
        default:
          dataType = DataType.Unknown;
          reason = "Invalid token type.";
          return false;
      }
      return true;
    }
    
    /// <summary>
    /// Parses the token expression that is used in a microflow, only checks for CurrentUser and DateTime tokens.
    /// </summary>
    /// <param name="runtimeToken">The text to parse</param>
    /// <param name="dataType">The DataType of the token.</param>
    /// <returns>True when parsing succeeded, otherwise false.</returns>
    public static bool ParseMicroflowTokenExpression(string runtimeToken, out DataType dataType)
    {
      // Unlike ParseTokenExpression, this compares bare names without [% %], and recognises only
      // the current user, the current date and time, and the BeginOf/EndOf names.
      if (runtimeToken == CURRENT_USER_TOKEN)
      {
        dataType = DataType.Object(SystemModule.UserId);
        return true;
      }

      if (runtimeToken == CURRENT_DATE_TIME_TOKEN || GetBeginEndTokens().Contains(runtimeToken))
      {
        dataType = DataType.DateTime;
        return true;
      }

      dataType = DataType.Unknown;
      return false;
    }

    public static bool CheckTokenType(string token, out RuntimeTokenType tokenType, ref string reason)
    {
      tokenType = RuntimeTokenType.Unknown;
      switch (token)
      {
        case "[%CurrentObject%]":
          tokenType = RuntimeTokenType.CurrentObject;
          break;
        case "[%CurrentUser%]":
          tokenType = RuntimeTokenType.CurrentUser;
          break;
        case "[%SecondLength%]":
        case "[%MinuteLength%]":
        case "[%HourLength%]":
        case "[%DayLength%]":
        case "[%WeekLength%]":
        case "[%MonthLength%]":
        case "[%YearLength%]":
          tokenType = RuntimeTokenType.TimeSpan;
          break;
        default:
          // check [%CurrentDateTime%]
          if (CURRENT_DATE_TIME_TOKEN_EXPRESSION.Equals(token))
          {
            tokenType = RuntimeTokenType.DateTime;
          }
          else if (token.Length > 4 && GetBeginEndTokens().Contains(token.Substring(2, token.Length - 4)))
          {
            tokenType = RuntimeTokenType.DateTime;
          }
          break;
      }

      // This check runs after the switch, so any token starting with [%UserRole_ counts as a user
      // role, whatever follows.
      if (token.StartsWith("[%UserRole_"))
      {
        tokenType = RuntimeTokenType.UserRole;
      }

      if (tokenType == RuntimeTokenType.Unknown)
      {
        reason = "Unknown token '" + token + "'.";
      }
      return tokenType != RuntimeTokenType.Unknown;
    }

    private static RuntimeTokenType GetResultingTokenType(RuntimeTokenType type1, RuntimeTokenType type2)
    {
      // Only a DateTime on the left with a TimeSpan on the right is valid; the reverse order, or
      // two DateTimes, gives Unknown.
      if (type1 == RuntimeTokenType.DateTime && type2 == RuntimeTokenType.TimeSpan)
      {
        return RuntimeTokenType.DateTime;
      }
      return RuntimeTokenType.Unknown;
    }

    public enum RuntimeTokenType
    {
      /// <summary>
      /// Unknown token.
      /// </summary>
      Unknown,

      /// <summary>
      /// DateTime token.
      /// </summary>
      DateTime,

      /// <summary>
      /// TimeSpan token.
      /// </summary>
      TimeSpan,

      CurrentUser,      
      CurrentObject,
      UserRole
    }

    public static Result<string> GetUserRoleName(string token)
    {
      if (token.StartsWith("[%UserRole_"))
      {
        // Removes the 11-character prefix [%UserRole_ and the 2-character suffix:
        // "[%UserRole_Admin%]" has length 18, so Substring(11, 5) gives "Admin".
        return Result.Success(token.Substring(11, token.Length - 13));
      }
      return Result.Failure<string>("Token is not a user role token.");
    }

    public static IEnumerable<string> GetApplicableTokens(DataType dataType)
    {
      // Only DateTime gets suggestions: the bare CurrentDateTime name followed by all 24
      // BeginOf/EndOf names. Any other type yields nothing.
      if (dataType == DataType.DateTime)
      {
        yield return CURRENT_DATE_TIME_TOKEN;
        foreach (string beginEndToken in GetBeginEndTokens())
        {
          yield return beginEndToken;
        }
      }
    }
  }
}
