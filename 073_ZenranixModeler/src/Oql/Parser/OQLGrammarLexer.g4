/*
 * OQL lexer. Read by OQLGrammarParser.g4 (tokenVocab) and by OqlParser.ParseTokenStream.
 * OQLGrammarLexer.cs is generated from this file (see OQLGrammarParser.g4 for the command).
 *
 * Keywords match in any case (SELECT, select, Select). A keyword is never an identifier: a name
 * that is a keyword is written in double quotes ("Order"), which PathIdentifier.ValidName does.
 * A double quote that is not closed (while typing) is the single DOUBLE_QUOTE token, so the path
 * around it still parses and the autocompletion sees the open quote.
 */
lexer grammar OQLGrammarLexer;

options { caseInsensitive = true; }

// Query structure
SELECT      : 'SELECT';
DISTINCT    : 'DISTINCT';
FROM        : 'FROM';
AS          : 'AS';
WHERE       : 'WHERE';
GROUP       : 'GROUP';
BY          : 'BY';
HAVING      : 'HAVING';
ORDER       : 'ORDER';
ASC         : 'ASC';
DESC        : 'DESC';
LIMIT       : 'LIMIT';
OFFSET      : 'OFFSET';
UNION       : 'UNION';
ALL         : 'ALL';

// Joins
JOIN        : 'JOIN';
INNER       : 'INNER';
LEFT        : 'LEFT';
RIGHT       : 'RIGHT';
FULL        : 'FULL';
OUTER       : 'OUTER';
ON          : 'ON';

// Logic and predicates
AND         : 'AND';
OR          : 'OR';
NOT         : 'NOT';
LIKE        : 'LIKE';
IN          : 'IN';
IS          : 'IS';
EXISTS      : 'EXISTS';
NULL        : 'NULL';
TRUE        : 'TRUE';
FALSE       : 'FALSE';
CASE        : 'CASE';
WHEN        : 'WHEN';
THEN        : 'THEN';
ELSE        : 'ELSE';
END         : 'END';

// Aggregates
SUM         : 'SUM';
COUNT       : 'COUNT';
AVG         : 'AVG';
MIN         : 'MIN';
MAX         : 'MAX';

// Functions with their own syntax. The other functions (LENGTH, LOWER, UPPER, REPLACE, ROUND,
// COALESCE, RANGEBEGIN, RANGEEND, ...) are called by their name, an IDENTIFIER, which is how
// OqlQueryLanguage colours them.
CAST        : 'CAST';
DATEDIFF    : 'DATEDIFF';
DATEPART    : 'DATEPART';

// Data types of CAST
BOOLEAN     : 'BOOLEAN';
DATETIME    : 'DATETIME';
DECIMAL     : 'DECIMAL';
FLOAT       : 'FLOAT';
INTEGER     : 'INTEGER';
LONG        : 'LONG';
STRING      : 'STRING';

// Date parts of DATEPART and DATEDIFF (the names of DatePartType)
YEAR        : 'YEAR';
QUARTER     : 'QUARTER';
MONTH       : 'MONTH';
DAYOFYEAR   : 'DAYOFYEAR';
DAY         : 'DAY';
WEEK        : 'WEEK';
WEEKDAY     : 'WEEKDAY';
HOUR        : 'HOUR';
MINUTE      : 'MINUTE';
SECOND      : 'SECOND';
MILLISECOND : 'MILLISECOND';

// Operators and punctuation (the operators are those BinaryExpr takes: ':' divides, '%' is the
// modulo, '^' the power; '/' separates the steps of a path)
EQUAL            : '=';
NOT_EQUAL        : '!=';
LESS_OR_EQUAL    : '<=';
GREATER_OR_EQUAL : '>=';
LESS             : '<';
GREATER          : '>';
PLUS             : '+';
MINUS            : '-';
ASTERISK         : '*';
DIV              : ':';
MOD              : '%';
EXP              : '^';
LPAREN           : '(';
RPAREN           : ')';
COMMA            : ',';
SEMICOLON        : ';';
DOT              : '.';
SLASH            : '/';

// Values and names
NATURAL           : DIGIT+;
REAL              : DIGIT+ '.' DIGIT+ EXPONENT? | DIGIT+ EXPONENT;
STRING_LITERAL    : '\'' ( ~'\'' | '\'\'' )* '\'';
VARIABLE          : '$' IDENTIFIER_START IDENTIFIER_PART*;
IDENTIFIER        : IDENTIFIER_START IDENTIFIER_PART*;
QUOTED_IDENTIFIER : '"' ~["\r\n]+ '"';
DOUBLE_QUOTE      : '"';

WHITESPACE : [ \t\r\n]+ -> channel(HIDDEN);

// A string that is not closed yet ('abc while typing) and any other character are tokens of their
// own, as in the older OQL lexer (INCOMPLETE_STRING_LITERAL, WILDCARD): the parser takes neither and
// reports it, and the token stream still covers the whole text, which the syntax colouring needs
// (it adds the token texts in order).
INCOMPLETE_STRING_LITERAL : '\'' ( ~'\'' | '\'\'' )*;
WILDCARD                  : .;

fragment DIGIT            : [0-9];
fragment EXPONENT         : 'E' [+-]? DIGIT+;
fragment IDENTIFIER_START : [A-Z_];
fragment IDENTIFIER_PART  : [A-Z0-9_];
