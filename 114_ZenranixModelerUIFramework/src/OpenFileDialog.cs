/*
 * Extends the Eto open-file dialog with a RestoreDirectory option held by the platform handler,
 * and forwards IFileDialog's file name, directory and filters to the inherited members.
 */
using System.Collections.ObjectModel;
using System;
using Eto;
using Eto.Forms;

namespace Zenranix.Modeler.UIFramework
{
	/// <summary>
	/// Dialog for selecting local files for opening
	/// </summary>
	[Handler(typeof(IHandler))]
	public class OpenFileDialog : Eto.Forms.OpenFileDialog, IFileDialog
	{
		/// <summary>
		/// The direct cast throws InvalidCastException if the registered handler lacks the nested
		/// IHandler interface.
		/// </summary>
		new IHandler Handler => (IHandler)base.Handler;

		public bool RestoreDirectory
		{
			get => Handler.RestoreDirectory;
			set => Handler.RestoreDirectory = value;
		}

		string IFileDialog.FileName 
		{ 
			get => base.FileName;
			set => base.FileName = value;
		}

		Uri IFileDialog.Directory
		{
			get => base.Directory;
			set => base.Directory = value;
		}

		Collection<FileFilter> IFileDialog.Filters => base.Filters;

		public new interface IHandler : Eto.Forms.OpenFileDialog.IHandler
		{
			bool RestoreDirectory { get; set; }
		} 
	}
}
