/*
 * Models a named query parameter of a REST operation, with a test value and a usage object that
 * starts as required. Its identifier combines the owning operation's identifier with the current
 * name, so renaming the parameter changes the identifier that mappings resolve. Check and
 * CheckForSend both do nothing but validate the name through the parameter parser.
 */
using System;
using System.ComponentModel;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration;

[SelectableElement]
[ModelClass("Rest", "QueryParameter", SdkName = "Rest$QueryParameter")]
public sealed class QueryParameter : DocumentObject<RestOperation>, ICheckable, IRestParameter, ISendChecker {

    public const string DEFAULT_NAME = "";

    public const string DEFAULT_TEST_VALUE = "";

    private readonly UndoAware<string> _name;

    private readonly UndoAware<string> _testValue;

    private readonly UndoAware<QueryParameterUsage> _parameterUsage;

    /// <summary>
    /// Built on each read from the container's identifier and the current Name, so it matches the
    /// name after a rename.
    /// </summary>
    [Browsable(false)]
    public QueryParameterIdentifier Identifier => new QueryParameterIdentifier(this.Container.Identifier,
        this.Name);

    [Browsable(false)]
    Identifier IIdentifiable.Identifier => this.Identifier;

    public void Check(IProblems problems) {
        problems.AddErrorIfFailed(ParameterParser.ValidateName(this.Name))
            .At(this);
    }

    public void CheckForSend(IProblems problems) {
        this.Check(problems);
    }

    public QueryParameter(RestOperation container, string name, string testValue)
        : base(container) {
        _name = new UndoAware<string>(this, name);
        _testValue = new UndoAware<string>(this, testValue);
        // Each new parameter starts with its own required usage, whose container is this
        // parameter.
        _parameterUsage = new UndoAware<QueryParameterUsage>(this, new RequiredQueryParameterUsage(this));
    }

    /// <summary>
    /// Starts with an empty name and an empty test value.
    /// </summary>
    [UsedImplicitly]
    private QueryParameter(RestOperation container)
        : this(container, DEFAULT_NAME, DEFAULT_TEST_VALUE) { }

    [ModelProperty("Name", RetentionType.Memory, SdkName = "name", IsPublic = true)]
    public string Name {
        get { return _name.Value; }
        set { _name.Value = value; }
    }

    [ModelProperty("TestValue", RetentionType.Disk, SdkName = "testValue")]
    public string TestValue {
        get { return _testValue.Value; }
        set { _testValue.Value = value; }
    }

    [ModelProperty("ParameterUsage", RetentionType.Disk, SdkName = "parameterUsage")]
    public QueryParameterUsage ParameterUsage {
        get { return _parameterUsage.Value; }
        // Null is rejected. After storing the new usage, the setter points that usage's Container
        // at this parameter.
        set {
            if (value == null) throw new ArgumentNullException("value");
            _parameterUsage.Value = value;
            value.Container = this;
        }
    }

    public override string GetHelpPageName() => "consumed-rest-service";

}
