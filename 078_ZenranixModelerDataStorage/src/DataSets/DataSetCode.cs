/*
 * Generates one Java class file for each data set whose source is a JavaDataSetSource, across all
 * source and protected modules, and writes it into that module's "datasets" Java directory. For
 * each data set, GenerateJava reads the existing file through the manual code factory. Its
 * imports, user code and extra code are then carried into the regenerated text. GenerateCode
 * appends everything to one StringBuilder in file order: header and package, imports, a class
 * extending UserAction<IDataSetResult>, fields, constructor, column map builder, executeAction,
 * toString and the extra code block. The file updater then writes the text. The static path
 * helpers also let the file resource handler find the same file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using Zenranix.Common.Util;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.CodeGeneration;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataTypes;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.JavaActions.CodeGeneration;
using Zenranix.Modeler.JavaActions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using DomainModels = Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.DataStorage.DataSets
{
    /// <summary>
    /// Holds only injected collaborators; each data set gets its own StringBuilder, so no generated
    /// text is shared between data sets.
    /// </summary>
    public class DataSetCode
    {
        private readonly IProject project;
        private readonly IFieldNameProvider fieldNameProvider;
        private readonly IFileUpdater fileUpdater;
        private readonly IManualCodeFactory manualCodeFactory;
        private readonly IFileSystem fileSystem;

        public DataSetCode(IProject project, IFieldNameProvider fieldNameProvider,
            IFileUpdater fileUpdater, IManualCodeFactory manualCodeFactory, IFileSystem fileSystem)
        {
            this.project = project;
            this.fieldNameProvider = fieldNameProvider;
            this.fileUpdater = fileUpdater;
            this.manualCodeFactory = manualCodeFactory;
            this.fileSystem = fileSystem;
        }

        /// <summary>
        /// Serves both as the directory under each module's Java directory and, through FileHeader,
        /// as the last package segment, so the file location and the Java package stay in step.
        /// </summary>
        private const string DATA_SETS_DIRECTORY_NAME = "datasets";

        /// <summary>
        /// Only the module name is lower-cased; for a module named Sales and a data set named
        /// Orders this gives ["sales", "datasets", "Orders"].
        /// </summary>
        public static string[] GetDataSetNameParts(IModule module, string name)
        {
            return new[] { module.Name.ToLowerInvariant(), DATA_SETS_DIRECTORY_NAME, name };
        }

        /// <summary>
        /// The file name is the data set name plus ".java", which matches the public class name
        /// that ClassHeader writes; callers shown here make the result absolute before use.
        /// </summary>
        public static string GetDataSetFile(IModule module, string name)
        {
            return Path.Combine(GetDataSetDirectory(module), name + ".java");
        }

        public static string GetDataSetDirectory(IModule module)
        {
            return Path.Combine(Locations.GetModuleJavaDirectory(module), DATA_SETS_DIRECTORY_NAME);
        }

        /// <summary>
        /// Regenerates every Java data set file in source and protected modules, one module
        /// directory at a time.
        /// </summary>
        public void GenerateJava()
        {
            // Protected (referenced) modules are included too, so their data set files are also regenerated.
            foreach (var (module, javaDirectory) in project.GetModules(ModuleTypeFilter.SourceOrProtected).Select(module => (module, ProjectUtil.ToAbsolutePath(project, Path.Combine(Locations.GetModuleJavaDirectory(module), DATA_SETS_DIRECTORY_NAME)))))
            {
                // Runs for every module before any file is written, so the directory exists even
                // when the module has no Java data sets.
                fileSystem.CreateDirectory(javaDirectory);
                // All data sets are passed on; those with another kind of source are skipped
                // inside DataSet.
                foreach (var dataSet in module.GetDocuments<IDataSet>())
                    DataSet(javaDirectory, dataSet);
            }
        }

        /// <summary>
        /// Reads the current file as manual code before UpdateFile overwrites it; swapping these
        /// steps would lose the preserved imports, user code and extra code.
        /// </summary>
        private void DataSet(string dataSetsPath, IDataSet dataSet)
        {
            // Data sets backed by any other source kind produce no file and are silently skipped.
            var javaSource = dataSet.Source as JavaDataSetSource;
            if (javaSource == null)
                return;

            // Same name rule as GetDataSetFile, but applied to the already absolute directory
            // passed in by GenerateJava.
            var dataSetPath = Path.Combine(dataSetsPath, dataSet.Name + ".java");

            // Supplies the imports, user code and extra code that GenerateCode copies into the new
            // text.
            var oldCode = manualCodeFactory.CreateFromFile(dataSetPath);
            var source = GenerateCode(dataSet, javaSource, oldCode);

            fileUpdater.UpdateFile(dataSetPath, source.ToString());
        }

        /// <summary>
        /// Order of the appends is the layout of the Java file; the package line must come before
        /// the imports, and the class body sits between the two brace lines.
        /// </summary>
        private StringBuilder GenerateCode(IDataSet dataSet, JavaDataSetSource javaSource, IManualCode oldCode)
        {
            var sb = new StringBuilder();
            var module = dataSet.GetModule();
            FileHeader(sb, module, DATA_SETS_DIRECTORY_NAME);

            Imports(dataSet, oldCode, sb);
            ClassHeader(dataSet.Name, dataSet.Documentation, sb);
            sb.AppendLine("{");

            // limit and offset are always emitted, even for data sets without parameters, and the
            // constructor always assigns them right after calling super.
            NestedLine(sb, 1, "private " + JavaTypeNameUtil.GetFullyQualifiedName(JavaType.JavaLong) + " limit;");
            NestedLine(sb, 1, "private " + JavaTypeNameUtil.GetFullyQualifiedName(JavaType.JavaLong) + " offset;");
            // Parameter fields and the constructor both take names from the field name provider,
            // so their names agree.
            ParameterFields(dataSet.Parameters, sb);
            Constructor(dataSet.Name, dataSet.Parameters, sb);
            CreateDataSetResultMethod(javaSource.Columns, sb);
            // Object and list parameters are turned into proxies here, inside executeAction; the
            // constructor only stores the raw objects.
            ExecuteActionMethod(oldCode, dataSet, sb);
            ToStringMethod(dataSet.Name, "data set", sb);
            ExtraCode(oldCode, sb);
            sb.AppendLine("}");

            return sb;
        }

        /// <summary>
        /// Maps a parameter type to Java type text; isTyped false gives constructor signature types
        /// and true gives field types, and only Object, List and Enumeration differ between the
        /// two. Range kinds become IDataSetParameter&lt;T&gt;; for example, FloatRange wraps the
        /// double type name.
        /// </summary>
        private static string ParameterType(IHasContext context, DataType dataType, bool isTyped)
        {
            switch (dataType.Kind)
            {
                case DataTypeKind.Boolean:
                    return JavaTypeNameUtil.GetFullyQualifiedName(JavaType.JavaBoolean);
                case DataTypeKind.DateTime:
                    return JavaTypeNameUtil.GetFullyQualifiedName(JavaType.JavaDate);
                case DataTypeKind.DateTimeRange:
                    return "IDataSetParameter<" + JavaTypeNameUtil.GetFullyQualifiedName(JavaType.JavaDate) + ">";
                case DataTypeKind.DecimalRange:
                    return "IDataSetParameter<" + JavaTypeNameUtil.GetFullyQualifiedName(JavaType.JavaBigDecimal) + ">";
                case DataTypeKind.Float:
                    return JavaTypeNameUtil.GetFullyQualifiedName(JavaType.JavaDouble);
                case DataTypeKind.FloatRange:
                    return "IDataSetParameter<" + JavaTypeNameUtil.GetFullyQualifiedName(JavaType.JavaDouble) + ">";
                case DataTypeKind.Integer:
                    return JavaTypeNameUtil.GetFullyQualifiedName(JavaType.JavaInt);
                case DataTypeKind.IntegerRange:
                    return "IDataSetParameter<" + JavaTypeNameUtil.GetFullyQualifiedName(JavaType.JavaInt) + ">";
                case DataTypeKind.Object:
                    // Untyped (constructor) signatures use IZenranixObject, while typed fields use
                    // the entity's proxy class.
                    return isTyped ? CodeGenerationUtil.JavaQualifiedName(dataType.EntityId.Resolve(context)) : "IZenranixObject";
                // Lists follow the same typed and untyped split as Object, wrapped by ListOf.
                case DataTypeKind.List:
                    return JavaTypeNameUtil.ListOf(isTyped ? CodeGenerationUtil.JavaQualifiedName(dataType.EntityId.Resolve(context)) : "IZenranixObject");
                case DataTypeKind.String:
                    return JavaTypeNameUtil.GetFullyQualifiedName(JavaType.JavaString);
                // An untyped enumeration arrives as a String, which Constructor converts with
                // valueOf into the enumeration's class, keeping null as null.
                case DataTypeKind.Enumeration:
                    return isTyped ? CodeGenerationUtil.JavaQualifiedName(dataType.EnumerationId.Resolve(context)) : JavaTypeNameUtil.GetFullyQualifiedName(JavaType.JavaString);
                case DataTypeKind.Decimal:
                    return JavaTypeNameUtil.GetFullyQualifiedName(JavaType.JavaBigDecimal);
                default:
                    // Kinds without a case here make code generation throw rather than emit a
                    // wrong type.
                    throw new ArgumentException("CodeGeneration.ParameterType: unknown parameter type " + dataType);
            }
        }

        /// <summary>
        /// Adds the result map and result type imports that every data set class uses;
        /// IDataSetParameter is imported only when some parameter has a range type, which is when
        /// ParameterType emits IDataSetParameter&lt;T&gt;.
        /// </summary>
        private static void Imports(IDataSet dataSet, IManualCode oldCode, StringBuilder sb)
        {
            List<string> extraImports = new List<string>();
            extraImports.Add("import java.util.LinkedHashMap;");
            extraImports.Add("import com.zenranix.webui.reporting.IDataSetResult;");
            extraImports.Add("import com.zenranix.webui.reporting.DataSetResult;");
            if (dataSet.Parameters.Any(p => p.Type.IsRange))
                extraImports.Add("import com.zenranix.webui.reporting.IDataSetParameter;");

            // DataType.Unknown is passed as the return type, so the return type alone never adds
            // the IZenranixObject import.
            Imports(extraImports, dataSet.Parameters, DataType.Unknown, oldCode, sb);
        }

        /// <summary>
        /// Writes the documentation as a Javadoc block with one " * " line per text line, then the
        /// class declaration named after the data set, matching its file name.
        /// </summary>
        private static void ClassHeader(string name, string comments, StringBuilder sb)
        {
            sb.AppendLine("/**");
            foreach (var comment in StringUtil.ToLines(comments, false))
                sb.AppendLine(" * " + comment);
            sb.AppendLine(" */");
            sb.Append("public class ").Append(name).AppendLine(" extends UserAction<IDataSetResult>");
        }

        /// <summary>
        /// Emits a constructor with the signature (context, limit, offset, then each parameter in
        /// its declared order), which stores every argument in a field.
        /// </summary>
        private void Constructor(string name, IList<IDataSetParameter> parameters, StringBuilder sb)
        {
            // Every parameter is looked up in this mapping below, so the provider must return a
            // name for each one.
            var params_ = fieldNameProvider.GetFieldNames(project, parameters);
            Nest(sb, 1);
            sb.Append("public ");
            sb.Append(name);
            sb.Append($"(IContext context, {JavaTypeNameUtil.GetFullyQualifiedName(JavaType.JavaLong)} limit, {JavaTypeNameUtil.GetFullyQualifiedName(JavaType.JavaLong)} offset");
            foreach (var param in parameters)
            {
                sb.Append(", ");
                // false selects the untyped signature types, such as IZenranixObject for objects
                // and String for enumerations.
                sb.Append(ParameterType(param, param.Type, false));
                sb.Append(" ");
                sb.Append(params_[param]);
            }
            sb.AppendLine(")");
            NestedLine(sb, 1, "{");
            NestedLine(sb, 2, "super(context);");
            NestedLine(sb, 2, "this.limit = limit;");
            NestedLine(sb, 2, "this.offset = offset;");
            foreach (var param in parameters)
            {
                string paramName = params_[param];
                // Object and list arguments go into the raw __-prefixed fields, and executeAction
                // fills the typed fields from them; a parameter named customer gives
                // "this.__customer = customer;".
                if (param.Type.IsObjectOrList)
                    FormatLine(sb, 2, "this.__{0} = {0};", paramName);
                else if (param.Type.Kind == DataTypeKind.Enumeration)
                    FormatLine(sb, 2, "this.{0} = {0} == null ? null : {1}.valueOf({0});", paramName, CodeGenerationUtil.JavaQualifiedName(param.Type.EnumerationId.Resolve(param)));
                else
                    FormatLine(sb, 2, "this.{0} = {0};", paramName);
            }
            NestedLine(sb, 1, "}");
            sb.AppendLine();
        }

        /// <summary>
        /// Uses a LinkedHashMap so the columns keep their model order; each column name maps to its
        /// Java class literal. For example, a String column named Title emits columns.put("Title",
        /// &lt;string type&gt;.class).
        /// </summary>
        private static void CreateDataSetResultMethod(IEnumerable<DataSetColumn> columns, StringBuilder sb)
        {
            NestedLine(sb, 1, "private IDataSetResult createDataSetResult()");
            NestedLine(sb, 1, "{");
            NestedLine(sb, 2, $"LinkedHashMap<{JavaTypeNameUtil.GetFullyQualifiedName(JavaType.JavaString)}, Object> columns = new LinkedHashMap<{JavaTypeNameUtil.GetFullyQualifiedName(JavaType.JavaString)}, Object>();");
            foreach (var column in columns)
            {
                FormatLine(sb, 2, "columns.put(\"{0}\", {1});", column.Name, ColumnTypeClass(column));
            }
            NestedLine(sb, 2, "return new DataSetResult(columns);");
            NestedLine(sb, 1, "}");
            sb.AppendLine();
        }

        /// <summary>
        /// Only the seven scalar kinds listed are valid column types; any other kind, such as
        /// object, list or range, throws before this data set's file is written.
        /// </summary>
        private static string ColumnTypeClass(DataSetColumn column)
        {
            var type = column.Type;
            switch (type.Kind)
            {
                case DataTypeKind.Boolean:
                    return JavaTypeNameUtil.GetFullyQualifiedName(JavaType.JavaBoolean) + ".class";
                case DataTypeKind.DateTime:
                    return JavaTypeNameUtil.GetFullyQualifiedName(JavaType.JavaDate) + ".class";
                case DataTypeKind.Enumeration:
                    return CodeGenerationUtil.JavaQualifiedName(type.EnumerationId.Resolve(column)) + ".class";
                case DataTypeKind.Decimal:
                    return JavaTypeNameUtil.GetFullyQualifiedName(JavaType.JavaBigDecimal) + ".class";
                case DataTypeKind.Float:
                    return JavaTypeNameUtil.GetFullyQualifiedName(JavaType.JavaDouble) + ".class";
                case DataTypeKind.Integer:
                    return JavaTypeNameUtil.GetFullyQualifiedName(JavaType.JavaInt) + ".class";
                case DataTypeKind.String:
                    return JavaTypeNameUtil.GetFullyQualifiedName(JavaType.JavaString) + ".class";
                default:
                    throw new InvalidOperationException("Invalid column type " + type);
            }
        }

        /// <summary>
        /// Emits executeAction in this order: proxy setup for object and list parameters, result
        /// creation from the column map, the preserved user code, then "return result". The user
        /// code therefore sees a result variable that already exists.
        /// </summary>
        private static void ExecuteActionMethod(IManualCode oldCode, IDataSet dataSet, StringBuilder sb)
        {
            NestedLine(sb, 1, "@java.lang.Override");
            NestedLine(sb, 1, "public IDataSetResult executeAction() throws Exception");
            NestedLine(sb, 1, "{");

            // Initialize object params
            foreach (var param in dataSet.Parameters)
            {
                // Scalar and enumeration parameters were already assigned in the constructor, so
                // they need no step here.
                if (!param.Type.IsObjectOrList)
                    continue;

                var entity = param.Type.EntityId.Resolve(dataSet);
                // A single object becomes null when its raw field is null; otherwise it becomes
                // the proxy returned by the entity's initialize(context, raw).
                if (param.Type.IsObject)
                    FormatLine(sb, 2, "this.{0} = __{0} == null ? null : {1}.initialize(this.getContext(), __{0});", param.Name, CodeGenerationUtil.JavaQualifiedName(entity));
                else
                {
                    // A list always ends up as a non-null ArrayList, which stays empty when the
                    // raw list is null, and each element is initialised on its own.
                    FormatLine(sb, 2, "this.{0} = new java.util.ArrayList<{1}>();", param.Name, CodeGenerationUtil.JavaQualifiedName(entity));
                    FormatLine(sb, 2, "if (__{0} != null)", param.Name);
                    FormatLine(sb, 3, "for (IZenranixObject __{0}Element : __{0})", param.Name);
                    FormatLine(sb, 4, "this.{0}.add({1}.initialize(this.getContext(), __{0}Element));", param.Name, CodeGenerationUtil.JavaQualifiedName(entity));
                }
                sb.AppendLine();
            }

            NestedLine(sb, 2, "IDataSetResult result = createDataSetResult();");

            sb.AppendLine();

            // The marker lines frame the user code; the file header tells users that only this
            // span and the extra code span survive regeneration.
            NestedLine(sb, 2, "// BEGIN USER CODE");

            // Old lines are appended as they are, including their own indentation.
            foreach (var line in oldCode.UserCode)
                sb.AppendLine(line);

            NestedLine(sb, 2, "// END USER CODE");

            sb.AppendLine();

            NestedLine(sb, 2, "return result;");

            NestedLine(sb, 1, "}");
            sb.AppendLine();
        }

        #region Common Java code generation

        // Prefixes of obsolete imports that should not be ported from old code into the generated file during code generation.
        // If a line of code in the old code starts with one of these prefixes, it'll be ignored.
        private static readonly HashSet<string> obsoleteImportPrefixes = new HashSet<string>()
        {
            "import com.zenranix.modules.reporting."
        };

        /// <summary>
        /// Collects the imports in a set, so an import that appears in both the old code and the
        /// fixed list is written once. The set holds the old imports without obsolete ones, then
        /// IContext and UserAction, then IZenranixObject when needed, then the extra imports.
        /// HashSet enumeration order is not guaranteed to follow insertion order.
        /// </summary>
        private static void Imports(IEnumerable<string> extraImports, IEnumerable<IDataSetParameter> parameters, DataType returnType, IManualCode oldCode, StringBuilder sb)
        {
            var imports = new HashSet<string>();
            // Drops any old import starting with a listed prefix; for example, "import
            // com.zenranix.modules.reporting.X;" is not carried over.
            imports.AddRange(oldCode.Imports.Where(oldImport => !obsoleteImportPrefixes.Any(oldImport.StartsWith)));
            imports.Add("import com.zenranix.systemwideinterfaces.core.IContext;");
            imports.Add("import com.zenranix.systemwideinterfaces.core.UserAction;");
            var hasObjectType = false;
            foreach (var param in parameters)
                if (param.Type.Kind == DataTypeKind.Object || param.Type.Kind == DataTypeKind.List)
                    hasObjectType = true;
            // With DataType.Unknown, which is what the data set caller passes, this adds nothing,
            // so only the parameters decide.
            if (returnType.IsObject || returnType.IsList)
                hasObjectType = true;

            if (hasObjectType)
                imports.Add("import com.zenranix.systemwideinterfaces.core.IZenranixObject;");

            imports.AddRange(extraImports);

            OutputImports(sb, imports);
        }

        /// <summary>
        /// Writes one import per line followed by a single blank line; an empty set writes nothing
        /// at all.
        /// </summary>
        private static void OutputImports(StringBuilder sb, HashSet<string> imports)
        {
            if (imports.Count == 0)
                return;

            foreach (var import in imports)
                sb.AppendLine(import);

            sb.AppendLine();
        }

        /// <summary>
        /// Object and list parameters get two fields: a raw __name field set by the constructor and
        /// a typed field set in executeAction; other parameters get only the typed field. A blank
        /// line follows only when there is at least one parameter.
        /// </summary>
        private void ParameterFields(IList<IDataSetParameter> parameters, StringBuilder sb)
        {
            var fieldName = fieldNameProvider.GetFieldNames(project, parameters);
            foreach (var param in parameters)
            {
                if (param.Type.IsObjectOrList)
                {
                    Nest(sb, 1);
                    sb.Append("private ");
                    sb.Append(param.Type.IsObject ? "IZenranixObject" : JavaTypeNameUtil.ListOf("IZenranixObject"));
                    sb.Append(" __");
                    sb.Append(fieldName[param]);
                    sb.AppendLine(";");
                }
                Nest(sb, 1);
                sb.Append("private ");
                sb.Append(ParameterType(param, param.Type, true));
                sb.Append(" ");
                sb.Append(fieldName[param]);
                sb.AppendLine(";");
            }
            if (parameters.Count > 0)
                sb.AppendLine();
        }

        /// <summary>
        /// The generated toString returns actionName as a string literal, while typeName only
        /// appears in the Javadoc text.
        /// </summary>
        private static void ToStringMethod(string actionName, string typeName, StringBuilder sb)
        {
            NestedLine(sb, 1, "/**");
            NestedLine(sb, 1, " * Returns a string representation of this " + typeName);
            NestedLine(sb, 1, " */");
            NestedLine(sb, 1, "@java.lang.Override");
            NestedLine(sb, 1, "public " + JavaTypeNameUtil.GetFullyQualifiedName(JavaType.JavaString) + " toString()");
            NestedLine(sb, 1, "{");
            NestedLine(sb, 2, "return \"" + actionName + "\";");
            NestedLine(sb, 1, "}");
        }

        /// <summary>
        /// Copies the preserved extra code unchanged between its markers; it lands after toString,
        /// just before the closing brace that GenerateCode appends.
        /// </summary>
        private static void ExtraCode(IManualCode oldCode, StringBuilder sb)
        {
            sb.AppendLine();
            NestedLine(sb, 1, "// BEGIN EXTRA CODE");
            foreach (var line in oldCode.ExtraCode)
                sb.AppendLine(line);

            NestedLine(sb, 1, "// END EXTRA CODE");
        }
        #endregion

        #region Low-level code generation
        /// <summary>
        /// Indents with one tab per level; level 1 is a class member and level 2 is a statement in
        /// a method body.
        /// </summary>
        private static void NestedLine(StringBuilder sb, int nestingDepth, string line)
        {
            Nest(sb, nestingDepth);
            sb.AppendLine(line);
        }

        /// <summary>
        /// Placeholders may repeat; for example, "this.{0} = {0};" with "x" gives "this.x = x;".
        /// </summary>
        private static void FormatLine(StringBuilder sb, int nestingDepth, string format, params object[] objects)
        {
            Nest(sb, nestingDepth);
            sb.AppendLine(string.Format(format, objects));
        }

        private static void Nest(StringBuilder sb, int nestingDepth)
        {
            for (int i = 0; i < nestingDepth; i++)
                sb.Append("\t");
        }
        #endregion

        /// <summary>
        /// The retention notice matches what IManualCode reads back: imports, user code and extra
        /// code. The package line is the module package followed by packageName, for example
        /// "&lt;module package&gt;.datasets".
        /// </summary>
        private static void FileHeader(StringBuilder sb, IModule module, string packageName)
        {
            sb.AppendLine("// This file was generated by Zenranix Studio Pro.");
            sb.AppendLine("//");
            sb.AppendLine("// WARNING: Only the following code will be retained when actions are regenerated:");
            sb.AppendLine("// - the import list");
            sb.AppendLine("// - the code between BEGIN USER CODE and END USER CODE");
            sb.AppendLine("// - the code between BEGIN EXTRA CODE and END EXTRA CODE");
            sb.AppendLine("// Other code you write will be lost the next time you deploy the project.");
            sb.AppendLine("// Special characters, e.g., é, ö, à, etc. are supported in comments.");
            sb.AppendLine();
            sb.AppendLine("package " + CodeGenerationUtil.GetModulePackage(module) + "." + packageName + ";");
            sb.AppendLine();
        }
    }
}
