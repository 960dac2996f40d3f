/*
 * XPath constraint grammar: one or more predicates, e.g.
 *   [Module.Order_Customer/Module.Customer/Name = 'x'][Total > 10 and not(Paid)]
 * Parsed by XPathConstraints/XPathParser, which builds the constraint from the listener events
 * (IMxPathListener, MxPathBaseListener). MxPathLexer.cs and MxPathParser.cs are generated from
 * this file:
 *   npx antlr-ng -Dlanguage=CSharp -p Zenranix.Modeler.Parsers -o OUT MxPath.g4
 * (the generated listener files are not taken: the tree's own stay).
 */
grammar MxPath;

// Named by the token describer (number 36); the lexer emits qualified names as QUALIFIED_NAME.
tokens { QUALIFIED_NAME_CALLABLE }

@parser::members {
    // The end-of-input token type under the name the token describer of XPathParser uses (the
    // C# runtime calls it Eof).
    public const int EOF = Eof;
}

mxPathConstraint
    : predicate+ EOF
    ;

// A location path starting at the context entity: an attribute, or an association followed by
// its entity and further steps.
path
    : pathPart
    ;

pathPart
    : attribute
    | associationPath
    ;

attribute
    : IDENTIFIER
    ;

associationPath
    : QUALIFIED_NAME predicate? (PATH_SEPARATOR entityPath)?
    ;

// Module.Entity[...]/Attribute, Module.Entity/Module.Association/..., or Module.Entity/(expr)
entityPath
    : QUALIFIED_NAME predicate* (PATH_SEPARATOR (pathPart | LPAREN expr R_PAREN))?
    ;

predicate
    : BRACKET_OPEN expr BRACKET_CLOSE
    ;

primaryExprHook
    : idExpr
    | variableReference
    | path
    ;

idExpr
    : ID_IDENTIFIER
    ;

literalExprHook
    : literalExpr
    | doubleQuotedStringExpr
    ;

doubleQuotedStringExpr
    : DOUBLE_QUOTED_STRING
    ;

functionCallNameHook
    : functionCallName
    ;

// $currentObject, $currentUser/System.UserRoles, $Variable/Name
variableReference
    : VARIABLE (PATH_SEPARATOR pathPart)?
    ;

expr
    : orExpr
    ;

orExpr
    : andExpr (OR andExpr)*
    ;

andExpr
    : equalityExpr (AND equalityExpr)*
    ;

equalityExpr
    : relationalExpr (op=(EQUALS | NOT_EQUALS) relationalExpr)?
    ;

relationalExpr
    : additiveExpr (op=(LESS | GREATER | LESS_EQUAL | GREATER_EQUAL) additiveExpr)?
    ;

additiveExpr
    : multiplicativeExpr (additiveExprOp multiplicativeExpr)*
    ;

additiveExprOp
    : PLUS
    | MINUS
    ;

multiplicativeExpr
    : unaryExpr (multiplicativeExprOp unaryExpr)*
    ;

multiplicativeExprOp
    : MULTIPLY
    | DIV
    | MOD
    ;

unaryExpr
    : MINUS unaryExpr
    | primaryExpr
    ;

primaryExpr
    : LPAREN expr R_PAREN
    | literalExprHook
    | functionCall
    | primaryExprHook
    ;

literalExpr
    : BOOLEAN       # literalBoolean
    | EMPTY_TERM    # literalEmpty
    | NULL          # literalNull
    | INTEGER       # literalInteger
    | FLOAT         # literalFloat
    | STRING        # literalString
    ;

functionCall
    : functionCallNameHook LPAREN (expr (COMMA expr)*)? R_PAREN
    ;

// true() and false() are functions of the library as well as literals.
functionCallName
    : IDENTIFIER
    | FUNCTION_NAME
    | QUALIFIED_NAME_CALLABLE
    | BOOLEAN
    ;

// A member step after a separator; the constraint rules reach members through pathPart.
member
    : PATH_SEPARATOR pathPart
    ;

// The token types are numbered in the order of the rules below. Tree code reads some by number:
// the autocompletion listener 9 and 10 (INTEGER, FLOAT), the constraint editor's colouring and
// completion 1 (id), 6-8, 12, 13, 23, 24 (keywords), 9-11, 21, 35 (literals), 31, 34, 36
// (names) and 32 (variables); so new rules go at the end.
ID_IDENTIFIER  : 'id' ;
BRACKET_OPEN   : '[' ;
BRACKET_CLOSE  : ']' ;
// Same characters as BRACKET_OPEN and BRACKET_CLOSE, which come first: never produced.
LSQBR          : '[' ;
RSQBR          : ']' ;
OR             : 'or' ;
AND            : 'and' ;
EMPTY_TERM     : 'empty' ;
INTEGER        : DIGIT+ ;
FLOAT          : DIGIT+ '.' DIGIT* | '.' DIGIT+ ;
// '' inside a string stands for one quote, "" inside a double-quoted one for one double quote.
STRING         : '\'' ( ~'\'' | '\'\'' )* '\'' ;
NULL           : 'NULL' ;
BOOLEAN        : 'true' | 'false' ;
EQUALS         : '=' ;
NOT_EQUALS     : '!=' ;
LESS_EQUAL     : '<=' ;
GREATER_EQUAL  : '>=' ;
LESS           : '<' ;
GREATER        : '>' ;
PLUS           : '+' ;
// A string not closed yet (while typing): shown as a literal, refused by the parser.
INCOMPLETE_STRING : '\'' ( ~'\'' | '\'\'' )* ;
MINUS          : '-' ;
DIV            : 'div' ;
MOD            : 'mod' ;
MULTIPLY       : '*' ;
PATH_SEPARATOR : '/' ;
LPAREN         : '(' ;
R_PAREN        : ')' ;
COMMA          : ',' ;
WHITESPACE     : [ \t\r\n]+ -> channel(HIDDEN) ;
IDENTIFIER     : NAME ;
VARIABLE       : '$' NAME ;
// Library functions with hyphens: starts-with, string-length, year-from-dateTime, ...
FUNCTION_NAME  : NAME ( '-' [a-zA-Z]+ )+ ;
QUALIFIED_NAME : NAME '.' NAME ;
DOUBLE_QUOTED_STRING : '"' ( ~'"' | '""' )* '"' ;

fragment NAME  : [a-zA-Z_] [a-zA-Z0-9_]* ;
fragment DIGIT : [0-9] ;
