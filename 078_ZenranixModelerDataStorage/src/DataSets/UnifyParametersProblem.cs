/*
 * Carries a parameter name and two data types, all fixed at construction, for a parameter whose
 * types disagree.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.DataStorage.DataSets
{
	public class UnifyParametersProblem
	{
		private readonly string parameterName;
		private readonly DataType type1;
		private readonly DataType type2;

		/// <summary>
		/// Internal, so only code in this assembly creates these.
		/// </summary>
		internal UnifyParametersProblem(string parameterName, DataType type1, DataType type2)
		{
			this.parameterName = parameterName;
			this.type1 = type1;
			this.type2 = type2;
		}

		public string ParameterName
		{
			get { return parameterName; }
		}

		public DataType Type1
		{
			get { return this.type1; }
		}

		public DataType Type2
		{
			get { return this.type2; }
		}
	}
}
