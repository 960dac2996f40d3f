// Microflow expressions (ANTLR 4). MxExpressionsLexer.cs and MxExpressionsParser.cs beside this file are generated
// from it by antlr-ng 1.0.10:
//   npx antlr-ng -Dlanguage=CSharp -p Zenranix.Modeler.Parsers -o OUT MxExpressions.g4
// IMxExpressionsListener.cs and MxExpressionsBaseListener.cs in this folder are the listener of this grammar (kept as
// they are); 098 src/Expressions/MicroflowExpressionParser.cs builds the Expr tree from its contexts.
//
// The syntax is the one of the older ANTLR 3 MicroflowExpression grammar (073 src/Microflows/Expressions):
//   if $Order/Total >= 10.5 then 'it''s big' else empty
//   toUpperCase($Customer/Name) + ' ' + @Module.Constant + [%CurrentDateTime%]
//   $Order/Module.Order_Customer/Module.Customer/Name = Module.Status.Open
// Division is ':' or 'div'; '/' is the member path.
grammar MxExpressions;

// ---- microflow expressions ----

mxExpression
    : expr EOF
    ;

expr
    : ifExpr
    | orExpr
    ;

// the else branch is labelled: the AST listener builds an IfExpr only when it is there
ifExpr
    : IF condition=orExpr THEN thenExpr=expr ELSE elseExpr=expr
    ;

// the primary expressions of microflow expressions, next to the literals, function calls and parentheses
primaryExprHook
    : constantExpr
    | xasTokenExpr
    | enumerationValue
    | variableReference
    ;

multiplicativeExprOp
    : STAR
    | COLON
    | DIV
    | MOD
    ;

constantExpr
    : CONSTANT
    ;

// a runtime token, [%CurrentDateTime%]
xasTokenExpr
    : XAS
    ;

enumerationValue
    : ENUMERATION_VALUE
    ;

// /Attribute, or /Module.Association with an optional /Module.Entity/... after it
pathPart
    : SLASH member
    ;

attribute
    : IDENTIFIER
    ;

associationPath
    : QUALIFIED_NAME (SLASH entityPath)?
    ;

entityPath
    : QUALIFIED_NAME pathPart?
    ;

variableReference
    : VARIABLE pathPart?
    ;

// ---- operators, literals and function calls ----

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
    : additiveExpr (op=(LESS_THAN | GREATER_THAN | LESS_THAN_OR_EQUAL | GREATER_THAN_OR_EQUAL) additiveExpr)?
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

unaryExpr
    : MINUS? primaryExpr
    ;

primaryExpr
    : LPAREN expr RPAREN
    | literalExprHook
    | functionCall
    | primaryExprHook
    ;

literalExprHook
    : literalExpr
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
    : functionCallNameHook LPAREN (expr (COMMA expr)*)? RPAREN
    ;

functionCallNameHook
    : functionCallName
    ;

functionCallName
    : IDENTIFIER
    ;

member
    : attribute
    | associationPath
    ;

// ---- tokens ----

// keywords come before IDENTIFIER: of two matches of one length the first rule wins, the longest match wins over both
// ("iffy" is an identifier)
IF : 'if' ;
THEN : 'then' ;
ELSE : 'else' ;
OR : 'or' ;
AND : 'and' ;
DIV : 'div' ;
MOD : 'mod' ;
BOOLEAN : 'true' | 'false' ;
EMPTY_TERM : 'empty' ;
NULL : 'null' ;

EQUALS : '=' ;
NOT_EQUALS : '!=' ;
LESS_THAN_OR_EQUAL : '<=' ;
GREATER_THAN_OR_EQUAL : '>=' ;
LESS_THAN : '<' ;
GREATER_THAN : '>' ;
PLUS : '+' ;
MINUS : '-' ;
STAR : '*' ;
COLON : ':' ;
LPAREN : '(' ;
RPAREN : ')' ;
COMMA : ',' ;
SLASH : '/' ;

INTEGER : DIGIT+ ;
FLOAT : DIGIT+ '.' DIGIT* | '.' DIGIT+ ;
// a quote inside a string is written twice: 'it''s'
STRING : '\'' (~'\'' | '\'\'')* '\'' ;

ENUMERATION_VALUE : NAME '.' NAME '.' NAME ;
QUALIFIED_NAME : NAME '.' NAME ;
IDENTIFIER : NAME ;
VARIABLE : '$' NAME ;
CONSTANT : '@' NAME '.' NAME ;
// a runtime token, filled in by the runtime: [%CurrentUser%]
XAS : '[%' NAME '%]' ;

// what is being typed: each comes out as one token, so an error points at all of it, as the
// INCOMPLETE_ tokens of the older grammar did
XVARIABLE : '$' ;
XENUMERATION_VALUE : NAME '.' NAME '.' ;
// a runtime token without its end: [% [%Current [%CurrentUser%
XAAS : '[%' NAME? '%'? ;
// the start of a runtime token
XAST : '[' ;
DOT : '.' ;
// a string without its closing quote
INCOMPLETE_STRING : '\'' (~'\'' | '\'\'')* ;

WHITESPACE : [ \t\r\n]+ -> channel(HIDDEN) ;

// any other character is a token of its own, so the lexer never fails (the parser reports it where it stands)
WILDCARD : . ;

fragment DIGIT : [0-9] ;
fragment NAME : [a-zA-Z_] [a-zA-Z0-9_]* ;
