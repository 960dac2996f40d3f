namespace Zenranix.Modeler.Microflows.ZenranixAssist
{
	internal static class ZenranixAssistUtils
	{
		/// <summary>
		/// The assist adds objects and flows, so it is offered only where the flow can be edited.
		/// </summary>
		public static bool CanUseZenranixAssist(IMicroflowEditor editor) => editor.Editable;
	}
}
