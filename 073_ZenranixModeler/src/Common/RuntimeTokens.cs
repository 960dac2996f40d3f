/*
 * Recognises and type-checks runtime tokens, which are names written between "[%" and "%]" such as
 * "[%CurrentUser%]". ParseTokenExpression splits an expression on whitespace, classifies each
 * operand through CheckTokenType, combines the operand kinds with GetResultingTokenType, and maps
 * the final kind to a DataType. The Begin/End date names are built once in the static constructor
 * and shared by CheckTokenType, ParseMicroflowTokenExpression and GetApplicableTokens.
 * ParseMicroflowTokenExpression and GetApplicableTokens work on bare names, while the other
 * parsing methods expect the bracketed form.
 */
using System;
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
        /// <summary>
        /// Bracketed form "[%CurrentDateTime%]", compared against operands in CheckTokenType;
        /// static initializers run in textual order, so it depends on the field above being
        /// declared first.
        /// </summary>
        public static readonly string CURRENT_DATE_TIME_TOKEN_EXPRESSION = CURRENT_DATE_TIME_TOKEN.ToTokenExpression();

        public static List<string> GetBeginEndTokens()
        {
            // Returns the shared list itself rather than a copy, so a caller that changes it
            // changes what every later check accepts.
            return BEGIN_END_TOKENS;
        }

        public static bool IsTokenExpression(string text)
        {
            // Only the two ends are examined and the text between them is not checked; a null text
            // throws.
            return text.StartsWith("[%") && text.EndsWith("%]");
        }

        public static string ToTokenExpression(this string text)
        {
            return "[%" + text + "%]";
        }

        public static string FromTokenExpression(this string text)
        {
            // Strips two characters from each end, so "[%CurrentUser%]" becomes "CurrentUser"; the
            // text must already be wrapped, because anything shorter than four characters makes
            // Substring throw.
            return text.Substring(2, text.Length - "[%".Length - "%]".Length);
        }

        /// <summary>
        /// Accepts three shapes: a single token, "left op right" with op "+" or "-", or "left op n
        /// * right" with an integer n. On failure it returns false with reason set by the first
        /// check that failed; on success reason stays empty. currentObjectDataType is only used for
        /// a lone CurrentObject token.
        /// </summary>
        public static bool ParseTokenExpression(string text, out string reason, out DataType dataType, DataType? currentObjectDataType = null)
        {
            reason = "";
            dataType = DataType.Unknown;

            RuntimeTokenType resultingTokenType;

            // A null separator array splits on whitespace, and RemoveEmptyEntries drops runs of
            // spaces; an operator written without spaces stays glued to an operand, making one
            // token that fails as unknown.
            string[] tokens = text.Split((char[]) null, StringSplitOptions.RemoveEmptyEntries);
            switch (tokens.Length)
            {
                // A lone token keeps its own kind, so "[%DayLength%]" passes this check as
                // TimeSpan but is then rejected by the type switch below.
                case 1:
                    if (!CheckTokenType(tokens[0], out resultingTokenType, ref reason))
                    {
                        return false;
                    }
                    break;

                // Operand kinds are checked before the operator, so "[%CurrentDateTime%] *
                // [%DayLength%]" fails with the operator message, while "[%DayLength%] +
                // [%CurrentDateTime%]" fails on token types.
                case 3:
                    RuntimeTokenType leftType;
                    RuntimeTokenType rightType;

                    if (!CheckTokenType(tokens[0], out leftType, ref reason))
                    {
                        return false;
                    }

                    if (!CheckTokenType(tokens[2], out rightType, ref reason))
                    {
                        return false;
                    }

                    resultingTokenType = GetResultingTokenType(leftType, rightType); 
                    if (resultingTokenType == RuntimeTokenType.Unknown)
                    {
                        reason = "Invalid token types in token expression.";
                        return false;
                    }

                    if (tokens[1] != "+" && tokens[1] != "-")
                    {
                        reason = "Invalid operator in token expression.";
                        return false;                   
                    }
                    break;

                // For example, "[%CurrentDateTime%] - 2 * [%WeekLength%]" splits into five tokens;
                // the outer operands are checked first, then "2" must parse as an int, then the
                // "-" and "*" operators are checked.
                case 5:
                    RuntimeTokenType leftToken;
                    RuntimeTokenType rightToken;

                    if (!CheckTokenType(tokens[0], out leftToken, ref reason))
                    {
                        return false;
                    }

                    if (!CheckTokenType(tokens[4], out rightToken, ref reason))
                    {
                        return false;
                    }

                    resultingTokenType = GetResultingTokenType(leftToken, rightToken);
                    if (resultingTokenType == RuntimeTokenType.Unknown)
                    {
                        reason = "Invalid token types in token expression.";
                        return false;
                    }

                    int multiplier;
                    if (!int.TryParse(tokens[2], out multiplier))
                    {
                        reason = "Multiplier in token expression must be an Integer.";
                        return false; 
                    } 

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

            // Maps the combined kind to a DataType; a TimeSpan or Unknown result lands in default
            // and fails.
            switch (resultingTokenType)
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
                    // A CurrentObject token succeeds even without a known type; the caller then
                    // gets DataType.Unknown together with a true result.
                    dataType = currentObjectDataType ?? DataType.Unknown;
                    break;

                default:
                    dataType = DataType.Unknown;
                    reason = "Invalid token type.";
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Takes bare names such as "CurrentUser" or "EndOfYesterdayUTC", not bracketed
        /// expressions. CurrentObject and role names are not recognised here and give false with
        /// DataType.Unknown.
        /// </summary>
        public static bool ParseMicroflowTokenExpression(string runtimeToken, out DataType dataType)
        {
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

        /// <summary>
        /// Classifies one bracketed operand. reason is only written when the token is unknown, so a
        /// reason set by an earlier call survives a later successful one.
        /// </summary>
        public static bool CheckTokenType(string token, out RuntimeTokenType tokenType, ref string reason)
        {
            switch (token)
            {
                case "[%CurrentObject%]":
                    tokenType = RuntimeTokenType.CurrentObject;
                    break; 

                case "[%CurrentUser%]":
                    tokenType = RuntimeTokenType.CurrentUser;
                    break;

                case "[%MonthLength%]":
                case "[%SecondLength%]":
                case "[%MinuteLength%]":
                case "[%HourLength%]":
                case "[%WeekLength%]":
                case "[%YearLength%]":
                case "[%DayLength%]":
                    tokenType = RuntimeTokenType.TimeSpan;
                    break;

                default:                   
                    // Strips the brackets before looking in the Begin/End list, so
                    // "[%BeginOfCurrentWeekUTC%]" is matched as "BeginOfCurrentWeekUTC"; the
                    // length test keeps Substring in range for short strings.
                    if (CURRENT_DATE_TIME_TOKEN_EXPRESSION.Equals(token) || (token.Length > 4 && GetBeginEndTokens().Contains(token.Substring(2, token.Length - 4))))
                    {
                        tokenType = RuntimeTokenType.DateTime;
                    }
                    else
                    {
                        tokenType = RuntimeTokenType.Unknown;
                    }
                    break;
            }

            // Runs after the switch and overrides its result, so any token starting with
            // "[%UserRole_" counts as a role, whatever follows the prefix.
            if (token.StartsWith("[%UserRole_"))
            {
                tokenType = RuntimeTokenType.UserRole;
            }

            if (tokenType == RuntimeTokenType.Unknown)
            {
                reason = "Unknown token '" + token + "'.";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only DateTime followed by TimeSpan combines, giving DateTime. Order matters, and every
        /// other pair, including TimeSpan with TimeSpan, gives Unknown.
        /// </summary>
        private static RuntimeTokenType GetResultingTokenType(RuntimeTokenType type1, RuntimeTokenType type2)
        {
            if (type1 == RuntimeTokenType.DateTime && type2 == RuntimeTokenType.TimeSpan)
            {
                return RuntimeTokenType.DateTime;
            }

            return RuntimeTokenType.Unknown;      
        }

        /// <summary>
        /// Cuts off the prefix and the last two characters; "[%UserRole_Admin%]" (18 characters)
        /// gives Substring(11, 5) = "Admin". The closing "%]" is assumed here rather than checked.
        /// </summary>
        public static Result<string> GetUserRoleName(string token)
        {
            if (token.StartsWith("[%UserRole_"))
            {
                return Result.Success(token.Substring("[%UserRole_".Length, token.Length - "[%UserRole_".Length - "%]".Length));
            }
            return Result.Failure<string>("Token is not a user role token.");
        }

        /// <summary>
        /// Yields bare names, not bracketed forms: for DateTime, CurrentDateTime followed by the 32
        /// Begin/End names; for any other type, nothing.
        /// </summary>
        public static IEnumerable<string> GetApplicableTokens(DataType dataType)
        {
            if (dataType == DataType.DateTime)
            {
                yield return CURRENT_DATE_TIME_TOKEN;
                foreach (string token in GetBeginEndTokens())
                {
                    yield return token;
                }
            }
        }

        /// <summary>
        /// Kinds an operand or a whole expression can have; Unknown marks rejection, and TimeSpan
        /// is only valid as the right operand of a DateTime.
        /// </summary>
        public enum RuntimeTokenType
        {
            Unknown,
            DateTime,
            TimeSpan,
            CurrentUser,
            CurrentObject,
            UserRole
        }

        private static readonly List<string> BEGIN_END_TOKENS;

        /// <summary>
        /// Builds 32 names as 2 prefixes × (6 current units + 2 relative days) × plain and "UTC":
        /// for example "BeginOfCurrentMonth", "BeginOfCurrentMonthUTC" and "EndOfTomorrowUTC".
        /// </summary>
        static RuntimeTokens()
        {
            BEGIN_END_TOKENS = new List<string>();

            var prefixes = new List<string> { "Begin", "End" };
            var currentTimeUnits = new List<string> { "Minute", "Hour", "Day", "Week", "Month", "Year" };
            var relativeDays = new List<string> { "Yesterday", "Tomorrow" };
            foreach (string prefix in prefixes)
            {
                foreach (string timeUnit in currentTimeUnits)
                {
                    string name = prefix + "OfCurrent" + timeUnit;
                    BEGIN_END_TOKENS.Add(name);
                    BEGIN_END_TOKENS.Add(name + "UTC");
                }
                foreach (string relativeDay in relativeDays)
                {
                    string name = prefix + "Of" + relativeDay;
                    BEGIN_END_TOKENS.Add(name);
                    BEGIN_END_TOKENS.Add(name + "UTC");
                }
            }
        }
    }
}
