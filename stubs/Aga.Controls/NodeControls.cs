// Stand-in for Aga.Controls TreeViewAdv (not served): the node controls (text, icon, check box) with
// their values read from / written to the node's model object by property name or through events.
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Aga.Controls.Tree.NodeControls
{
	public class NodeEventArgs : EventArgs
	{
		public NodeEventArgs(TreeNodeAdv node)
		{
			Node = node;
		}

		public TreeNodeAdv Node { get; }
	}

	public class NodeControlValueEventArgs : NodeEventArgs
	{
		public NodeControlValueEventArgs(TreeNodeAdv node)
			: base(node)
		{
		}

		public object Value { get; set; }
	}

	public class DrawEventArgs : NodeEventArgs
	{
		public DrawEventArgs(TreeNodeAdv node, EditableControl control, DrawContext context, string text)
			: base(node)
		{
			Control = control;
			Context = context;
			Text = text;
		}

		public DrawContext Context { get; }

		public EditableControl Control { get; }

		public Font Font { get; set; }

		public Color TextColor { get; set; }

		public Brush BackgroundBrush { get; set; }

		public string Text { get; set; }
	}

	public class LabelEventArgs : EventArgs
	{
		public LabelEventArgs(object subject, string oldLabel, string newLabel)
		{
			Subject = subject;
			OldLabel = oldLabel;
			NewLabel = newLabel;
		}

		public object Subject { get; }

		public string OldLabel { get; }

		public string NewLabel { get; }
	}

	public enum VerticalAlignment
	{
		Top,
		Bottom,
		Center
	}

	public enum ImageScaleMode
	{
		Clip,
		Fit,
		ScaleDown,
		ScaleUp,
		AlwaysScale
	}

	public abstract class NodeControl : Component
	{
		private TreeViewAdv _parent;

		public TreeViewAdv Parent
		{
			get => _parent;
			set
			{
				if (_parent == value)
					return;
				_parent?.NodeControls.Remove(this);
				if (value != null && !value.NodeControls.Contains(this))
					value.NodeControls.Add(this);
				_parent = value;
			}
		}

		internal void SetParent(TreeViewAdv parent) => _parent = parent;

		public IToolTipProvider ToolTipProvider { get; set; }

		public TreeColumn ParentColumn { get; set; }

		public VerticalAlignment VerticalAlign { get; set; } = VerticalAlignment.Center;

		public int LeftMargin { get; set; }

		public event EventHandler<NodeControlValueEventArgs> IsVisibleValueNeeded;

		public bool IsVisible(TreeNodeAdv node)
		{
			var args = new NodeControlValueEventArgs(node) { Value = true };
			IsVisibleValueNeeded?.Invoke(this, args);
			return Convert.ToBoolean(args.Value);
		}

		/// <summary>
		/// This stub's MeasureSize returns an empty size and Draw paints nothing, and no control
		/// here overrides them; in Aga.Controls both are abstract and each control measures and
		/// paints its text, icon or check box.
		/// </summary>
		public virtual Size MeasureSize(TreeNodeAdv node, DrawContext context) => Size.Empty;

		protected Rectangle GetBounds(TreeNodeAdv node, DrawContext context)
		{
			var bounds = context.Bounds;
			return new Rectangle(bounds.X + LeftMargin, bounds.Y, Math.Max(0, bounds.Width - LeftMargin), bounds.Height);
		}

		public virtual void Draw(TreeNodeAdv node, DrawContext context)
		{
		}

		public virtual string GetToolTip(TreeNodeAdv node) => ToolTipProvider?.GetToolTip(node, this);

		public virtual void MouseDown(TreeNodeAdvMouseEventArgs args)
		{
		}

		public virtual void MouseUp(TreeNodeAdvMouseEventArgs args)
		{
		}

		public virtual void MouseDoubleClick(TreeNodeAdvMouseEventArgs args)
		{
		}

		public virtual void KeyDown(KeyEventArgs args)
		{
		}
	}

	public abstract class BindableControl : NodeControl
	{
		public string DataPropertyName { get; set; } = string.Empty;

		public bool VirtualMode { get; set; }

		public bool IncrementalSearchEnabled { get; set; }

		public event EventHandler<NodeControlValueEventArgs> ValueNeeded;

		public event EventHandler<NodeControlValueEventArgs> ValuePushed;

		public virtual object GetValue(TreeNodeAdv node)
		{
			if (VirtualMode)
			{
				var args = new NodeControlValueEventArgs(node);
				ValueNeeded?.Invoke(this, args);
				return args.Value;
			}
			return GetMemberInfo(node)?.GetValue(node.Tag, null);
		}

		public virtual void SetValue(TreeNodeAdv node, object value)
		{
			if (VirtualMode)
			{
				ValuePushed?.Invoke(this, new NodeControlValueEventArgs(node) { Value = value });
				return;
			}
			var property = GetMemberInfo(node);
			if (property == null || !property.CanWrite)
				throw new ArgumentException($"'{DataPropertyName}' is not a writable property of the node");
			property.SetValue(node.Tag, value, null);
		}

		private PropertyInfo GetMemberInfo(TreeNodeAdv node)
		{
			if (node?.Tag == null || string.IsNullOrEmpty(DataPropertyName))
				return null;
			return node.Tag.GetType().GetProperty(DataPropertyName);
		}
	}

	public abstract class InteractiveControl : BindableControl
	{
		public bool EditEnabled { get; set; }

		public event EventHandler<NodeControlValueEventArgs> IsEditEnabledValueNeeded;

		protected bool IsEditEnabled(TreeNodeAdv node)
		{
			if (!EditEnabled)
				return false;
			var args = new NodeControlValueEventArgs(node) { Value = true };
			IsEditEnabledValueNeeded?.Invoke(this, args);
			return Convert.ToBoolean(args.Value);
		}
	}

	public abstract class EditableControl : InteractiveControl
	{
		public bool EditOnClick { get; set; }

		public event CancelEventHandler EditorShowing;

		public event EventHandler EditorHided;

		public event EventHandler<LabelEventArgs> LabelChanged;

		/// <summary>
		/// This stub only raises EditorShowing and ignores a cancel, while Aga.Controls also opens
		/// an editor over the current node unless the handler cancels.
		/// </summary>
		public void BeginEdit()
		{
			var node = Parent?.CurrentNode;
			if (node == null || !IsEditEnabled(node))
				return;
			var args = new CancelEventArgs();
			EditorShowing?.Invoke(this, args);
		}

		/// <summary>
		/// applyChanges is ignored in this stub and only EditorHided is raised; Aga.Controls closes
		/// the open editor and, when applyChanges is true, writes the edited value back to the
		/// node.
		/// </summary>
		public void EndEdit(bool applyChanges)
		{
			EditorHided?.Invoke(this, EventArgs.Empty);
		}

		protected void OnLabelChanged(object subject, string oldLabel, string newLabel)
		{
			LabelChanged?.Invoke(this, new LabelEventArgs(subject, oldLabel, newLabel));
		}
	}

	public abstract class BaseTextControl : EditableControl
	{
		public Font Font { get; set; }

		public HorizontalAlignment TextAlign { get; set; }

		public StringTrimming Trimming { get; set; }

		public bool DisplayHiddenContentInToolTip { get; set; } = true;

		public bool UseCompatibleTextRendering { get; set; }

		public bool TrimMultiLine { get; set; }

		public event EventHandler<DrawEventArgs> DrawText;

		protected virtual bool DrawTextMustBeFired(TreeNodeAdv node) => DrawText != null;

		protected virtual void OnDrawText(DrawEventArgs args) => DrawText?.Invoke(this, args);

		public virtual string GetLabel(TreeNodeAdv node)
		{
			return FormatLabel(GetValue(node));
		}

		protected virtual string FormatLabel(object obj) => obj?.ToString() ?? string.Empty;

		public virtual void SetLabel(TreeNodeAdv node, string value)
		{
			var oldLabel = GetLabel(node);
			SetValue(node, value);
			OnLabelChanged(node.Tag, oldLabel, value);
		}
	}

	public class NodeTextBox : BaseTextControl
	{
		protected virtual TextBox CreateTextBox() => new TextBox();
	}

	public class NodeIcon : BindableControl
	{
		public ImageScaleMode ScaleMode { get; set; } = ImageScaleMode.Clip;

		public HorizontalAlignment HorizontalAlign { get; set; } = HorizontalAlignment.Left;

		/// <summary>
		/// The size the icon is drawn at whatever the image's own size (empty: the image's size).
		/// </summary>
		public Size FixedSize { get; set; } = Size.Empty;

		protected virtual Image GetIcon(TreeNodeAdv node) => GetValue(node) as Image;
	}

	public class NodeStateIcon : NodeIcon
	{
	}

	public class NodeCheckBox : InteractiveControl
	{
		public NodeCheckBox()
			: this(string.Empty)
		{
		}

		public NodeCheckBox(string propertyName)
		{
			DataPropertyName = propertyName;
		}

		public bool ThreeState { get; set; }

		public event EventHandler<TreePathEventArgs> CheckStateChanged;

		public virtual CheckState GetCheckState(TreeNodeAdv node)
		{
			var value = GetValue(node);
			if (value is CheckState state)
				return state;
			if (value is bool b)
				return b ? CheckState.Checked : CheckState.Unchecked;
			return CheckState.Unchecked;
		}

		public virtual void SetCheckState(TreeNodeAdv node, CheckState value)
		{
			var current = GetValue(node);
			SetValue(node, current is bool ? value == CheckState.Checked : value);
			OnCheckStateChanged(node);
		}

		protected void OnCheckStateChanged(TreeNodeAdv node)
		{
			CheckStateChanged?.Invoke(this, new TreePathEventArgs(Parent?.GetPath(node) ?? TreePath.Empty));
		}

		public override void MouseDown(TreeNodeAdvMouseEventArgs args)
		{
			if (args.Button == MouseButtons.Left && IsEditEnabled(args.Node))
			{
				// ThreeState is ignored in this stub: a click gives Checked from Unchecked or
				// Indeterminate and Unchecked from Checked, while Aga.Controls also steps through
				// Indeterminate when ThreeState is set.
				var next = GetCheckState(args.Node) == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked;
				SetCheckState(args.Node, next);
				args.Handled = true;
			}
		}
	}
}
