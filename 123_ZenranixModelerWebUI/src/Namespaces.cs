namespace Zenranix.Modeler.WebUI
{
	/// <summary>
	/// Names of the model namespaces the page model's stored enums and classes belong to, as the
	/// model attributes take them (the same names other files write as literals).
	/// </summary>
	public static class Namespaces
	{
		public const string Forms = "Forms";
	}
}
