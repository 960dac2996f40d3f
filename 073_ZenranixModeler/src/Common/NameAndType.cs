/*
 * Immutable pair of a name and a DataType, both set once by the constructor.
 */
namespace Zenranix.Modeler.Common
{
	public class NameAndType
	{
		public NameAndType(string name, DataType type)
		{
			this.name = name;
			this.type = type;
		}

		public string Name => name;
		public DataType Type => type;
		private readonly string name;
		private readonly DataType type;
	}
}
