/*
 * Extends the Eto save-file dialog with RestoreDirectory and OverwritePrompt options held by the
 * platform handler, and forwards IFileDialog's file name, directory and filters to the inherited
 * members.
 */
using System.Collections.ObjectModel;
using System;
using Eto;
using Eto.Forms;

namespace Zenranix.Modeler.UIFramework
{
	/// <summary>
	/// Dialog for saving local files
	/// </summary>
	[Handler(typeof(IHandler))]
	public class SaveFileDialog : Eto.Forms.SaveFileDialog, IFileDialog
	{
		/// <summary>
		/// Both added properties go through this cast, so a handler without the nested IHandler
		/// throws InvalidCastException.
		/// </summary>
		new IHandler Handler => (IHandler)base.Handler;

		public bool RestoreDirectory
		{
			get => Handler.RestoreDirectory;
			set => Handler.RestoreDirectory = value;
		}

		public bool OverwritePrompt
		{
			get => Handler.OverwritePrompt;
			set => Handler.OverwritePrompt = value;
		}

		/// <summary>
		/// Explicit, so reachable only through an IFileDialog reference.
		/// </summary>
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

		public new interface IHandler : Eto.Forms.SaveFileDialog.IHandler
		{
			bool RestoreDirectory { get; set; }

			bool OverwritePrompt { get; set; }
		}
	}
}
