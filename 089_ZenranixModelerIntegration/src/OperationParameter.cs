/*
 * Models a named parameter of a REST operation with a data type and a test value, and renames it
 * together with the objects that use it. The data type starts as a string type and the test value
 * must be supplied; both setters reject null and make this parameter the new value's container.
 * Check uses the same name rules that ParameterParser applies to placeholders. Rename pushes the
 * change to the IHasParameters objects under the container, in a reversible form.
 */
#nullable enable
using System.ComponentModel;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataTypes;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [SelectableElement]
    [ModelClass("Rest", "OperationParameter", SdkName = "Rest$OperationParameter")]
    public sealed class OperationParameter : DocumentObject<IDocumentObject>, ICheckable, IRestParameter
    {
        [ModelProperty("Name", RetentionType.Persistent, SdkName = "name", IsPublic = true)]
        public string Name
        {
            get => _name.Value;
            set => _name.Value = value;
        }

        [ModelProperty("DataType", RetentionType.Default, SdkName = "dataType")]
        public DataTypeStorage DataType
        {
            get => _dataType.Value;
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException(nameof(value));
                }

                _dataType.Value = value;
                value.Container = this;
            }
        }

        [ModelProperty("TestValue", RetentionType.Default, SdkName = "testValue")]
        public Value TestValue
        {
            get => _testValue.Value;
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException(nameof(value));
                }

                _testValue.Value = value;
                value.Container = this;
            }
        }

        /// <summary>
        /// The container's identifier becomes the parent only when the container is a
        /// RestOperation; for any other container the parent part is null.
        /// </summary>
        [Browsable(false)]
        public OperationParameterIdentifier Identifier =>
            new OperationParameterIdentifier((Container as RestOperation)?.Identifier, Name);

        [Browsable(false)]
        Identifier IIdentifiable.Identifier => Identifier;

        public void Rename(string newName, IRenamer renamer)
        {
            // An unchanged name returns before any usage scan or renamer call.
            if (Name == newName)
            {
                return;
            }

            var oldName = Name;
            // Usages are collected once, with oldName captured, so the do and undo actions below
            // work on the same objects and names however often they run.
            var parameterUsages = Container.GetAllStorageObjects<IHasParameters>().ToList();
            renamer.Rename(GetProject(),
                ActionMode.CheckAndDo,
                this,
                NameConfig.Strict,
                Name,
                newName,
                [],
                () =>
                {
                    // The do action sets the new name and rewrites each usage from old to new; the
                    // next action reverses both steps.
                    Name = newName;
                    parameterUsages.ForEach(pu => pu.RenameParameter(oldName, newName));
                },
                () =>
                {
                    Name = oldName;
                    parameterUsages.ForEach(pu => pu.RenameParameter(newName, oldName));
                },
                null,
                true);
        }

        public const string DEFAULT_NAME = "";

        private readonly UndoAware<string> _name;
        private readonly UndoAware<DataTypeStorage> _dataType;
        private readonly UndoAware<Value> _testValue;

        public void Check(IProblems problems)
        {
            problems.AddErrorIfFailed(ParameterParser.ValidateName(Name)).At(this);
        }

        public OperationParameter(IDocumentObject container, string name, [NotNull] Value testValue) : base(container)
        {
            if (testValue == null)
            {
                throw new System.ArgumentNullException(nameof(testValue));
            }

            _name = new UndoAware<string>(this, name);
            // A new parameter starts with a string data type that it owns; only the name and the
            // test value come from the caller.
            _dataType = new UndoAware<DataTypeStorage>(this, new StringType(this));
            _testValue = new UndoAware<Value>(this, testValue);

            UndoManager.JustDo(this, () => TestValue.Container = this);
        }

        [UsedImplicitly]
        OperationParameter(IDocumentObject container) : this(container, DEFAULT_NAME, new StringValue(null, ""))
        {
        }

        public override string GetHelpPageName() => "consumed-rest-service/#add-parameters";
    }
}
