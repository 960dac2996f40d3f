/*
 * Defines the model document for a data set, which owns an undo-aware source, an undo-aware
 * parameter list and access settings. Every new data set starts with an OQL source, an empty
 * parameter list and a default DataSetAccess, each constructed with this data set. Setting Source
 * or DataSetAccess rejects null and then sets the new value's Container to this data set. Check
 * adds errors for a malformed Java documentation comment and for parameter names that repeat when
 * case is ignored. Column names come from the current source, and the relative file path comes
 * from DataSetCode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataStorage.DataSets.Security;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataStorage.DataSets
{
    [ModelClass("DataSets", "DataSet", SdkName = "DataSets$DataSet")]
    public sealed class DataSet : NamedDocument,
        IDataSet
    {
        private static readonly DataTypeKind[] ALLOWED_COLUMN_TYPES;
        private static readonly DataTypeKind[] ALLOWED_PARAMETER_TYPES;

        /// <summary>
        /// This getter returns the shared static array itself rather than a copy, so a change made
        /// by one caller is seen by every other caller.
        /// </summary>
        public static DataTypeKind[] GetAllowedColumnTypes()
        {
            return ALLOWED_COLUMN_TYPES;
        }
        
        public static DataTypeKind[] GetAllowedParameterTypes()
        {
            return ALLOWED_PARAMETER_TYPES;
        }

        /// <summary>
        /// The source and the parameter list are wrapped in holders constructed with this document
        /// as their owner.
        /// </summary>
        private readonly UndoAware<IDataSetSource> _source;
        private readonly UndoAwareList<IDataSetParameter> parameters;
        private Zenranix.Modeler.DataStorage.DataSets.Security.DataSetAccess dataSetAccess;

        /// <summary>
        /// This explicit interface member exposes the same parameter list for IDataSet.Parameters.
        /// </summary>
        System.Collections.Generic.IList<IDataSetParameter> IDataSet.Parameters => this.Parameters;
        
        public DataSet(IFolder container, string name)
            : base(container, name)
        {
            _source = new UndoAware<IDataSetSource>(this, new OqlDataSetSource(this));
            parameters = new UndoAwareList<IDataSetParameter>(this);
            dataSetAccess = new DataSetAccess(this);
        }

        /// <summary>
        /// Chains to the public constructor with an empty name, so the same default source,
        /// parameters and access are set up.
        /// </summary>
        [UsedImplicitly]
        private DataSet(IFolder container) : this(container, "")
        {
        }


        [ModelProperty("Source", RetentionType.Required, SdkName = "source")]
        public IDataSetSource Source
        {
            get { return _source.Value; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                _source.Value = value;
                // Container is assigned after the value is stored, so the new source points back
                // to the data set that now owns it.
                value.Container = this;
            }
        }
        
        [ModelProperty("Parameters", RetentionType.Required, SdkName = "parameters", IsPublic = true)]
        public IList<IDataSetParameter> Parameters => parameters;

        [ModelProperty("DataSetAccess", RetentionType.Required, SdkName = "dataSetAccess")]
        public DataSetAccess DataSetAccess
        {
            get { return dataSetAccess; }
            private set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                dataSetAccess = value;
                value.Container = this;
            }
        }

        [Browsable(false)]
        public DataSetIdentifier Identifier => new DataSetIdentifier(GetModule().Identifier, Name);

        public IDataSetParameter FindParameter(string name)
        {
            // The match is exact and case-sensitive, and the first hit or null is returned,
            // whereas Check ignores case. For example, with parameters "Id" and "ID",
            // FindParameter("id") returns null, but Check reports the name as a duplicate.
            return this.Parameters.FirstOrDefault(p => p.Name == name);
        }

        public override void Check(IProblems problems)
        {
            base.Check(problems);

            Option<ProblemDescription> maybeCommentError = CodeActionUtil.CheckJavaComment(Documentation);
            if (maybeCommentError.HasValue)
            {
                problems.AddError(maybeCommentError.Value).At(this);
            }

            // Names are compared with InvariantCultureIgnoreCase, and an error is attached to this
            // data set for each name that Duplicates returns.
            var parameterDuplicates = EnumerableUtil
                .Duplicates(GetParameterNames(), s => s, StringComparer.InvariantCultureIgnoreCase);
            foreach (string parameterDuplicate in parameterDuplicates)
            {
                problems.AddError(ProblemDescriptions.CE0164__DUPLICATE_PARAMETER_NAME(parameterDuplicate))
                    .At(this);
            }
        }

        private IEnumerable<String> GetParameterNames()
        {
            foreach (var parameter in Parameters)
            {
                yield return parameter.Name;
            }
        }

        public List<string> GetColumnNames()
        {
            // This delegates to whichever source is current, so the result changes when Source is
            // replaced.
            return Source.GetColumnNames();
        }

        public override Option<string> GetRelativeFilePath()
        {
            // The path is derived from the owning module and Name, so a rename moves the expected
            // file.
            return DataSetCode.GetDataSetFile(GetModule(), Name);
        }

        public override string GetHelpPageName()
        {
            return "data-sets";
        }
    }
}
