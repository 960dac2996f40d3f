/*
 * Variable name held through a pointer, so reading or setting Name goes to wherever the pointer
 * refers; the data type is fixed when the object is created.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
	public class VariableDefinition
	{
		private readonly DataType dataType;
		private readonly Pointer<string> namePointer;

		/// <summary>
		/// Returns null when the pointer's current name is null or empty, so callers must check the
		/// result.
		/// </summary>
		public static VariableDefinition New(Pointer<string> namePointer, DataType type)
		{
			var text = namePointer.Get();
			if (!string.IsNullOrEmpty(text))
				return new VariableDefinition(namePointer, type);
			else
				return null;
		}

		private VariableDefinition(Pointer<string> namePointer, DataType dataType)
		{
			this.dataType = dataType;
			this.namePointer = namePointer;
		}

		public DataType DataType => dataType;

		public string Name
		{
			get => namePointer.Get();
			set => namePointer.Set(value);
		}

		public Pointer<string> NamePointer => namePointer;
	}
}
