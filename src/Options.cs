/*
 * A modal dialog for the logging choices and the log file path. Its checkboxes and path box are
 * public fields, so the main form sets them before ShowDialog and reads them afterwards. The OK
 * and Cancel buttons carry DialogResult values, which close the dialog and give the caller its
 * answer. Browse is the only way to change the path.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MemUsage
{
	/// <summary>
	/// Summary description for Options.
	/// </summary>
	public class Options : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button OK;
		private System.Windows.Forms.Button Cancel;

		/// <summary>
		/// Public so the main form can read and set each checkbox's Checked state directly.
		/// </summary>
		public System.Windows.Forms.CheckBox ObjectAllocated;  
		public System.Windows.Forms.CheckBox ObjectsAllocatedByClass;  
		public System.Windows.Forms.CheckBox ObjectReferences;  
		public System.Windows.Forms.CheckBox RootReferences;  
		public System.Windows.Forms.CheckBox ReferencedObjects;  
		public System.Windows.Forms.CheckBox MovedReferences;  
		public System.Windows.Forms.CheckBox MemoryUsageSummary;  
		public System.Windows.Forms.CheckBox MemoryUsageAll; 
		public System.Windows.Forms.CheckBox OutputDebugString; 
		/// <summary>
		/// This box is read-only, so its text changes only through Browse_Click.
		/// </summary>
		public System.Windows.Forms.TextBox LogFilePath;
		private System.Windows.Forms.Button Browse;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Options()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.OK = new System.Windows.Forms.Button();
			this.Cancel = new System.Windows.Forms.Button();
			this.ObjectAllocated = new System.Windows.Forms.CheckBox();
			this.ObjectsAllocatedByClass = new System.Windows.Forms.CheckBox();
			this.ObjectReferences = new System.Windows.Forms.CheckBox();
			this.RootReferences = new System.Windows.Forms.CheckBox();
			this.ReferencedObjects = new System.Windows.Forms.CheckBox();
			this.MovedReferences = new System.Windows.Forms.CheckBox();
			this.MemoryUsageSummary = new System.Windows.Forms.CheckBox();
			this.MemoryUsageAll = new System.Windows.Forms.CheckBox();
			this.OutputDebugString = new System.Windows.Forms.CheckBox();
			this.LogFilePath = new System.Windows.Forms.TextBox();
			this.Browse = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// OK
			// 
			this.OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OK.Location = new System.Drawing.Point(280, 8);
			this.OK.Name = "OK";
			this.OK.TabIndex = 0;
			this.OK.Text = "OK";
			this.OK.Click += new System.EventHandler(this.OK_Click);
			// 
			// Cancel
			// 
			this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Cancel.Location = new System.Drawing.Point(280, 40);
			this.Cancel.Name = "Cancel";
			this.Cancel.TabIndex = 1;
			this.Cancel.Text = "Cancel";
			this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
			// 
			// ObjectAllocated
			// 
			this.ObjectAllocated.Location = new System.Drawing.Point(8, 16);
			this.ObjectAllocated.Name = "ObjectAllocated";
			this.ObjectAllocated.Size = new System.Drawing.Size(264, 24);
			this.ObjectAllocated.TabIndex = 2;
			this.ObjectAllocated.Text = "Include ObjectAllocated information";
			// 
			// ObjectsAllocatedByClass
			// 
			this.ObjectsAllocatedByClass.Location = new System.Drawing.Point(8, 40);
			this.ObjectsAllocatedByClass.Name = "ObjectsAllocatedByClass";
			this.ObjectsAllocatedByClass.Size = new System.Drawing.Size(264, 24);
			this.ObjectsAllocatedByClass.TabIndex = 3;
			this.ObjectsAllocatedByClass.Text = "Include ObjectsAllocatedByClass information";
			// 
			// ObjectReferences
			// 
			this.ObjectReferences.Location = new System.Drawing.Point(8, 64);
			this.ObjectReferences.Name = "ObjectReferences";
			this.ObjectReferences.Size = new System.Drawing.Size(264, 24);
			this.ObjectReferences.TabIndex = 4;
			this.ObjectReferences.Text = "Include ObjectReferences information";
			// 
			// RootReferences
			// 
			this.RootReferences.Location = new System.Drawing.Point(8, 88);
			this.RootReferences.Name = "RootReferences";
			this.RootReferences.Size = new System.Drawing.Size(264, 24);
			this.RootReferences.TabIndex = 5;
			this.RootReferences.Text = "Include RootReferences information";
			// 
			// ReferencedObjects
			// 
			this.ReferencedObjects.Location = new System.Drawing.Point(8, 112);
			this.ReferencedObjects.Name = "ReferencedObjects";
			this.ReferencedObjects.Size = new System.Drawing.Size(264, 24);
			this.ReferencedObjects.TabIndex = 6;
			this.ReferencedObjects.Text = "Include Referenced Object information";
			// 
			// MovedReferences
			// 
			this.MovedReferences.Location = new System.Drawing.Point(8, 136);
			this.MovedReferences.Name = "MovedReferences";
			this.MovedReferences.Size = new System.Drawing.Size(264, 24);
			this.MovedReferences.TabIndex = 7;
			this.MovedReferences.Text = "Include MovedReferences information";
			// 
			// MemoryUsageSummary
			// 
			this.MemoryUsageSummary.Location = new System.Drawing.Point(8, 160);
			this.MemoryUsageSummary.Name = "MemoryUsageSummary";
			this.MemoryUsageSummary.Size = new System.Drawing.Size(272, 24);
			this.MemoryUsageSummary.TabIndex = 8;
			this.MemoryUsageSummary.Text = "Include Summary information for Memory Usage";
			// 
			// MemoryUsageAll
			// 
			this.MemoryUsageAll.Location = new System.Drawing.Point(8, 184);
			this.MemoryUsageAll.Name = "MemoryUsageAll";
			this.MemoryUsageAll.Size = new System.Drawing.Size(264, 24);
			this.MemoryUsageAll.TabIndex = 9;
			this.MemoryUsageAll.Text = "Include All information for Memory Usage";
			// 
			// OutputDebugString
			// 
			this.OutputDebugString.Location = new System.Drawing.Point(8, 208);
			this.OutputDebugString.Name = "OutputDebugString";
			this.OutputDebugString.Size = new System.Drawing.Size(264, 24);
			this.OutputDebugString.TabIndex = 10;
			this.OutputDebugString.Text = "Write Log Entries to Debug window";
			// 
			// LogFilePath
			// 
			this.LogFilePath.Location = new System.Drawing.Point(8, 264);
			this.LogFilePath.Name = "LogFilePath";
			this.LogFilePath.ReadOnly = true;
			this.LogFilePath.Size = new System.Drawing.Size(344, 20);
			this.LogFilePath.TabIndex = 11;
			this.LogFilePath.Text = "Log file path";
			// 
			// Browse
			// 
			this.Browse.Location = new System.Drawing.Point(280, 240);
			this.Browse.Name = "Browse";
			this.Browse.TabIndex = 12;
			this.Browse.Text = "&Browse";
			this.Browse.Click += new System.EventHandler(this.Browse_Click);
			// 
			// Options
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(368, 301);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																																	this.Browse,
																																	this.LogFilePath,
																																	this.OutputDebugString,
																																	this.MemoryUsageAll,
																																	this.MemoryUsageSummary,
																																	this.MovedReferences,
																																	this.ReferencedObjects,
																																	this.RootReferences,
																																	this.ObjectReferences,
																																	this.ObjectsAllocatedByClass,
																																	this.ObjectAllocated,
																																	this.Cancel,
																																	this.OK});
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Options";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Log Options";
			this.ResumeLayout(false);

		}
		#endregion

		private void OK_Click(object sender, System.EventArgs e)
		{
		
		}

		private void Cancel_Click(object sender, System.EventArgs e)
		{
		
		}

		private void Browse_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog op = new OpenFileDialog();
			op.InitialDirectory = "c:\\";
			op.Filter = "All files (*.*)|*.*";
			op.FilterIndex = 1;
			// Turning off the existence check lets the user name a log file that does not exist
			// yet.
			op.CheckFileExists = false;

			// On cancel the box keeps its previous path.
			if (op.ShowDialog() == DialogResult.OK)
				LogFilePath.Text = op.FileName;
			op.Dispose();
		}

	}
}
