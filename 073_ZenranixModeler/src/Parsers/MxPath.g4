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

// Named by the token describer and autocompletion; the lexer below emits BRACKET_OPEN and
// BRACKET_CLOSE for square brackets, and qualified names as QUALIFIED_NAME.
tokens { LSQBR, RSQBR, QUALIFIED_NAME_CALLABLE }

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

// Token types 9 and 10 (INTEGER, FLOAT) are read by number in the autocompletion listener.
BRACKET_OPEN  : '[' ;
BRACKET_CLOSE : ']' ;
OR            : 'or' ;
AND           : 'and' ;
EQUALS        : '=' ;
NOT_EQUALS    : '!=' ;
LESS_EQUAL    : '<=' ;
GREATER_EQUAL : '>=' ;
INTEGER       : DIGIT+ ;
FLOAT         : DIGIT+ '.' DIGIT* | '.' DIGIT+ ;
LESS          : '<' ;
GREATER       : '>' ;
PLUS          : '+' ;
MINUS         : '-' ;
MULTIPLY      : '*' ;
DIV           : 'div' ;
MOD           : 'mod' ;
BOOLEAN       : 'true' | 'false' ;
EMPTY_TERM    : 'empty' ;
NULL          : 'NULL' ;
ID_IDENTIFIER : 'id' ;
PATH_SEPARATOR : '/' ;
LPAREN        : '(' ;
R_PAREN       : ')' ;
COMMA         : ',' ;

// '' inside a string stands for one quote, "" inside a double-quoted one for one double quote.
STRING               : '\'' ( ~'\'' | '\'\'' )* '\'' ;
DOUBLE_QUOTED_STRING : '"' ( ~'"' | '""' )* '"' ;

VARIABLE       : '$' NAME ;
QUALIFIED_NAME : NAME '.' NAME ;
// Library functions with hyphens: starts-with, string-length, year-from-dateTime, ...
FUNCTION_NAME  : NAME ( '-' [a-zA-Z]+ )+ ;
IDENTIFIER     : NAME ;

WHITESPACE : [ \t\r\n]+ -> channel(HIDDEN) ;

fragment NAME  : [a-zA-Z_] [a-zA-Z0-9_]* ;
fragment DIGIT : [0-9] ;
