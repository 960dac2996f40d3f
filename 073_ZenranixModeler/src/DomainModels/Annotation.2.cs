/*
 * A sealed annotation on a domain model that stores a caption, an on-screen location and a width,
 * each in an UndoAware wrapper. The public Width setter clamps values to at least 80.
 */
using System;

using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Plugins.Gui;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.ModelSDK.Structures;

namespace Zenranix.Modeler.DomainModels
{
	[ModelClass("DomainModels", "Annotation", SdkName = "DomainModels$Annotation")]
	public sealed class Annotation : DocumentObject<IDomainModel>, IAnnotation
		{
		private const int MINIMUM_WIDTH = 80;

		public const string DEFAULT_CAPTION = "";
		public const int DEFAULT_WIDTH = 250;
		readonly UndoAware<string> _caption;

		readonly UndoAware<Location> _location;
		readonly UndoAware<int> _width;

		/// <summary>
		/// The caption starts empty and the width starts at 250. Caption is created with a false
		/// flag, while location and width use true.
		/// </summary>
		public Annotation(IDomainModel container, Location location)
			: base(container)
		{
			_caption = new UndoAware<string>(this, DEFAULT_CAPTION, false);
			_location = new UndoAware<Location>(this, location, true);
			_width = new UndoAware<int>(this, DEFAULT_WIDTH, true);
		}

		/// <summary>
		/// Starts the annotation at Location.Empty.
		/// </summary>
		[UsedImplicitly] // Instantiated from the API
		public Annotation(IDomainModel container)
			: this(container, Location.Empty)
		{
		}

		[ModelProperty("Caption", RetentionType.Always, SdkName = "caption")]
		public string Caption
		{
			get { return _caption.Value; }
			set { _caption.Value = value; }
		}

		/// <summary>
		/// Location of the annotation. Used for restoring the annotation's position on screen
		/// </summary>
		[ModelProperty("Location", RetentionType.Always, SdkName = "location", Mergeable = true)]
		public Location Location
		{
			get { return _location.Value; }
			set { _location.Value = value; }
		}

		/// <summary>
		/// Stores the raw value with no clamping, so the minimum is applied only when the value
		/// goes through Width.
		/// </summary>
		[ModelProperty("Width", RetentionType.Always, SdkName = "width", Mergeable = true)]
		private int WidthStorage
		{
			get { return _width.Value; }
			set { _width.Value = value; }
		}

		public int Width
		{
			get { return WidthStorage; }
			// For example, a value of 50 is stored as 80 and 300 is stored unchanged.
			set { WidthStorage = Math.Max(MINIMUM_WIDTH, value); }
		}


		public override string GetHelpPageName()
		{
			return "annotations";
		}
	}
}
