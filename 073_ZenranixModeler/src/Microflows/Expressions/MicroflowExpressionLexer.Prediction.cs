using System;
using Antlr.Runtime;

namespace Zenranix.Modeler.Microflows.Expressions
{
	public partial class MicroflowExpressionLexer
	{
		/// <summary>
		/// Chooses the token rule for the text at the cursor, as the lexer's token decision does: the rule
		/// that matches the longest text wins, and of rules matching equally long text the one listed
		/// first (so 'if' is the keyword IF, while 'iffy' is an IDENTIFIER). Each rule is tried on the
		/// input and the input is rewound after it. Returns the alternative number of mTokens.
		/// </summary>
		private int PredictToken()
		{
			var rules = new Action[]
			{
				mT__34, mT__35, mT__36, mT__37, mT__38, mT__39, mT__40, mT__41, mT__42, mT__43, mT__44, mT__45, mT__46, mT__47,
				mIF, mTHEN, mELSE, mOR, mAND, mDIV, mMOD, mTRUE, mFALSE, mEMPTY,
				mINT, mFLOAT, mSTRING, mINCOMPLETE_STRING, mIDENTIFIER, mQUALIFIED_NAME, mINCOMPLETE_QUALIFIED_NAME,
				mENUMERATION_VALUE, mINCOMPLETE_ENUMERATION_VALUE, mVARIABLE, mINCOMPLETE_VARIABLE,
				mCONSTANT, mINCOMPLETE_CONSTANT, mRUNTIME_TOKEN, mINCOMPLETE_RUNTIME_TOKEN, mWHITESPACE, mWILDCARD,
			};

			int start = input.Index;
			int type = state.type;
			int channel = state.channel;
			int best = 0;
			int bestLength = 0;
			for (int alt = 1; alt <= rules.Length; alt++)
			{
				int marker = input.Mark();
				try
				{
					rules[alt - 1]();
					if (input.Index - start > bestLength)
					{
						best = alt;
						bestLength = input.Index - start;
					}
				}
				catch (RecognitionException)
				{
					// this rule does not match here
				}
				input.Rewind(marker);
			}
			state.type = type;
			state.channel = channel;

			if (best == 0)
			{
				throw new NoViableAltException(dfa15.Description, 15, 0, input);
			}
			return best;
		}
	}
}
