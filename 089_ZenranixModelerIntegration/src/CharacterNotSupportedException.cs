/*
 * Exception that carries a ProblemDescription, set once in the constructor and exposed read-only,
 * for a catcher to inspect.
 */
using System;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Integration
{
    public class CharacterNotSupportedException : Exception
    {
        public ProblemDescription ProblemDescription { get; }

        public CharacterNotSupportedException(ProblemDescription problemDescription)
        {
            ProblemDescription = problemDescription;
        }
    }
}
