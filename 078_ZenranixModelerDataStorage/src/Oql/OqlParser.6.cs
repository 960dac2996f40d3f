/*
 * Holds the static tables the OQL parser works from: a name for each token type, the packed tables
 * of one prediction DFA, and one follow set per grammar element. Token type numbers are indexes
 * into tokenNames, and the same numbers are bit positions in every BitSet: bit n of word n/64 set
 * means token type n may come next. Each FOLLOW_ field is named for an element and the rule it
 * sits in. Read in order, the fields trace the query shape: unionQuery, an optional SEMICOLON, end
 * of input. They also show that a select may be written FROM-first, and that expressions descend
 * from andOrExpr through NOT, predicates, comparisons and arithmetic to primary terms. Bit 1, the
 * <EOR> entry, marks a point where the enclosing rule may end.
 */
using Antlr.Runtime;
using System.Runtime.CompilerServices;

namespace Zenranix.Modeler.DataStorage.Oql
{
	public partial class OqlParser : Parser
	{
		/// <summary>
		/// Position equals token type, so tokenNames[4] is SEMICOLON and tokenNames[98] is
		/// WILDCARD. Entries 0 to 3 are the runtime's reserved types, and type 1 (&lt;EOR&gt;)
		/// reappears as bit 1 in the follow sets below. Reordering entries without renumbering the
		/// token types would break the name lookup and every bit reading given in these comments.
		/// </summary>
		public static readonly string[] tokenNames = new string[]
		{
			"<invalid>",
			"<EOR>",
			"<DOWN>",
			"<UP>",
			"SEMICOLON",
			"UNION",
			"ALL",
			"SELECT",
			"DISTINCT",
			"ASTERISK",
			"COMMA",
			"AS",
			"IDENTIFIER",
			"FROM",
			"LPAREN",
			"RPAREN",
			"QUOTED_IDENTIFIER",
			"DOT",
			"ON",
			"INNER",
			"JOIN",
			"LEFT",
			"OUTER",
			"RIGHT",
			"FULL",
			"WHERE",
			"GROUP",
			"BY",
			"HAVING",
			"ORDER",
			"ASC",
			"DESC",
			"LIMIT",
			"NATURAL",
			"OFFSET",
			"NOT",
			"LIKE",
			"PLUS",
			"IN",
			"IS",
			"NULL",
			"EXISTS",
			"REAL",
			"STRING_LITERAL",
			"VARIABLE",
			"COUNT",
			"SUM",
			"AVG",
			"MIN",
			"MAX",
			"CAST",
			"BOOLEAN",
			"DATETIME",
			"DECIMAL",
			"FLOAT",
			"INTEGER",
			"LONG",
			"STRING",
			"COALESCE",
			"DATEPART",
			"DATEDIFF",
			"YEAR",
			"QUARTER",
			"MONTH",
			"DAYOFYEAR",
			"DAY",
			"WEEK",
			"WEEKDAY",
			"HOUR",
			"MINUTE",
			"SECOND",
			"MILLISECOND",
			"ROUND",
			"RANGEBEGIN",
			"RANGEEND",
			"CASE",
			"WHEN",
			"THEN",
			"ELSE",
			"END",
			"SLASH",
			"AND",
			"OR",
			"EQUAL",
			"NOT_EQUAL",
			"LESS",
			"GREATER",
			"LESS_OR_EQUAL",
			"GREATER_OR_EQUAL",
			"MINUS",
			"DIV",
			"MOD",
			"EXP",
			"INCOMPLETE_REAL",
			"INCOMPLETE_VARIABLE",
			"INCOMPLETE_QUOTED_IDENTIFIER",
			"WHITESPACE",
			"INCOMPLETE_STRING_LITERAL",
			"WILDCARD"
		};

		/// <summary>
		/// One packed string per DFA state, 13 in all. DFA49_transition unpacks each one into that
		/// state's transition row.
		/// </summary>
		private static readonly string[] DFA49_transitionS = new string[]
		{
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			""
		};

		/// <summary>
		/// DFA.UnpackEncodedString expands a packed run-length string into a short array. The eot,
		/// eof, accept and special tables of this DFA are all built that way once, when the type is
		/// initialized.
		/// </summary>
		private static readonly short[] DFA49_eot = DFA.UnpackEncodedString("\r\uFFFF");

		private static readonly short[] DFA49_eof = DFA.UnpackEncodedString("");

		/// <summary>
		/// The min and max tables use the char unpacker because, in Antlr.Runtime's DFA layout,
		/// they hold the lowest and highest input symbol each state has an edge for.
		/// </summary>
		private static readonly char[] DFA49_min = DFA.UnpackEncodedStringToUnsignedChars("");

		private static readonly char[] DFA49_max = DFA.UnpackEncodedStringToUnsignedChars("");

		private static readonly short[] DFA49_accept = DFA.UnpackEncodedString("");

		/// <summary>
		/// In Antlr.Runtime's DFA layout, the special table marks states whose next step is
		/// computed by a dedicated routine instead of a plain table lookup.
		/// </summary>
		private static readonly short[] DFA49_special = DFA.UnpackEncodedString("\r\uFFFF}>");

		/// <summary>
		/// ConvertAll maps the 13 state strings to 13 rows in the same order, so row i describes
		/// state i. Static field initializers run in textual order, so DFA49_transitionS must stay
		/// declared above this field; otherwise it is still null here and ConvertAll throws.
		/// </summary>
		private static readonly short[][] DFA49_transition = System.Array.ConvertAll(DFA49_transitionS, DFA.UnpackEncodedString);

		/// <summary>
		/// 16uL sets only bit 4, so after unionQuery the only listed token is SEMICOLON
		/// (tokenNames[4]). Bit 1 is not set, so no end-of-rule marker appears at this point.
		/// </summary>
		public static readonly BitSet FOLLOW_unionQuery_in_oqlQuery92 = new BitSet(new ulong[]
		{
			16uL
		});

		/// <summary>
		/// new ulong[1] is a single zero word, an empty set. After SEMICOLON no token type is
		/// listed, which leaves only end of input, whose type is not a bit here.
		/// </summary>
		public static readonly BitSet FOLLOW_SEMICOLON_in_oqlQuery95 = new BitSet(new ulong[1]);

		/// <summary>
		/// 2uL is bit 1 alone, the &lt;EOR&gt; marker: after EOF the rule is complete and nothing
		/// more is expected.
		/// </summary>
		public static readonly BitSet FOLLOW_EOF_in_oqlQuery98 = new BitSet(new ulong[]
		{
			2uL
		});

		/// <summary>
		/// 22011707426 = 2^34 + 2^32 + 2^29 + 2^5 + 2^1. So a selectQuery inside unionQuery may be
		/// followed by OFFSET, LIMIT, ORDER, UNION or the end of the rule.
		/// </summary>
		public static readonly BitSet FOLLOW_selectQuery_in_unionQuery131 = new BitSet(new ulong[]
		{
			22011707426uL
		});

		/// <summary>
		/// 8384 = 8192 + 128 + 64, which is bits 13, 7 and 6. After UNION comes ALL, SELECT or
		/// FROM, and FROM is listed because a select may open with its table expression.
		/// </summary>
		public static readonly BitSet FOLLOW_UNION_in_unionQuery142 = new BitSet(new ulong[]
		{
			8384uL
		});

		/// <summary>
		/// ALL reuses the 8384 mask, so SELECT and FROM remain valid starts of the next select
		/// after UNION ALL.
		/// </summary>
		public static readonly BitSet FOLLOW_ALL_in_unionQuery144 = new BitSet(new ulong[]
		{
			8384uL
		});

		public static readonly BitSet FOLLOW_selectQuery_in_unionQuery151 = new BitSet(new ulong[]
		{
			22011707426uL
		});

		/// <summary>
		/// 21474836482 keeps bits 34, 32 and 1: after ORDER BY only LIMIT, OFFSET or the end may
		/// follow. This fixes the trailing clause order as ORDER, LIMIT, OFFSET.
		/// </summary>
		public static readonly BitSet FOLLOW_orderByClause_in_unionQuery163 = new BitSet(new ulong[]
		{
			21474836482uL
		});

		/// <summary>
		/// 17179869186 leaves bit 34 and bit 1, so OFFSET is the only clause allowed after LIMIT.
		/// </summary>
		public static readonly BitSet FOLLOW_limitClause_in_unionQuery175 = new BitSet(new ulong[]
		{
			17179869186uL
		});

		public static readonly BitSet FOLLOW_offsetClause_in_unionQuery185 = new BitSet(new ulong[]
		{
			2uL
		});

		/// <summary>
		/// A select clause written first is followed under the shared 8384 mask, which includes
		/// FROM (bit 13).
		/// </summary>
		public static readonly BitSet FOLLOW_selectClause_in_selectQuery216 = new BitSet(new ulong[]
		{
			8384uL
		});

		public static readonly BitSet FOLLOW_tableExpression_in_selectQuery223 = new BitSet(new ulong[]
		{
			2uL
		});

		/// <summary>
		/// 128uL is bit 7 alone. When a query opens with its table expression, SELECT must come
		/// next, which is how the FROM-first order is required to end in a select clause.
		/// </summary>
		public static readonly BitSet FOLLOW_tableExpression_in_selectQuery229 = new BitSet(new ulong[]
		{
			128uL
		});

		public static readonly BitSet FOLLOW_selectClause_in_selectQuery238 = new BitSet(new ulong[]
		{
			2uL
		});

		/// <summary>
		/// 100663298 = 2^26 + 2^25 + 2: a FROM clause may be followed by WHERE, GROUP or the end of
		/// tableExpression. So WHERE, when present, precedes GROUP BY.
		/// </summary>
		public static readonly BitSet FOLLOW_fromClause_in_tableExpression259 = new BitSet(new ulong[]
		{
			100663298uL
		});

		public static readonly BitSet FOLLOW_whereClause_in_tableExpression270 = new BitSet(new ulong[]
		{
			67108866uL
		});

		public static readonly BitSet FOLLOW_groupByClause_in_tableExpression282 = new BitSet(new ulong[]
		{
			2uL
		});

		/// <summary>
		/// The two words cover token types 0 to 127. The first word sets the start tokens of a
		/// column: IDENTIFIER (12), LPAREN (14), QUOTED_IDENTIFIER (16), NATURAL, REAL, NULL,
		/// STRING_LITERAL, VARIABLE, the aggregate, CAST and function keywords, PLUS, DISTINCT (8)
		/// and ASTERISK (9). The second word 33558272 = 2^25 + 2^11 + 2^10 + 2^9 + 2^8 adds MINUS
		/// (89), CASE (75), RANGEEND (74), RANGEBEGIN (73) and ROUND (72).
		/// </summary>
		public static readonly BitSet FOLLOW_SELECT_in_selectClause313 = new BitSet(new ulong[]
		{
			2019861280369758976uL,
			33558272uL
		});

		public static readonly BitSet FOLLOW_DISTINCT_in_selectClause323 = new BitSet(new ulong[]
		{
			2019861280369758976uL,
			33558272uL
		});

		public static readonly BitSet FOLLOW_ASTERISK_in_selectClause337 = new BitSet(new ulong[]
		{
			2uL
		});

		/// <summary>
		/// 1026 is COMMA (bit 10) plus &lt;EOR&gt;: after a column, either another comma-separated
		/// column follows or the list ends.
		/// </summary>
		public static readonly BitSet FOLLOW_selectColumn_in_selectClause349 = new BitSet(new ulong[]
		{
			1026uL
		});

		public static readonly BitSet FOLLOW_COMMA_in_selectClause359 = new BitSet(new ulong[]
		{
			2019861280369758976uL,
			33558272uL
		});

		public static readonly BitSet FOLLOW_selectColumn_in_selectClause365 = new BitSet(new ulong[]
		{
			1026uL
		});

		/// <summary>
		/// 6146 = 4096 + 2048 + 2: after a column expression comes AS, a bare IDENTIFIER alias, or
		/// nothing. So the AS keyword is optional.
		/// </summary>
		public static readonly BitSet FOLLOW_arithmeticExpr_in_selectColumn397 = new BitSet(new ulong[]
		{
			6146uL
		});

		/// <summary>
		/// 4096 is IDENTIFIER alone: once AS has been read, an alias name is required.
		/// </summary>
		public static readonly BitSet FOLLOW_AS_in_selectColumn406 = new BitSet(new ulong[]
		{
			4096uL
		});

		public static readonly BitSet FOLLOW_IDENTIFIER_in_selectColumn409 = new BitSet(new ulong[]
		{
			2uL
		});

		/// <summary>
		/// 86016 = 65536 + 16384 + 4096: the first FROM element starts with QUOTED_IDENTIFIER,
		/// LPAREN or IDENTIFIER.
		/// </summary>
		public static readonly BitSet FOLLOW_FROM_in_fromClause444 = new BitSet(new ulong[]
		{
			86016uL
		});

		/// <summary>
		/// 28836866 lists FULL, RIGHT, LEFT, JOIN, INNER and COMMA plus &lt;EOR&gt;. The join
		/// follow set below is identical, which is what lets joins repeat any number of times after
		/// the first element.
		/// </summary>
		public static readonly BitSet FOLLOW_fromElement_in_fromClause452 = new BitSet(new ulong[]
		{
			28836866uL
		});

		public static readonly BitSet FOLLOW_join_in_fromClause466 = new BitSet(new ulong[]
		{
			28836866uL
		});

		public static readonly BitSet FOLLOW_table_in_fromElement504 = new BitSet(new ulong[]
		{
			6146uL
		});

		public static readonly BitSet FOLLOW_AS_in_fromElement514 = new BitSet(new ulong[]
		{
			4096uL
		});

		public static readonly BitSet FOLLOW_IDENTIFIER_in_fromElement521 = new BitSet(new ulong[]
		{
			2uL
		});

		/// <summary>
		/// Same 6146 mask as a table, so a subquery in FROM takes an optional alias the same way.
		/// </summary>
		public static readonly BitSet FOLLOW_subQuery_in_fromElement532 = new BitSet(new ulong[]
		{
			6146uL
		});

		public static readonly BitSet FOLLOW_AS_in_fromElement542 = new BitSet(new ulong[]
		{
			4096uL
		});

		public static readonly BitSet FOLLOW_IDENTIFIER_in_fromElement549 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_pathIdentifier_in_table580 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_LPAREN_in_subQuery605 = new BitSet(new ulong[]
		{
			8384uL
		});

		public static readonly BitSet FOLLOW_unionQuery_in_subQuery607 = new BitSet(new ulong[]
		{
			32768uL
		});

		public static readonly BitSet FOLLOW_RPAREN_in_subQuery610 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_oqlQueryCall_in_subQuery617 = new BitSet(new ulong[]
		{
			2uL
		});

		/// <summary>
		/// A set element matches any one of several token types. Here it must be followed by DOT
		/// (bit 17), giving a two-part name before the argument list.
		/// </summary>
		public static readonly BitSet FOLLOW_set_in_oqlQueryCall646 = new BitSet(new ulong[]
		{
			131072uL
		});

		/// <summary>
		/// 69632 = 65536 + 4096: the name after the dot is an IDENTIFIER or a QUOTED_IDENTIFIER.
		/// </summary>
		public static readonly BitSet FOLLOW_DOT_in_oqlQueryCall656 = new BitSet(new ulong[]
		{
			69632uL
		});

		public static readonly BitSet FOLLOW_set_in_oqlQueryCall662 = new BitSet(new ulong[]
		{
			16384uL
		});

		/// <summary>
		/// The first word is the column start word plus 32768 (2019861280369791744 -
		/// 2019861280369758976 = 2^15, RPAREN), so the argument list may be empty.
		/// </summary>
		public static readonly BitSet FOLLOW_LPAREN_in_oqlQueryCall672 = new BitSet(new ulong[]
		{
			2019861280369791744uL,
			33558272uL
		});

		/// <summary>
		/// 33792 = 32768 + 1024: after each argument comes RPAREN or COMMA.
		/// </summary>
		public static readonly BitSet FOLLOW_arithmeticExpr_in_oqlQueryCall689 = new BitSet(new ulong[]
		{
			33792uL
		});

		public static readonly BitSet FOLLOW_COMMA_in_oqlQueryCall699 = new BitSet(new ulong[]
		{
			2019861280369758976uL,
			33558272uL
		});

		public static readonly BitSet FOLLOW_arithmeticExpr_in_oqlQueryCall705 = new BitSet(new ulong[]
		{
			33792uL
		});

		public static readonly BitSet FOLLOW_RPAREN_in_oqlQueryCall720 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_COMMA_in_join747 = new BitSet(new ulong[]
		{
			86016uL
		});

		public static readonly BitSet FOLLOW_fromElement_in_join759 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_joinType_in_join769 = new BitSet(new ulong[]
		{
			86016uL
		});

		/// <summary>
		/// 262146 is ON (bit 18) plus &lt;EOR&gt;, so a typed join may take an ON condition. The
		/// comma form's element is followed only by &lt;EOR&gt; and takes none.
		/// </summary>
		public static readonly BitSet FOLLOW_fromElement_in_join781 = new BitSet(new ulong[]
		{
			262146uL
		});

		/// <summary>
		/// 2019863513752752896 is the column start word plus 2^41 + 2^35, which adds EXISTS and
		/// NOT. This is the start set of a full boolean expr, reused after WHERE, HAVING, NOT,
		/// AND/OR, CAST( and an opening parenthesis.
		/// </summary>
		public static readonly BitSet FOLLOW_ON_in_join795 = new BitSet(new ulong[]
		{
			2019863513752752896uL,
			33558272uL
		});

		public static readonly BitSet FOLLOW_expr_in_join805 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_INNER_in_joinType831 = new BitSet(new ulong[]
		{
			1048576uL
		});

		public static readonly BitSet FOLLOW_JOIN_in_joinType834 = new BitSet(new ulong[]
		{
			2uL
		});

		/// <summary>
		/// 5242880 = 2^22 + 2^20: after LEFT, OUTER is optional before JOIN. RIGHT and FULL share
		/// the same mask.
		/// </summary>
		public static readonly BitSet FOLLOW_LEFT_in_joinType843 = new BitSet(new ulong[]
		{
			5242880uL
		});

		/// <summary>
		/// 1048576 is JOIN alone, so OUTER must be followed by JOIN.
		/// </summary>
		public static readonly BitSet FOLLOW_OUTER_in_joinType845 = new BitSet(new ulong[]
		{
			1048576uL
		});

		public static readonly BitSet FOLLOW_JOIN_in_joinType848 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_RIGHT_in_joinType855 = new BitSet(new ulong[]
		{
			5242880uL
		});

		public static readonly BitSet FOLLOW_OUTER_in_joinType857 = new BitSet(new ulong[]
		{
			1048576uL
		});

		public static readonly BitSet FOLLOW_JOIN_in_joinType860 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_FULL_in_joinType867 = new BitSet(new ulong[]
		{
			5242880uL
		});

		public static readonly BitSet FOLLOW_OUTER_in_joinType869 = new BitSet(new ulong[]
		{
			1048576uL
		});

		public static readonly BitSet FOLLOW_JOIN_in_joinType872 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_WHERE_in_whereClause899 = new BitSet(new ulong[]
		{
			2019863513752752896uL,
			33558272uL
		});

		public static readonly BitSet FOLLOW_expr_in_whereClause907 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_GROUP_in_groupByClause936 = new BitSet(new ulong[]
		{
			134217728uL
		});

		public static readonly BitSet FOLLOW_BY_in_groupByClause938 = new BitSet(new ulong[]
		{
			2019861280369758976uL,
			33558272uL
		});

		/// <summary>
		/// 268436482 = 2^28 + 1024 + 2: after a grouping expression come COMMA, HAVING or the end.
		/// So HAVING is reached only from within GROUP BY.
		/// </summary>
		public static readonly BitSet FOLLOW_arithmeticExpr_in_groupByClause950 = new BitSet(new ulong[]
		{
			268436482uL
		});

		public static readonly BitSet FOLLOW_COMMA_in_groupByClause959 = new BitSet(new ulong[]
		{
			2019861280369758976uL,
			33558272uL
		});

		public static readonly BitSet FOLLOW_arithmeticExpr_in_groupByClause965 = new BitSet(new ulong[]
		{
			268436482uL
		});

		public static readonly BitSet FOLLOW_havingClause_in_groupByClause977 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_HAVING_in_havingClause1005 = new BitSet(new ulong[]
		{
			2019863513752752896uL,
			33558272uL
		});

		public static readonly BitSet FOLLOW_expr_in_havingClause1013 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_ORDER_in_orderByClause1041 = new BitSet(new ulong[]
		{
			134217728uL
		});

		/// <summary>
		/// After ORDER BY, 69632 allows only IDENTIFIER or QUOTED_IDENTIFIER, since each ordered
		/// element starts with a columnExpr path.
		/// </summary>
		public static readonly BitSet FOLLOW_BY_in_orderByClause1043 = new BitSet(new ulong[]
		{
			69632uL
		});

		public static readonly BitSet FOLLOW_orderByElement_in_orderByClause1055 = new BitSet(new ulong[]
		{
			1026uL
		});

		public static readonly BitSet FOLLOW_COMMA_in_orderByClause1064 = new BitSet(new ulong[]
		{
			69632uL
		});

		public static readonly BitSet FOLLOW_orderByElement_in_orderByClause1070 = new BitSet(new ulong[]
		{
			1026uL
		});

		/// <summary>
		/// 3221225474 = 2^31 + 2^30 + 2: ASC or DESC is optional after an ordered column.
		/// </summary>
		public static readonly BitSet FOLLOW_columnExpr_in_orderByElement1098 = new BitSet(new ulong[]
		{
			3221225474uL
		});

		public static readonly BitSet FOLLOW_orderByType_in_orderByElement1107 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_ASC_in_orderByType1127 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_DESC_in_orderByType1135 = new BitSet(new ulong[]
		{
			2uL
		});

		/// <summary>
		/// 8589934592 is bit 33, NATURAL alone: LIMIT and OFFSET each take one natural-number
		/// literal.
		/// </summary>
		public static readonly BitSet FOLLOW_LIMIT_in_limitClause1153 = new BitSet(new ulong[]
		{
			8589934592uL
		});

		public static readonly BitSet FOLLOW_NATURAL_in_limitClause1155 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_OFFSET_in_offsetClause1170 = new BitSet(new ulong[]
		{
			8589934592uL
		});

		public static readonly BitSet FOLLOW_NATURAL_in_offsetClause1172 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_andOrExpr_in_expr1203 = new BitSet(new ulong[]
		{
			2uL
		});

		/// <summary>
		/// The second word 393216 = 2^18 + 2^17 marks OR (82) and AND (81), since bit k of that
		/// word is type 64 + k. A notExpr is followed by another such operator or ends the chain.
		/// </summary>
		public static readonly BitSet FOLLOW_notExpr_in_andOrExpr1232 = new BitSet(new ulong[]
		{
			2uL,
			393216uL
		});

		public static readonly BitSet FOLLOW_andOrOperator_in_andOrExpr1245 = new BitSet(new ulong[]
		{
			2019863513752752896uL,
			33558272uL
		});

		public static readonly BitSet FOLLOW_notExpr_in_andOrExpr1251 = new BitSet(new ulong[]
		{
			2uL,
			393216uL
		});

		public static readonly BitSet FOLLOW_NOT_in_notExpr1287 = new BitSet(new ulong[]
		{
			2019863513752752896uL,
			33558272uL
		});

		public static readonly BitSet FOLLOW_predicateExpr_in_notExpr1300 = new BitSet(new ulong[]
		{
			2uL
		});

		/// <summary>
		/// 927712935938 = 2^39 + 2^38 + 2^36 + 2^35 + 2: IS, IN, LIKE, NOT or the end may follow a
		/// comparison. NOT is listed because the negated LIKE and IN forms begin with it.
		/// </summary>
		public static readonly BitSet FOLLOW_comparisonExpr_in_predicateExpr1331 = new BitSet(new ulong[]
		{
			927712935938uL
		});

		public static readonly BitSet FOLLOW_likeClause_in_predicateExpr1347 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_inClause_in_predicateExpr1361 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_isNullClause_in_predicateExpr1375 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_existsExpr_in_predicateExpr1393 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_NOT_in_likeClause1415 = new BitSet(new ulong[]
		{
			68719476736uL
		});

		/// <summary>
		/// 31894427140096 = 2^44 + 2^43 + 2^42 + 2^40 + 2^33. So a LIKE pattern starts with
		/// VARIABLE, STRING_LITERAL, REAL, NULL or NATURAL, the literalOrVariableExpr start set.
		/// </summary>
		public static readonly BitSet FOLLOW_LIKE_in_likeClause1422 = new BitSet(new ulong[]
		{
			31894427140096uL
		});

		public static readonly BitSet FOLLOW_likePattern_in_likeClause1424 = new BitSet(new ulong[]
		{
			2uL
		});

		/// <summary>
		/// 137438953474 is PLUS (bit 37) plus &lt;EOR&gt;, so pattern pieces can be joined with +
		/// any number of times.
		/// </summary>
		public static readonly BitSet FOLLOW_literalOrVariableExpr_in_likePattern1450 = new BitSet(new ulong[]
		{
			137438953474uL
		});

		public static readonly BitSet FOLLOW_PLUS_in_likePattern1458 = new BitSet(new ulong[]
		{
			31894427140096uL
		});

		public static readonly BitSet FOLLOW_literalOrVariableExpr_in_likePattern1464 = new BitSet(new ulong[]
		{
			137438953474uL
		});

		public static readonly BitSet FOLLOW_NOT_in_inClause1488 = new BitSet(new ulong[]
		{
			274877906944uL
		});

		/// <summary>
		/// 31894427226112 is the literal start set plus 86016 (IDENTIFIER, LPAREN,
		/// QUOTED_IDENTIFIER). IN therefore takes a parenthesized list, a subquery or a variable.
		/// </summary>
		public static readonly BitSet FOLLOW_IN_in_inClause1495 = new BitSet(new ulong[]
		{
			31894427226112uL
		});

		public static readonly BitSet FOLLOW_subQuery_in_inClause1504 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_LPAREN_in_inClause1513 = new BitSet(new ulong[]
		{
			31894427140096uL
		});

		public static readonly BitSet FOLLOW_literalOrVariableExpr_in_inClause1522 = new BitSet(new ulong[]
		{
			33792uL
		});

		public static readonly BitSet FOLLOW_COMMA_in_inClause1531 = new BitSet(new ulong[]
		{
			31894427140096uL
		});

		public static readonly BitSet FOLLOW_literalOrVariableExpr_in_inClause1537 = new BitSet(new ulong[]
		{
			33792uL
		});

		public static readonly BitSet FOLLOW_RPAREN_in_inClause1547 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_variableExpr_in_inClause1553 = new BitSet(new ulong[]
		{
			2uL
		});

		/// <summary>
		/// 1133871366144 = 2^40 + 2^35: after IS comes NOT or NULL. After NOT the next set holds
		/// NULL alone.
		/// </summary>
		public static readonly BitSet FOLLOW_IS_in_isNullClause1576 = new BitSet(new ulong[]
		{
			1133871366144uL
		});

		public static readonly BitSet FOLLOW_NOT_in_isNullClause1580 = new BitSet(new ulong[]
		{
			1099511627776uL
		});

		public static readonly BitSet FOLLOW_NULL_in_isNullClause1587 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_EXISTS_in_existsExpr1604 = new BitSet(new ulong[]
		{
			86016uL
		});

		public static readonly BitSet FOLLOW_subQuery_in_existsExpr1606 = new BitSet(new ulong[]
		{
			2uL
		});

		/// <summary>
		/// The second word 33030144 = 2^25 - 2^19 sets bits 19 to 24, that is EQUAL (83) through
		/// GREATER_OR_EQUAL (88). Because &lt;EOR&gt; is also set, the comparison part is optional.
		/// </summary>
		public static readonly BitSet FOLLOW_arithmeticExpr_in_comparisonExpr1636 = new BitSet(new ulong[]
		{
			2uL,
			33030144uL
		});

		public static readonly BitSet FOLLOW_comparisonOperator_in_comparisonExpr1652 = new BitSet(new ulong[]
		{
			2019861280369758976uL,
			33558272uL
		});

		public static readonly BitSet FOLLOW_arithmeticExpr_in_comparisonExpr1666 = new BitSet(new ulong[]
		{
			2uL
		});

		/// <summary>
		/// 137438953986 = 2^37 + 512 + 2, and the second word 503316480 = 2^28 + 2^27 + 2^26 +
		/// 2^25. So PLUS, ASTERISK, MINUS, DIV, MOD and EXP may chain further operands.
		/// </summary>
		public static readonly BitSet FOLLOW_unaryExpr_in_arithmeticExpr1703 = new BitSet(new ulong[]
		{
			137438953986uL,
			503316480uL
		});

		public static readonly BitSet FOLLOW_arithmeticOperator_in_arithmeticExpr1716 = new BitSet(new ulong[]
		{
			2019861280369758976uL,
			33558272uL
		});

		public static readonly BitSet FOLLOW_unaryExpr_in_arithmeticExpr1722 = new BitSet(new ulong[]
		{
			137438953986uL,
			503316480uL
		});

		public static readonly BitSet FOLLOW_unaryOperator_in_unaryExpr1761 = new BitSet(new ulong[]
		{
			2019861280369758976uL,
			33558272uL
		});

		public static readonly BitSet FOLLOW_primaryExpr_in_unaryExpr1774 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_literalOrVariableExpr_in_primaryExpr1801 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_columnExpr_in_primaryExpr1809 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_aggregateColumn_in_primaryExpr1819 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_functionCall_in_primaryExpr1828 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_subQuery_in_primaryExpr1838 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_caseExpr_in_primaryExpr1849 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_LPAREN_in_primaryExpr1860 = new BitSet(new ulong[]
		{
			2019863513752752896uL,
			33558272uL
		});

		public static readonly BitSet FOLLOW_expr_in_primaryExpr1862 = new BitSet(new ulong[]
		{
			32768uL
		});

		public static readonly BitSet FOLLOW_RPAREN_in_primaryExpr1865 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_literalExpr_in_literalOrVariableExpr1887 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_variableExpr_in_literalOrVariableExpr1898 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_NATURAL_in_literalExpr1923 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_REAL_in_literalExpr1936 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_NULL_in_literalExpr1949 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_STRING_LITERAL_in_literalExpr1962 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_VARIABLE_in_variableExpr1988 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_pathIdentifier_in_columnExpr2012 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_COUNT_in_aggregateColumn2037 = new BitSet(new ulong[]
		{
			16384uL
		});

		/// <summary>
		/// COUNT(*) has its own path: after COUNT and LPAREN only ASTERISK (512) is listed, and
		/// after it only RPAREN.
		/// </summary>
		public static readonly BitSet FOLLOW_LPAREN_in_aggregateColumn2039 = new BitSet(new ulong[]
		{
			512uL
		});

		public static readonly BitSet FOLLOW_ASTERISK_in_aggregateColumn2041 = new BitSet(new ulong[]
		{
			32768uL
		});

		public static readonly BitSet FOLLOW_RPAREN_in_aggregateColumn2043 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_aggregateFunction_in_aggregateColumn2050 = new BitSet(new ulong[]
		{
			16384uL
		});

		public static readonly BitSet FOLLOW_LPAREN_in_aggregateColumn2052 = new BitSet(new ulong[]
		{
			2019861280369758976uL,
			33558272uL
		});

		public static readonly BitSet FOLLOW_DISTINCT_in_aggregateColumn2054 = new BitSet(new ulong[]
		{
			2019861280369758976uL,
			33558272uL
		});

		public static readonly BitSet FOLLOW_arithmeticExpr_in_aggregateColumn2057 = new BitSet(new ulong[]
		{
			32768uL
		});

		public static readonly BitSet FOLLOW_RPAREN_in_aggregateColumn2060 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_SUM_in_aggregateFunction2079 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_COUNT_in_aggregateFunction2087 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_AVG_in_aggregateFunction2094 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_MIN_in_aggregateFunction2102 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_MAX_in_aggregateFunction2110 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_castExpr_in_functionCall2136 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_coalesceExpr_in_functionCall2146 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_dateDiffExpr_in_functionCall2155 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_datePartExpr_in_functionCall2164 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_roundExpr_in_functionCall2173 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_rangeExpr_in_functionCall2184 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_functionCallExpr_in_functionCall2195 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_CAST_in_castExpr2220 = new BitSet(new ulong[]
		{
			16384uL
		});

		public static readonly BitSet FOLLOW_LPAREN_in_castExpr2222 = new BitSet(new ulong[]
		{
			2019863513752752896uL,
			33558272uL
		});

		public static readonly BitSet FOLLOW_expr_in_castExpr2224 = new BitSet(new ulong[]
		{
			2048uL
		});

		/// <summary>
		/// 285978576338030592 = (2^58 - 2^51) + 4096, which is bits 51 to 57 plus bit 12. The CAST
		/// target is BOOLEAN through STRING or an IDENTIFIER type name.
		/// </summary>
		public static readonly BitSet FOLLOW_AS_in_castExpr2227 = new BitSet(new ulong[]
		{
			285978576338030592uL
		});

		public static readonly BitSet FOLLOW_dataType_in_castExpr2235 = new BitSet(new ulong[]
		{
			32768uL
		});

		public static readonly BitSet FOLLOW_RPAREN_in_castExpr2243 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_BOOLEAN_in_dataType2264 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_DATETIME_in_dataType2275 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_DECIMAL_in_dataType2285 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_FLOAT_in_dataType2296 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_INTEGER_in_dataType2307 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_LONG_in_dataType2318 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_STRING_in_dataType2329 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_IDENTIFIER_in_dataType2337 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_COALESCE_in_coalesceExpr2361 = new BitSet(new ulong[]
		{
			16384uL
		});

		public static readonly BitSet FOLLOW_LPAREN_in_coalesceExpr2363 = new BitSet(new ulong[]
		{
			2019863513752752896uL,
			33558272uL
		});

		public static readonly BitSet FOLLOW_expr_in_coalesceExpr2369 = new BitSet(new ulong[]
		{
			33792uL
		});

		public static readonly BitSet FOLLOW_COMMA_in_coalesceExpr2378 = new BitSet(new ulong[]
		{
			2019863513752752896uL,
			33558272uL
		});

		public static readonly BitSet FOLLOW_expr_in_coalesceExpr2384 = new BitSet(new ulong[]
		{
			33792uL
		});

		public static readonly BitSet FOLLOW_RPAREN_in_coalesceExpr2392 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_DATEPART_in_datePartExpr2415 = new BitSet(new ulong[]
		{
			16384uL
		});

		/// <summary>
		/// 16140901064495857664 = 2^63 + 2^62 + 2^61, and 255 in the second word covers types 64 to
		/// 71. So the date part is one of YEAR through MILLISECOND; dateDiffExpr uses the same
		/// pair.
		/// </summary>
		public static readonly BitSet FOLLOW_LPAREN_in_datePartExpr2417 = new BitSet(new ulong[]
		{
			16140901064495857664uL,
			255uL
		});

		public static readonly BitSet FOLLOW_datePartType_in_datePartExpr2425 = new BitSet(new ulong[]
		{
			1024uL
		});

		public static readonly BitSet FOLLOW_COMMA_in_datePartExpr2433 = new BitSet(new ulong[]
		{
			2019863513752752896uL,
			33558272uL
		});

		public static readonly BitSet FOLLOW_expr_in_datePartExpr2435 = new BitSet(new ulong[]
		{
			32768uL
		});

		public static readonly BitSet FOLLOW_RPAREN_in_datePartExpr2438 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_DATEDIFF_in_dateDiffExpr2462 = new BitSet(new ulong[]
		{
			16384uL
		});

		public static readonly BitSet FOLLOW_LPAREN_in_dateDiffExpr2464 = new BitSet(new ulong[]
		{
			16140901064495857664uL,
			255uL
		});

		public static readonly BitSet FOLLOW_datePartType_in_dateDiffExpr2472 = new BitSet(new ulong[]
		{
			1024uL
		});

		public static readonly BitSet FOLLOW_COMMA_in_dateDiffExpr2480 = new BitSet(new ulong[]
		{
			2019863513752752896uL,
			33558272uL
		});

		/// <summary>
		/// In dateDiffExpr the first expr must be followed by COMMA (1024) and the second by RPAREN
		/// (32768). This fixes exactly two date operands after the part name.
		/// </summary>
		public static readonly BitSet FOLLOW_expr_in_dateDiffExpr2486 = new BitSet(new ulong[]
		{
			1024uL
		});

		public static readonly BitSet FOLLOW_COMMA_in_dateDiffExpr2489 = new BitSet(new ulong[]
		{
			2019863513752752896uL,
			33558272uL
		});

		public static readonly BitSet FOLLOW_expr_in_dateDiffExpr2495 = new BitSet(new ulong[]
		{
			32768uL
		});

		public static readonly BitSet FOLLOW_RPAREN_in_dateDiffExpr2498 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_YEAR_in_datePartType2515 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_QUARTER_in_datePartType2524 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_MONTH_in_datePartType2533 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_DAYOFYEAR_in_datePartType2542 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_DAY_in_datePartType2550 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_WEEK_in_datePartType2560 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_WEEKDAY_in_datePartType2569 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_HOUR_in_datePartType2578 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_MINUTE_in_datePartType2587 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_SECOND_in_datePartType2596 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_MILLISECOND_in_datePartType2605 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_ROUND_in_roundExpr2630 = new BitSet(new ulong[]
		{
			16384uL
		});

		public static readonly BitSet FOLLOW_LPAREN_in_roundExpr2632 = new BitSet(new ulong[]
		{
			2019863513752752896uL,
			33558272uL
		});

		public static readonly BitSet FOLLOW_expr_in_roundExpr2634 = new BitSet(new ulong[]
		{
			1024uL
		});

		/// <summary>
		/// Bit 33 alone: ROUND's second argument is a NATURAL literal, then RPAREN.
		/// </summary>
		public static readonly BitSet FOLLOW_COMMA_in_roundExpr2637 = new BitSet(new ulong[]
		{
			8589934592uL
		});

		public static readonly BitSet FOLLOW_NATURAL_in_roundExpr2639 = new BitSet(new ulong[]
		{
			32768uL
		});

		public static readonly BitSet FOLLOW_RPAREN_in_roundExpr2641 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_set_in_rangeExpr2669 = new BitSet(new ulong[]
		{
			16384uL
		});

		public static readonly BitSet FOLLOW_LPAREN_in_rangeExpr2679 = new BitSet(new ulong[]
		{
			31894427140096uL
		});

		/// <summary>
		/// The element after RANGEBEGIN or RANGEEND and LPAREN is a variableExpr, and it must be
		/// followed by RPAREN, so the call takes exactly one argument.
		/// </summary>
		public static readonly BitSet FOLLOW_variableExpr_in_rangeExpr2681 = new BitSet(new ulong[]
		{
			32768uL
		});

		public static readonly BitSet FOLLOW_RPAREN_in_rangeExpr2683 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_IDENTIFIER_in_functionCallExpr2711 = new BitSet(new ulong[]
		{
			16384uL
		});

		public static readonly BitSet FOLLOW_LPAREN_in_functionCallExpr2713 = new BitSet(new ulong[]
		{
			2019863513752752896uL,
			33558272uL
		});

		public static readonly BitSet FOLLOW_expr_in_functionCallExpr2715 = new BitSet(new ulong[]
		{
			32768uL
		});

		public static readonly BitSet FOLLOW_RPAREN_in_functionCallExpr2718 = new BitSet(new ulong[]
		{
			2uL
		});

		/// <summary>
		/// The second word 33562368 is the expr start word plus 4096 (WHEN, 76). A CASE either
		/// gives an expression to compare against or goes straight to its first WHEN.
		/// </summary>
		public static readonly BitSet FOLLOW_CASE_in_caseExpr2746 = new BitSet(new ulong[]
		{
			2019863513752752896uL,
			33562368uL
		});

		public static readonly BitSet FOLLOW_expr_in_caseExpr2754 = new BitSet(new ulong[]
		{
			0uL,
			4096uL
		});

		public static readonly BitSet FOLLOW_WHEN_in_caseExpr2769 = new BitSet(new ulong[]
		{
			2019863513752752896uL,
			33558272uL
		});

		public static readonly BitSet FOLLOW_expr_in_caseExpr2783 = new BitSet(new ulong[]
		{
			0uL,
			8192uL
		});

		public static readonly BitSet FOLLOW_THEN_in_caseExpr2794 = new BitSet(new ulong[]
		{
			2019863513752752896uL,
			33558272uL
		});

		/// <summary>
		/// 53248 in the second word = 2^15 + 2^14 + 2^12: after a THEN result comes END (79), ELSE
		/// (78) or another WHEN (76).
		/// </summary>
		public static readonly BitSet FOLLOW_expr_in_caseExpr2800 = new BitSet(new ulong[]
		{
			0uL,
			53248uL
		});

		public static readonly BitSet FOLLOW_ELSE_in_caseExpr2814 = new BitSet(new ulong[]
		{
			2019863513752752896uL,
			33558272uL
		});

		public static readonly BitSet FOLLOW_expr_in_caseExpr2820 = new BitSet(new ulong[]
		{
			0uL,
			32768uL
		});

		public static readonly BitSet FOLLOW_END_in_caseExpr2830 = new BitSet(new ulong[]
		{
			2uL
		});

		/// <summary>
		/// 131074 is DOT plus &lt;EOR&gt;, and the second word 65536 is SLASH (80). A path may
		/// continue with either separator or stop.
		/// </summary>
		public static readonly BitSet FOLLOW_set_in_pathIdentifier2859 = new BitSet(new ulong[]
		{
			131074uL,
			65536uL
		});

		public static readonly BitSet FOLLOW_pathIdentifierPart_in_pathIdentifier2875 = new BitSet(new ulong[]
		{
			2uL
		});

		/// <summary>
		/// 70144 = 65536 + 4096 + 512: after a separator comes QUOTED_IDENTIFIER, IDENTIFIER or
		/// ASTERISK, so a path such as a.* can end in an asterisk.
		/// </summary>
		public static readonly BitSet FOLLOW_set_in_pathIdentifierPart2896 = new BitSet(new ulong[]
		{
			70144uL
		});

		public static readonly BitSet FOLLOW_set_in_pathIdentifierPart2921 = new BitSet(new ulong[]
		{
			131074uL,
			65536uL
		});

		public static readonly BitSet FOLLOW_pathIdentifierPart_in_pathIdentifierPart2941 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_ASTERISK_in_pathIdentifierPart2951 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_EOF_in_pathIdentifierPart2962 = new BitSet(new ulong[]
		{
			2uL
		});

		/// <summary>
		/// The operator rules match one token out of a set and then end, so each of their follow
		/// sets is just &lt;EOR&gt;.
		/// </summary>
		public static readonly BitSet FOLLOW_set_in_andOrOperator0 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_set_in_comparisonOperator0 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_set_in_arithmeticOperator0 = new BitSet(new ulong[]
		{
			2uL
		});

		public static readonly BitSet FOLLOW_set_in_unaryOperator0 = new BitSet(new ulong[]
		{
			2uL
		});
	}
}
