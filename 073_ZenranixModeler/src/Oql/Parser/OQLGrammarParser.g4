/*
 * OQL parser. OqlParser.ParseOqlQuery parses with it and OqlParserListener builds the Oql.Ast
 * query from its parse tree (the rules, labels and token names below are the ones the listener,
 * OqlBaseListener, IOQLGrammarParserListener and the autocompletion read). For example:
 *   SELECT c.Name AS N, COUNT(o.ID) AS Orders
 *   FROM Module.Customer AS c
 *   LEFT OUTER JOIN c/Module.Order_Customer/Module.Order AS o
 *   WHERE c.Age > $MinimumAge
 *   GROUP BY c.Name
 *   ORDER BY N
 *   LIMIT 10 OFFSET 20
 * OQLGrammarLexer.cs, OQLGrammarParser.cs and OQLGrammarParserBaseListener.cs are generated from
 * this file and OQLGrammarLexer.g4 (the generated IOQLGrammarParserListener is not taken: the
 * tree's own src/Parsers/IOQLGrammarParserListener.cs is the same):
 *   npx antlr-ng -Dlanguage=CSharp -p Zenranix.Modeler.Parsers -o OUT OQLGrammarLexer.g4 OQLGrammarParser.g4
 */
parser grammar OQLGrammarParser;

options { tokenVocab = OQLGrammarLexer; }

// A stored query may end in a semicolon.
oqlQuery
    : unionQuery SEMICOLON? EOF
    ;

// The ORDER BY, LIMIT and OFFSET of a union apply to the whole result.
unionQuery
    : firstSelectQuery (unionOperator selectQuery)* orderByClause? limitClause? offsetClause?
    ;

firstSelectQuery
    : selectQuery
    ;

unionOperator
    : UNION ALL?
    ;

// SELECT ... FROM ... or FROM ... SELECT ...
selectQuery
    : selectClause tableExpression
    | tableExpression selectClause
    ;

tableExpression
    : fromClause whereClause? groupByClause?
    ;

whereClause
    : WHERE expr
    ;

groupByClause
    : GROUP BY expr (COMMA expr)* havingClause?
    ;

havingClause
    : HAVING expr
    ;

// A trailing comma parses: OqlParserListener adds an EmptySelectColumn for it, which
// SelectClause reports (CE6783, "SELECT clause cannot end with comma.").
selectClause
    : SELECT DISTINCT? (ASTERISK | selectColumn (COMMA selectColumn)* COMMA?)
    ;

selectColumn
    : expr (AS? aliasSpec)?
    ;

aliasSpec
    : IDENTIFIER
    ;

fromClause
    : FROM fromElement join*
    ;

fromElement
    : (pathIdentifier | subQuery) (AS? aliasSpec)?
    ;

subQuery
    : LPAREN unionQuery RPAREN
    ;

// A comma join is a cross join and has no condition. A keyword join over an association path
// (c/Module.Order_Customer/Module.Order) needs no ON.
join
    : COMMA fromElement
    | joinType fromElement joinOnCondition?
    ;

joinOnCondition
    : ON expr
    ;

joinType
    : (INNER | LEFT OUTER? | RIGHT OUTER? | FULL OUTER?)? JOIN
    ;

orderByClause
    : ORDER BY orderByElement (COMMA orderByElement)*
    ;

orderByElement
    : pathIdentifier (ASC | DESC)?
    ;

limitClause
    : LIMIT NATURAL
    ;

offsetClause
    : OFFSET NATURAL
    ;

expr
    : andExpr (OR andExpr)*
    ;

andExpr
    : notExpr (AND notExpr)*
    ;

notExpr
    : NOT? predicateExpr
    ;

predicateExpr
    : existsExpr
    | comparisonExpr (likeClause | inClause | isNullClause)?
    ;

likeClause
    : NOT? LIKE likeExpr
    ;

// A LIKE pattern is a literal or a variable, or a concatenation of them ('%' + $Name + '%').
likeExpr
    : literalOrVariableExpr (PLUS literalOrVariableExpr)*
    ;

inClause
    : NOT? IN (subQuery | LPAREN literalOrVariableExpr (COMMA literalOrVariableExpr)* RPAREN | variableExpr)
    ;

isNullClause
    : IS NOT? NULL
    ;

existsExpr
    : EXISTS subQuery
    ;

comparisonExpr
    : lhsArithmeticExpr (comparisonOperator arithmeticExpr)?
    ;

lhsArithmeticExpr
    : arithmeticExpr
    ;

comparisonOperator
    : op=(EQUAL | NOT_EQUAL | LESS | GREATER | LESS_OR_EQUAL | GREATER_OR_EQUAL)
    ;

arithmeticExpr
    : multiplyExpr (additiveOperator multiplyExpr)*
    ;

additiveOperator
    : PLUS
    | MINUS
    ;

multiplyExpr
    : powerExpr (multiplyOperator powerExpr)*
    ;

multiplyOperator
    : ASTERISK
    | DIV
    | MOD
    ;

powerExpr
    : unaryExpr (EXP unaryExpr)*
    ;

unaryExpr
    : op=(PLUS | MINUS)? primaryExpr
    ;

primaryExpr
    : literalOrVariableExpr
    | aggregateColumn
    | functionCall
    | caseExpr
    | subQuery
    | LPAREN expr RPAREN
    | pathIdentifier
    ;

literalOrVariableExpr
    : literalExpr
    | variableExpr
    | booleanExpr
    ;

literalExpr
    : NATURAL
    | REAL
    | STRING_LITERAL
    | NULL
    ;

variableExpr
    : VARIABLE
    ;

booleanExpr
    : TRUE
    | FALSE
    ;

// COUNT(*) has its COUNT on this rule; the other aggregates name their function through
// aggregateFunction.
aggregateColumn
    : COUNT LPAREN ASTERISK RPAREN
    | aggregateFunction LPAREN expr RPAREN
    ;

aggregateFunction
    : SUM
    | COUNT
    | AVG
    | MIN
    | MAX
    ;

functionCall
    : castExpr
    | datePartExpr
    | dateDiffExpr
    | genericFunctionCall
    ;

castExpr
    : CAST LPAREN expr AS dataType RPAREN
    ;

dataType
    : BOOLEAN
    | DATETIME
    | DECIMAL
    | FLOAT
    | INTEGER
    | LONG
    | STRING
    ;

// DATEPART(YEAR, Date) or DATEPART(YEAR, Date, 'Europe/Amsterdam'): the last argument is a time
// zone name.
datePartExpr
    : DATEPART LPAREN datePartType exprComma=COMMA expr (tzComma=COMMA STRING_LITERAL)? RPAREN
    ;

dateDiffExpr
    : DATEDIFF LPAREN datePartType exprComma=COMMA expr COMMA expr (tzComma=COMMA STRING_LITERAL)? RPAREN
    ;

datePartType
    : op=(YEAR | QUARTER | MONTH | DAYOFYEAR | DAY | WEEK | WEEKDAY | HOUR | MINUTE | SECOND | MILLISECOND)
    ;

// LENGTH(Name), ROUND(Price, 2), COALESCE(a, b, c), RANGEBEGIN($Range), ...: the function is
// named by an IDENTIFIER; FunctionCallExpr reports a name it does not know.
genericFunctionCall
    : functionName=IDENTIFIER LPAREN (expr (COMMA expr)*)? RPAREN
    ;

caseExpr
    : CASE switchExpr? (WHEN expr THEN expr)+ (ELSE expr)? END
    ;

switchExpr
    : expr
    ;

// Module.Entity, alias.Attribute, alias/Module.Association/Module.Entity, Sales."Order", alias.*.
// A path may end in a separator while it is being typed ("Module."): PathIdentifier reports it.
pathIdentifier
    : (pathIdentifierPart | quotedPathContinuation) pathIdentifierContinuation*
    ;

pathIdentifierContinuation
    : (DOT | SLASH) (pathIdentifierPart | quotedPathContinuation | ASTERISK)?
    ;

pathIdentifierPart
    : IDENTIFIER
    | QUOTED_IDENTIFIER
    ;

// A quote that is not closed yet: "Cust
quotedPathContinuation
    : DOUBLE_QUOTE pathIdentifierPart?
    ;
