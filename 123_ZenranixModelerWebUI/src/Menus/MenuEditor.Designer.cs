namespace Zenranix.Modeler.WebUI.Menus
{
partial class MenuEditor
{
	/// <summary> 
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if(disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose( disposing );
	}

	#region Component Designer generated code

	/// <summary> 
	/// Required method for Designer support - do not modify 
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{  
		this.navigationControl = new Zenranix.Modeler.WebUI.Menus.NavigationControl();
		this.SuspendLayout();
		// 
		// navigationControl
		// 
		this.navigationControl.Dock = System.Windows.Forms.DockStyle.Fill;
		this.navigationControl.Location = new System.Drawing.Point(0, 0);
		this.navigationControl.Name = "navigationControl";
		this.navigationControl.Size = new System.Drawing.Size(840, 703);
		this.navigationControl.TabIndex = 0;
		// 
		// MenuEditor
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.Controls.Add( this.navigationControl );
		this.Name = "MenuEditor";
		this.Size = new System.Drawing.Size(840, 703);
		this.ResumeLayout( false );

	}
		
	#endregion

	private System.ComponentModel.IContainer components;
	private Zenranix.Modeler.WebUI.Menus.NavigationControl navigationControl;
}
}
