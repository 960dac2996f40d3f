using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets.FormCalls;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.WebUI.Forms.Exporter
{
    /// <summary>
    /// Represents one form call during export. It maps each argument's parameter name to a deferred
    /// action that writes the argument's widget with the given writer and context, so nothing is
    /// written until WriteArgument asks for that parameter.
    /// </summary>
    public class StackFrame
    {
        private readonly IFormCall formCall;
        private readonly Dictionary<string, Action> arguments;

        public StackFrame(IFormWriter formWriter, IWebExportContext context, IFormCall formCall)
        {
            this.formCall = formCall;
            // ToDictionary throws if two arguments share a parameter name; each action captures
            // its own argument, writer and context.
            arguments = formCall.Arguments.ToDictionary(a => a.ParameterName, a => new Action(() => formWriter.WriteWidget(a.Widget, context)));
        }

        public IFormCall FormCall
        {
            get
            {
                return formCall;
            }
        }

        public void WriteArgument(string parameterName)
        {
            // An unknown parameter name makes the lookup fall back to null, which is what
            // CallMeMaybe then receives.
            FuncUtil.CallMeMaybe(arguments.GetOrDefault(parameterName, null));
        }
    }
}
