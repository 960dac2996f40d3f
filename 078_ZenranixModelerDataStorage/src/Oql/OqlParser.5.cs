/*
 * Recursive-descent rule methods for the OQL parser: date-part keywords, ROUND, a two-keyword
 * range function, single-argument function calls, CASE expressions, slash-separated path
 * identifiers and the operator token sets. Each rule records its first token, matches or consumes
 * tokens, builds an AST node from sub-rule results and then stores the source span as a TextRange.
 * A RecognitionException is reported and recovered inside the same rule, so the caller still gets
 * a result whose node may be null or partly filled. Nested rule calls are wrapped in PushFollow
 * and _fsp-- so the follow stack used for recovery stays balanced. When auto-completion is
 * enabled, a state is pushed before an expected position and popped once IsAfter shows parsing has
 * moved past it.
 */
using System;
using Antlr.Runtime;
using Zenranix.Modeler.DataStorage.Oql.AutoCompletion;
using Zenranix.Modeler.DataStorage.Oql.Ast;
using Zenranix.Modeler.Utility.Expressions;
using DatePartType = Zenranix.Modeler.Oql.Ast.DatePartType;

namespace Zenranix.Modeler.DataStorage.Oql {
	public partial class OqlParser : Parser {
		/// <summary>
		/// Maps one lookahead token to a nullable DatePartType. It picks the branch by the token
		/// type alone (61 for YEAR up to 71 for MILLISECOND) before matching anything. Any other
		/// type throws NoViableAltException, which is caught below. In that case result.result
		/// stays null.
		/// </summary>
		public OqlParser.datePartType_return datePartType() {
			OqlParser.datePartType_return result = new OqlParser.datePartType_return();
			result.Start = this.input.LT(1);
			try {
				int alt1 = 11;
				int LA1_0 = this.input.LA(1);
				if (LA1_0 == 61) {
					alt1 = 1;
				} else if (LA1_0 == 62) {
					alt1 = 2;
				} else if (LA1_0 == 63) {
					alt1 = 3;
				} else if (LA1_0 == 64) {
					alt1 = 4;
				} else if (LA1_0 == 65) {
					alt1 = 5;
				} else if (LA1_0 == 66) {
					alt1 = 6;
				} else if (LA1_0 == 67) {
					alt1 = 7;
				} else if (LA1_0 == 68) {
					alt1 = 8;
				} else if (LA1_0 == 69) {
					alt1 = 9;
				} else if (LA1_0 == 70) {
					alt1 = 10;
				} else {
					// The last branch is reached only after types 61 to 70 have been ruled out, so
					// only 71 is accepted here.
					if (LA1_0 != 71) {
						NoViableAltException nvae = new NoViableAltException("", 58, 0, this.input);
						throw nvae;
					}
					alt1 = 11;
				}
				switch (alt1) {
					case 1:
						this.Match(this.input, 61, OqlParser.FOLLOW_YEAR_in_datePartType2515);
						result.result = new DatePartType?(DatePartType.Year);
						break;
					case 2:
						this.Match(this.input, 62, OqlParser.FOLLOW_QUARTER_in_datePartType2524);
						result.result = new DatePartType?(DatePartType.Quarter);
						break;
					case 3:
						this.Match(this.input, 63, OqlParser.FOLLOW_MONTH_in_datePartType2533);
						result.result = new DatePartType?(DatePartType.Month);
						break;
					case 4:
						this.Match(this.input, 64, OqlParser.FOLLOW_DAYOFYEAR_in_datePartType2542);
						result.result = new DatePartType?(DatePartType.DayOfYear);
						break;
					case 5:
						this.Match(this.input, 65, OqlParser.FOLLOW_DAY_in_datePartType2550);
						result.result = new DatePartType?(DatePartType.Day);
						break;
					case 6:
						this.Match(this.input, 66, OqlParser.FOLLOW_WEEK_in_datePartType2560);
						result.result = new DatePartType?(DatePartType.Week);
						break;
					case 7:
						this.Match(this.input, 67, OqlParser.FOLLOW_WEEKDAY_in_datePartType2569);
						result.result = new DatePartType?(DatePartType.Weekday);
						break;
					case 8:
						this.Match(this.input, 68, OqlParser.FOLLOW_HOUR_in_datePartType2578);
						result.result = new DatePartType?(DatePartType.Hour);
						break;
					case 9:
						this.Match(this.input, 69, OqlParser.FOLLOW_MINUTE_in_datePartType2587);
						result.result = new DatePartType?(DatePartType.Minute);
						break;
					case 10:
						this.Match(this.input, 70, OqlParser.FOLLOW_SECOND_in_datePartType2596);
						result.result = new DatePartType?(DatePartType.Second);
						break;
					case 11:
						this.Match(this.input, 71, OqlParser.FOLLOW_MILLISECOND_in_datePartType2605);
						result.result = new DatePartType?(DatePartType.Millisecond);
						break;
				}
				// LT(-1) is the token just consumed, so Start and Stop bracket exactly the matched
				// keyword.
				result.Stop = this.input.LT(-1);
			} catch (RecognitionException error3) {
				this.ReportError(error3);
				this.Recover(this.input, error3);
			}
			return result;
		}

		/// <summary>
		/// Parses ROUND ( expr , NATURAL ) into a RoundExpr. The places argument must be a NATURAL
		/// token rather than an expression, so it is converted with Int32.Parse.
		/// </summary>
		public OqlParser.roundExpr_return roundExpr(OqlScope scope) {
			OqlParser.roundExpr_return result = new OqlParser.roundExpr_return();
			result.Start = this.input.LT(1);
			IToken places = null;
			OqlParser.expr_return ex = null;
			try {
				this.Match(this.input, 72, OqlParser.FOLLOW_ROUND_in_roundExpr2630);
				this.Match(this.input, 14, OqlParser.FOLLOW_LPAREN_in_roundExpr2632);
				this.PushFollow(OqlParser.FOLLOW_expr_in_roundExpr2634);
				ex = this.expr(scope);
				// Pops the follow set pushed for the nested expr call so the recovery stack
				// matches the call depth.
				this.state._fsp--;
				this.Match(this.input, 10, OqlParser.FOLLOW_COMMA_in_roundExpr2637);
				places = (IToken)this.Match(this.input, 33, OqlParser.FOLLOW_NATURAL_in_roundExpr2639);
				this.Match(this.input, 15, OqlParser.FOLLOW_RPAREN_in_roundExpr2641);
				// For example, "ROUND(price, 2)" yields RoundExpr(price, 2). A NATURAL too large
				// for an int makes Int32.Parse throw OverflowException, which the
				// RecognitionException handler does not catch.
				result.result = new RoundExpr((ex != null ? ex.result : null), Int32.Parse(places.Text));
				result.Stop = this.input.LT(-1);
				// The range is the start token's line and column plus the length of the text from
				// the start token through the last consumed token. For "ROUND(price, 2)" at column
				// 4, that gives column 4 and length 15.
				result.result.Range = new TextRange(
					((result.Start.Line)), 
					((result.Start).CharPositionInLine), 
					this.input.ToString(result.Start, this.input.LT(-1)).Length);
			} catch (RecognitionException error) {
				this.ReportError(error);
				this.Recover(this.input, error);
			}
			return result;
		}

		/// <summary>
		/// Accepts either of the two keyword tokens 73 or 74, followed by a parenthesised variable
		/// expression. The keyword token itself is passed to RangeExpr so the node can tell which
		/// one was used.
		/// </summary>
		public OqlParser.rangeExpr_return rangeExpr(OqlScope scope) {
			OqlParser.rangeExpr_return result = new OqlParser.rangeExpr_return();
			result.Start = this.input.LT(1);
			IToken b = null;
			OqlParser.variableExpr_return str = null;
			try {
				b = this.input.LT(1);
				// This is a set match done by hand. The token is checked, consumed, and
				// errorRecovery is cleared, because a successful match ends any recovery mode.
				if ((this.input.LA(1) < 73) || (this.input.LA(1) > 74)) {
					MismatchedSetException mse = new MismatchedSetException(null, this.input);
					throw mse;
				}
				this.input.Consume();
				this.state.errorRecovery = false;
				this.Match(this.input, 14, OqlParser.FOLLOW_LPAREN_in_rangeExpr2679);
				this.PushFollow(OqlParser.FOLLOW_variableExpr_in_rangeExpr2681);
				str = this.variableExpr();
				this.state._fsp--;
				this.Match(this.input, 15, OqlParser.FOLLOW_RPAREN_in_rangeExpr2683);
				result.result = new RangeExpr(b, (str != null ? str.result : null));
				result.Stop = this.input.LT(-1);
				result.result.Range = new TextRange(
					((result.Start.Line)), 
					((result.Start).CharPositionInLine), 
					this.input.ToString(result.Start, this.input.LT(-1)).Length);
			} catch (RecognitionException error) {
				this.ReportError(error);
				this.Recover(this.input, error);
			}
			return result;
		}

		/// <summary>
		/// Parses IDENTIFIER ( expr ) with exactly one argument expression. The function name is
		/// kept as raw identifier text, so no name resolution happens here.
		/// </summary>
		public OqlParser.functionCallExpr_return functionCallExpr(OqlScope scope) {
			OqlParser.functionCallExpr_return result = new OqlParser.functionCallExpr_return();
			result.Start = this.input.LT(1);
			IToken identifier = null;
			OqlParser.expr_return ex = null;
			try {
				identifier = (IToken)this.Match(this.input, 12, OqlParser.FOLLOW_IDENTIFIER_in_functionCallExpr2711);
				this.Match(this.input, 14, OqlParser.FOLLOW_LPAREN_in_functionCallExpr2713);
				this.PushFollow(OqlParser.FOLLOW_expr_in_functionCallExpr2715);
				ex = this.expr(scope);
				this.state._fsp--;
				this.Match(this.input, 15, OqlParser.FOLLOW_RPAREN_in_functionCallExpr2718);
				result.result = new FunctionCallExpr(identifier.Text, (ex != null ? ex.result : null));
				result.Stop = this.input.LT(-1);
				result.result.Range = new TextRange(
					((result.Start.Line)), 
					((result.Start).CharPositionInLine), 
					this.input.ToString(result.Start, this.input.LT(-1)).Length);
			} catch (RecognitionException error) {
				this.ReportError(error);
				this.Recover(this.input, error);
			}
			return result;
		}

		/// <summary>
		/// Parses CASE [switch] WHEN cond THEN value ... [ELSE value] END into the node held in
		/// result.result. The optional switch expression is also kept locally so that each WHEN's
		/// auto-completion state can see what the conditions are compared against.
		/// </summary>
		public OqlParser.caseExpr_return caseExpr(OqlScope scope) {
			OqlParser.caseExpr_return result = new OqlParser.caseExpr_return();
			result.Start = this.input.LT(1);
			OqlParser.expr_return switchEx = null;
			OqlParser.expr_return conditionEx = null;
			OqlParser.expr_return thenEx = null;
			OqlParser.expr_return elseEx = null;
			Expr switchExpr = null;
			try {
				this.Match(this.input, 75, OqlParser.FOLLOW_CASE_in_caseExpr2746);
				int alt2 = 2;
				int LA2_0 = this.input.LA(1);
				// This lookahead set holds the token types that can begin an expression. Only when
				// the token after CASE is in this set is it parsed as a switch expression;
				// otherwise the parser goes straight to the WHEN clauses.
				if ((((((((((LA2_0 == 12) || (LA2_0 == 14)) || (LA2_0 == 16)) || (LA2_0 == 33)) || (LA2_0 == 35)) || (LA2_0 == 37)) || 
				((LA2_0 >= 40) && (LA2_0 <= 50))) || 
				((LA2_0 >= 58) && (LA2_0 <= 60))) || 
				((LA2_0 >= 72) && (LA2_0 <= 75))) || (LA2_0 == 89)) {
					alt2 = 1;
				}
				if (alt2 == 1) {
					this.PushFollow(OqlParser.FOLLOW_expr_in_caseExpr2754);
					switchEx = this.expr(scope);
					this.state._fsp--;
					switchExpr = result.result.SwitchExpr = (switchEx != null ? switchEx.result : null);
				}
				// cnt4 counts WHEN clauses. A CASE with no WHEN throws EarlyExitException on the
				// first iteration, while later iterations leave the loop when the next token is
				// not WHEN.
				int cnt4 = 0;
				for (;;) {
					int alt4 = 2;
					int LA4_0 = this.input.LA(1);
					if (LA4_0 == 76) {
						alt4 = 1;
					}
					if (alt4 == 1) {
						this.Match(this.input, 76, OqlParser.FOLLOW_WHEN_in_caseExpr2769);
						// The pushed RhsState covers the WHEN condition, so completion offered
						// inside the condition knows the scope and switch expression.
						if (this.autoCompletionEnabled) {
							this.autoCompletion.Push(new RhsState(this.context, scope, switchExpr));
						}
						this.PushFollow(OqlParser.FOLLOW_expr_in_caseExpr2783);
						conditionEx = this.expr(scope);
						this.state._fsp--;
						// The state is popped only if the parser has moved past the condition's
						// start token. If the caret lies inside the condition, the state remains
						// on the auto-completion stack.
						if ((this.autoCompletionEnabled && this.IsAfter((conditionEx != null ? conditionEx.Start : null)))) {
							this.autoCompletion.Pop();
						}
						this.Match(this.input, 77, OqlParser.FOLLOW_THEN_in_caseExpr2794);
						this.PushFollow(OqlParser.FOLLOW_expr_in_caseExpr2800);
						thenEx = this.expr(scope);
						this.state._fsp--;
						// Condition and value are appended as a pair in source order. Either may
						// be null if its sub-rule recovered from an error.
						result.result.AddWhen((conditionEx != null ? conditionEx.result : null), (thenEx != null ? thenEx.result : null));
					} else {
						if (cnt4 >= 1) {
							break;
						}
						EarlyExitException eee = new EarlyExitException(60, this.input);
						throw eee;
					}
					cnt4++;
				}
				int alt3 = 2;
				int LA3_0 = this.input.LA(1);
				if (LA3_0 == 78) {
					alt3 = 1;
				}
				if (alt3 == 1) {
					this.Match(this.input, 78, OqlParser.FOLLOW_ELSE_in_caseExpr2814);
					this.PushFollow(OqlParser.FOLLOW_expr_in_caseExpr2820);
					elseEx = this.expr(scope);
					this.state._fsp--;
					result.result.ElseExpr = (elseEx != null ? elseEx.result : null);
				}
				// END is required even when ELSE is absent. Its position also fixes the end of the
				// recorded range.
				this.Match(this.input, 79, OqlParser.FOLLOW_END_in_caseExpr2830);
				result.Stop = this.input.LT(-1);
				result.result.Range = new TextRange(
					((result.Start.Line)), 
					((result.Start).CharPositionInLine), 
					this.input.ToString(result.Start, this.input.LT(-1)).Length);
			} catch (RecognitionException error) {
				this.ReportError(error);
				this.Recover(this.input, error);
			}
			return result;
		}

		/// <summary>
		/// Parses a path that starts with an IDENTIFIER or token 16. Any following slash-separated
		/// parts are appended to the same PathIdentifier by pathIdentifierPart.
		/// </summary>
		public OqlParser.pathIdentifier_return pathIdentifier(OqlScope scope) {
			OqlParser.pathIdentifier_return result = new OqlParser.pathIdentifier_return();
			result.Start = this.input.LT(1);
			IToken part = null;
			try {
				part = this.input.LT(1);
				if (((this.input.LA(1) == 12) || (this.input.LA(1) == 16))) {
					this.input.Consume();
					this.state.errorRecovery = false;
				} else {
					MismatchedSetException mse = new MismatchedSetException(null, this.input);
					throw mse;
				}
				// The node is created before the tail is parsed because pathIdentifierPart adds
				// tokens to this same instance.
				result.result = new PathIdentifier(part);
				int alt5 = 2;
				int LA5_0 = this.input.LA(1);
				// The tail is optional. It is entered only when the next token is one of the two
				// separator types, 17 or 80.
				if (((LA5_0 == 17) || (LA5_0 == 80))) {
					alt5 = 1;
				}
				if (alt5 == 1) {
					this.PushFollow(OqlParser.FOLLOW_pathIdentifierPart_in_pathIdentifier2875);
					this.pathIdentifierPart(result.result, scope);
					this.state._fsp--;
				}
				result.Stop = this.input.LT(-1);
				result.result.Range = new TextRange(
					((result.Start.Line)), 
					((result.Start).CharPositionInLine), 
					this.input.ToString(result.Start, this.input.LT(-1)).Length);
			} catch (RecognitionException error) {
				this.ReportError(error);
				this.Recover(this.input, error);
			}
			return result;
		}

		public void pathIdentifierPart(PathIdentifier result, OqlScope scope) {
			IToken slash = null;
			IToken text = null;
			IToken asterisk = null;
			try {
				slash = this.input.LT(1);
				if (((this.input.LA(1) == 17) || (this.input.LA(1) == 80))) {
					this.input.Consume();
					this.state.errorRecovery = false;
				} else {
					MismatchedSetException mse = new MismatchedSetException(null, this.input);
					throw mse;
				}
				// Recording the separator before the next part is known lets a path cut off right
				// after a slash still show the trailing separator.
				result.Tokens.Add(slash);
				if (this.autoCompletionEnabled) {
					// Pushed right after the separator so that completion at that position can
					// offer names for the next path part, using the context and whether a FROM
					// clause is being parsed.
					this.autoCompletion.Push(new PathIdentifierState(result, this.context, scope, this.inFromClause));
				}
				int alt6 = 0;
				switch (this.input.LA(1)) {
					case 12:
					case 16:
						alt6 = 1;
						break;
					case 9:
						alt6 = 2;
						break;
					// Type -1 is end of input. It is accepted after a separator so that an
					// unfinished path can still be parsed, and in that branch the state pushed
					// above is not popped.
					case -1:
						alt6 = 3;
						break;
					default:
						NoViableAltException nvae = new NoViableAltException("", 64, 0, this.input);
						throw nvae;
				}
				switch (alt6) {
					case 1:
						text = this.input.LT(1);
						if (((this.input.LA(1) == 12) || (this.input.LA(1) == 16))) {
							this.input.Consume();
							this.state.errorRecovery = false;
						} else {
							MismatchedSetException mse = new MismatchedSetException(null, this.input);
							throw mse;
						}
						result.Tokens.Add(text);
						// The state is popped once the caret is past the name just read, so
						// completion for this part stops applying.
						if ((this.autoCompletionEnabled && this.IsAfter(text))) {
							this.autoCompletion.Pop();
						}
						int alt7 = 2;
						int LA7_0 = this.input.LA(1);
						if (((LA7_0 == 17) || (LA7_0 == 80))) {
							alt7 = 1;
						}
						if (alt7 == 1) {
							this.PushFollow(OqlParser.FOLLOW_pathIdentifierPart_in_pathIdentifierPart2941);
							// Each further separator recurses into this method with the same
							// PathIdentifier, so the path grows one part per call.
							this.pathIdentifierPart(result, scope);
							this.state._fsp--;
						}
						break;
					case 2:
						asterisk = (IToken)this.Match(this.input, 9, OqlParser.FOLLOW_ASTERISK_in_pathIdentifierPart2951);
						result.Tokens.Add(asterisk);
						if ((this.autoCompletionEnabled && this.IsAfter(text))) {
							this.autoCompletion.Pop();
						}
						break;
					case 3:
						this.Match(this.input, -1, OqlParser.FOLLOW_EOF_in_pathIdentifierPart2962);
						break;
				}
			} catch (RecognitionException error) {
				this.ReportError(error);
				this.Recover(this.input, error);
			}
		}

		/// <summary>
		/// Consumes token 81 or 82 but builds no node. The caller reads the operator from the Start
		/// token of the returned span.
		/// </summary>
		public OqlParser.andOrOperator_return andOrOperator() {
			OqlParser.andOrOperator_return result = new OqlParser.andOrOperator_return();
			result.Start = this.input.LT(1);
			try {
				if ((this.input.LA(1) >= 81) && (this.input.LA(1) <= 82)) {
					this.input.Consume();
					this.state.errorRecovery = false;
				} else {
					MismatchedSetException mse = new MismatchedSetException(null, this.input);
					throw mse;
				}
				result.Stop = this.input.LT(-1);
			} catch (RecognitionException error) {
				this.ReportError(error);
				this.Recover(this.input, error);
			}
			return result;
		}

		/// <summary>
		/// Consumes any token type from 83 through 88. As with the other operator rules, only the
		/// token span is returned.
		/// </summary>
		public OqlParser.comparisonOperator_return comparisonOperator() {
			OqlParser.comparisonOperator_return result = new OqlParser.comparisonOperator_return();
			result.Start = this.input.LT(1);
			try {
				if ((this.input.LA(1) >= 83) && (this.input.LA(1) <= 88)) {
					this.input.Consume();
					this.state.errorRecovery = false;
				} else {
					MismatchedSetException mse = new MismatchedSetException(null, this.input);
					throw mse;
				}
				result.Stop = this.input.LT(-1);
			} catch (RecognitionException error) {
				this.ReportError(error);
				this.Recover(this.input, error);
			}
			return result;
		}

		public OqlParser.arithmeticOperator_return arithmeticOperator() {
			OqlParser.arithmeticOperator_return result = new OqlParser.arithmeticOperator_return();
			result.Start = this.input.LT(1);
			try {
				// Accepts 9, which is also matched as ASTERISK in paths. It also accepts 37 and
				// types 89 through 92.
				if ((((this.input.LA(1) == 9) || (this.input.LA(1) == 37)) || ((this.input.LA(1) >= 89) && (this.input.LA(1) <= 92)))) {
					this.input.Consume();
					this.state.errorRecovery = false;
				} else {
					MismatchedSetException mse = new MismatchedSetException(null, this.input);
					throw mse;
				}
				result.Stop = this.input.LT(-1);
			} catch (RecognitionException error) {
				this.ReportError(error);
				this.Recover(this.input, error);
			}
			return result;
		}

		public OqlParser.unaryOperator_return unaryOperator() {
			OqlParser.unaryOperator_return result = new OqlParser.unaryOperator_return();
			result.Start = this.input.LT(1);
			try {
				// Accepts 37 or 89, two of the same token types accepted as arithmetic operators.
				// The same symbol can therefore act as either a unary or a binary operator
				// depending on which rule the caller invokes.
				if (((this.input.LA(1) == 37) || (this.input.LA(1) == 89))) {
					this.input.Consume();
					this.state.errorRecovery = false;
				} else {
					MismatchedSetException mse = new MismatchedSetException(null, this.input);
					throw mse;
				}
				result.Stop = this.input.LT(-1);
			} catch (RecognitionException error) {
				this.ReportError(error);
				this.Recover(this.input, error);
			}
			return result;
		}

		/// <summary>
		/// Creates the cyclic DFA used for prediction elsewhere in the parser. It must run before
		/// any rule that predicts through dfa49.
		/// </summary>
		private void InitializeCyclicDFAs() {
			this.dfa49 = new OqlParser.DFA49(this);
		}

	}
}
