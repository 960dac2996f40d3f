/*
 * Gives OQL parsing and checking a lookup of data set parameters by name, plus the project reached
 * through an optional wrapped context.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DataStorage.DataSets;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.DataStorage.Oql
{
    public class OqlQueryContext : IHasContext
    {
        private readonly IHasContext context;
        private readonly Dictionary<string, IDataSetParameter> parameters;

        public OqlQueryContext(IHasContext context)
        {
            this.context = context;
            parameters = new Dictionary<string, IDataSetParameter>();
        }

        public OqlQueryContext(IHasContext context, IEnumerable<IDataSetParameter> parameters)
            : this(context)
        {
            if (parameters == null)
                return;
            foreach (IDataSetParameter parameter in parameters)
                AddParameter(parameter);
        }

        /// <summary>
        /// A name given twice is kept but mapped to null, so FindParameter treats it like an
        /// unknown name: parameters A, B, A leave A mapped to null and B to its parameter.
        /// </summary>
        private void AddParameter(IDataSetParameter parameter)
        {
            if (parameters.ContainsKey(parameter.Name))
                parameters[parameter.Name] = null;
            else
                parameters.Add(parameter.Name, parameter);
        }

        public IDataSetParameter FindParameter(string name)
        {
            IDataSetParameter dataSetParameter;
            parameters.TryGetValue(name, out dataSetParameter);
            return dataSetParameter;
        }

        /// <summary>
        /// The values include the null entries left by duplicated names.
        /// </summary>
        public IEnumerable<IDataSetParameter> GetParameters()
        {
            return parameters.Values;
        }

        public IProject GetProject()
        {
            // Null when no context was wrapped, as with the context FromString creates.
            if (context != null)
                return context.GetProject();
            else
                return null;
        }
    }
}
