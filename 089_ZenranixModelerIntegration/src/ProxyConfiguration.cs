/*
 * Holds the five expressions that describe the proxy of a call action and keeps them in step with
 * the action's variables. The private Expressions sequence pairs each expression with a display
 * name and an expected data type. PostProcess, Check and CollectVariableUsages all walk that
 * sequence, while RenameVariable names each property directly, so a new expression has to be added
 * in both places. An unset expression is null and every operation skips it.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// The proxy a REST or web service call goes through when its proxy type is
    /// ConfigurationSettings: whether to use it, its host and port, and the credentials, each an
    /// expression over the variables in scope of the action.
    /// </summary>
    [ModelClass("Microflows", "ProxyConfiguration", SdkName = "Microflows$ProxyConfiguration")]
    public sealed class ProxyConfiguration : DocumentObject<MicroflowAction>
    {
        /// <summary>
        /// Each expression is held in an UndoAware bound to this object, and the properties read
        /// and write only through it. None of the expressions is required.
        /// </summary>
        private readonly UndoAware<MicroflowExpression> _useConfigurationExpression;
        private readonly UndoAware<MicroflowExpression> _hostExpression;
        private readonly UndoAware<MicroflowExpression> _portExpression;
        private readonly UndoAware<MicroflowExpression> _usernameExpression;
        private readonly UndoAware<MicroflowExpression> _passwordExpression;

        /// <summary>
        /// The container action supplies the variables in scope that PostProcess parses the
        /// expressions against.
        /// </summary>
        public ProxyConfiguration(MicroflowAction container)
            : base(container)
        {
            _useConfigurationExpression = new UndoAware<MicroflowExpression>(this);
            _hostExpression = new UndoAware<MicroflowExpression>(this);
            _portExpression = new UndoAware<MicroflowExpression>(this);
            _usernameExpression = new UndoAware<MicroflowExpression>(this);
            _passwordExpression = new UndoAware<MicroflowExpression>(this);
        }

        [ModelProperty("UseConfigurationExpression", RetentionType.Content, SdkName = "useConfigurationExpression", Optional = true)]
        public MicroflowExpression UseConfigurationExpression
        {
            get { return _useConfigurationExpression.Value; }
            set { _useConfigurationExpression.Value = value; }
        }

        [ModelProperty("HostExpression", RetentionType.Content, SdkName = "hostExpression", Optional = true)]
        public MicroflowExpression HostExpression
        {
            get { return _hostExpression.Value; }
            set { _hostExpression.Value = value; }
        }

        [ModelProperty("PortExpression", RetentionType.Content, SdkName = "portExpression", Optional = true)]
        public MicroflowExpression PortExpression
        {
            get { return _portExpression.Value; }
            set { _portExpression.Value = value; }
        }

        [ModelProperty("UsernameExpression", RetentionType.Content, SdkName = "usernameExpression", Optional = true)]
        public MicroflowExpression UsernameExpression
        {
            get { return _usernameExpression.Value; }
            set { _usernameExpression.Value = value; }
        }

        [ModelProperty("PasswordExpression", RetentionType.Content, SdkName = "passwordExpression", Optional = true)]
        public MicroflowExpression PasswordExpression
        {
            get { return _passwordExpression.Value; }
            set { _passwordExpression.Value = value; }
        }

        /// <summary>
        /// Fixes the order of the expressions and gives each one the name used in problem reports
        /// and the type it must yield: Boolean for use, String for host, username and password, and
        /// Integer for port.
        /// </summary>
        private IEnumerable<(MicroflowExpression Expression, string Name, DataType Type)> Expressions
        {
            get
            {
                yield return (UseConfigurationExpression, "Use proxy", DataType.Boolean);
                yield return (HostExpression, "Proxy host", DataType.String);
                yield return (PortExpression, "Proxy port", DataType.Integer);
                yield return (UsernameExpression, "Proxy username", DataType.String);
                yield return (PasswordExpression, "Proxy password", DataType.String);
            }
        }

        /// <summary>
        /// Each expression is parsed against the variables in scope of the action and the type the
        /// form asks for it.
        /// </summary>
        public void PostProcess()
        {
            foreach (var (expression, _, type) in Expressions)
            {
                // For example, PortExpression is parsed with Integer as its expected type, against
                // the action's scope variables.
                expression?.PostProcess(new MicroflowExpressionContext(this, Container.ScopeVariables, type));
            }
        }

        /// <summary>
        /// Unset expressions are not reported; the set ones are checked like any action expression.
        /// </summary>
        public void Check(IProblems problems)
        {
            foreach (var (expression, name, _) in Expressions)
            {
                // The name from Expressions, such as Proxy port, is passed along to label any
                // problem that is found.
                expression?.Check(this, problems, name);
            }
        }

        public void RenameVariable(string oldName, string newName)
        {
            // Each result is assigned back through the setter, so the renamed expression replaces
            // the old one; a null expression stays null.
            UseConfigurationExpression = UseConfigurationExpression?.RenameVariable(oldName, newName);
            HostExpression = HostExpression?.RenameVariable(oldName, newName);
            PortExpression = PortExpression?.RenameVariable(oldName, newName);
            UsernameExpression = UsernameExpression?.RenameVariable(oldName, newName);
            PasswordExpression = PasswordExpression?.RenameVariable(oldName, newName);
        }

        /// <summary>
        /// Appends the variable names the expressions use; duplicates are kept.
        /// </summary>
        public void CollectVariableUsages(List<string> result)
        {
            // The name and type are discarded, and only expressions that are set add variable
            // names.
            foreach (var (expression, _, _) in Expressions)
            {
                if (expression != null)
                {
                    result.AddRange(expression.GetReferredVariables());
                }
            }
        }
    }
}
