/*
 * The main window and entry point of the program. The logging choices are kept as boolean fields,
 * along with a log file path. The Options menu copies these into an Options dialog and copies them
 * back only when the user confirms. Analyze picks an executable, or reruns the previous one. It
 * starts that program with the profiler environment variables, one extra variable for each chosen
 * option, and the log path. It then blocks until the program exits and loads the log into the rich
 * text box.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace MemUsage
{
	/// <summary>
	/// Summary description for MemUsage.
	/// </summary>
	public class MemUsage : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem Analyze;
		private System.Windows.Forms.MenuItem ExitProg;
		private System.Windows.Forms.MenuItem File;
		private System.Windows.Forms.MenuItem Tools;
		private System.Windows.Forms.MenuItem Options;

		/// <summary>
		/// Each flag becomes a LOG_* environment variable set to "Yes" in Analyze_Click, but only
		/// when it is true; a missing variable means the option is off.
		/// </summary>
		private bool ObjectAllocated;  
		private bool ObjectsAllocatedByClass;  
		private bool ObjectReferences;  
		private bool RootReferences;  
		private bool ReferencedObjects;  
		private bool MovedReferences;  
		private bool MemoryUsageSummary;  
		private bool MemoryUsageAll;  

		private bool OutputDebugString;  
		/// <summary>
		/// Passed to the profiled program as LOG_NAME and read back from the same path once that
		/// program exits.
		/// </summary>
		private string LogFilePath;
		private System.Windows.Forms.RichTextBox LogDisplay;
		private System.Windows.Forms.TextBox EXEFile;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.MenuItem About;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public MemUsage()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			ObjectAllocated = false;  
			ObjectsAllocatedByClass = false;  
			ObjectReferences = false;  
			RootReferences = false;  
			ReferencedObjects = false;  
			MovedReferences = false;  
			// Only the summary option starts out on, so a first run with no options changed still
			// asks for a summary.
			MemoryUsageSummary = true;  
			MemoryUsageAll = false;  
			OutputDebugString = false;  

			// The default log goes beside this executable. For example, "C:\Tools\MemUsage.exe"
			// has its last backslash at index 8, so Remove(8, 13) leaves "C:\Tools" and the result
			// is "C:\Tools\output.log".
			string _ThisProgramFullPath = Process.GetCurrentProcess().MainModule.FileName;
			int _lastslashpos = _ThisProgramFullPath.LastIndexOf('\\');
			if (-1 != _lastslashpos) 
			{
				LogFilePath = _ThisProgramFullPath.Remove(_lastslashpos,_ThisProgramFullPath.Length-_lastslashpos);
				LogFilePath += "\\output.log";
			}
			else
			{
				// With no backslash this is a bare name, so it is resolved against a working
				// directory.
				LogFilePath = "output.log";
			}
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
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.File = new System.Windows.Forms.MenuItem();
			this.Analyze = new System.Windows.Forms.MenuItem();
			this.ExitProg = new System.Windows.Forms.MenuItem();
			this.Tools = new System.Windows.Forms.MenuItem();
			this.Options = new System.Windows.Forms.MenuItem();
			this.LogDisplay = new System.Windows.Forms.RichTextBox();
			this.EXEFile = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.About = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																																							this.File,
																																							this.Tools,
																																							this.About});
			// 
			// File
			// 
			this.File.Index = 0;
			this.File.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																																				 this.Analyze,
																																				 this.ExitProg});
			this.File.Text = "&File";
			// 
			// Analyze
			// 
			this.Analyze.Index = 0;
			this.Analyze.Text = "&Analyze";
			this.Analyze.Click += new System.EventHandler(this.Analyze_Click);
			// 
			// ExitProg
			// 
			this.ExitProg.Index = 1;
			this.ExitProg.Text = "&Exit";
			this.ExitProg.Click += new System.EventHandler(this.ExitProg_Click);
			// 
			// Tools
			// 
			this.Tools.Index = 1;
			this.Tools.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																																					this.Options});
			this.Tools.Text = "&Tools";
			// 
			// Options
			// 
			this.Options.Index = 0;
			this.Options.Text = "&Options";
			this.Options.Click += new System.EventHandler(this.Options_Click);
			// 
			// LogDisplay
			// 
			this.LogDisplay.Location = new System.Drawing.Point(8, 56);
			this.LogDisplay.Name = "LogDisplay";
			this.LogDisplay.Size = new System.Drawing.Size(664, 192);
			this.LogDisplay.TabIndex = 0;
			this.LogDisplay.Text = "";
			this.LogDisplay.WordWrap = false;
			// 
			// EXEFile
			// 
			this.EXEFile.Location = new System.Drawing.Point(8, 32);
			this.EXEFile.Name = "EXEFile";
			this.EXEFile.ReadOnly = true;
			this.EXEFile.Size = new System.Drawing.Size(664, 20);
			this.EXEFile.TabIndex = 1;
			this.EXEFile.Text = "";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(256, 16);
			this.label1.TabIndex = 2;
			this.label1.Text = "Current executable file:";
			// 
			// About
			// 
			this.About.Index = 2;
			this.About.Text = "&About";
			this.About.Click += new System.EventHandler(this.About_Click);
			// 
			// MemUsage
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(680, 257);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																																	this.label1,
																																	this.EXEFile,
																																	this.LogDisplay});
			this.MaximizeBox = false;
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Name = "MemUsage";
			this.Text = "Memory Usage";
			this.Load += new System.EventHandler(this.MemUsage_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new MemUsage());
		}



		private void MemUsage_Load(object sender, System.EventArgs e)
		{
			
		}

		/// <summary>
		/// The whole run happens synchronously on the UI thread, and any failure ends up as text in
		/// LogDisplay instead of an error dialog.
		/// </summary>
		private void Analyze_Click(object sender, System.EventArgs e)
		{
			try
			{
				OpenFileDialog op = new OpenFileDialog();
				op.InitialDirectory = "c:\\";
				op.Filter = "Executable Files (*.exe)|*.exe|All files (*.*)|*.*";
				// FilterIndex is 1-based, so 2 preselects "All files" and not the .exe filter.
				op.FilterIndex = 2;
				op.DefaultExt = "exe";
				// This starts as OK so that answering Yes reruns the previous file without showing
				// the dialog.
				DialogResult _res = DialogResult.OK;
				string _fileName = EXEFile.Text;

				// An empty box means nothing has been run yet, so there is nothing to offer again.
				if ( "" != _fileName)
				{
					DialogResult _ans = MessageBox.Show(this,"Would you like to run " + _fileName + " again?","MemoryUsage",MessageBoxButtons.YesNo,MessageBoxIcon.Question);
					if ( DialogResult.No == _ans)
					{
						_res = op.ShowDialog();
						// If the dialog is cancelled, _res is not OK and nothing is started.
						_fileName = op.FileName;
					}
				}
				else
				{
					_res = op.ShowDialog();
					_fileName = op.FileName;
				}
				op.Dispose();

				if (_res == DialogResult.OK)
				{
					EXEFile.Text = _fileName;

					Process myProc = new Process();
					// Environment variables set on StartInfo are only passed to the child process
					// when UseShellExecute is false.
					myProc.StartInfo.UseShellExecute = false;
					myProc.StartInfo.FileName = _fileName;
					// These two variables are the CLR's profiler activation switch and the class
					// ID of the profiler it should load into the started program.
					myProc.StartInfo.EnvironmentVariables.Add("COR_ENABLE_PROFILING", "0x1");
					myProc.StartInfo.EnvironmentVariables.Add("COR_PROFILER","{04059918-5D57-4068-9FB8-F1AB0B24B3BC}");

					if (ObjectAllocated)  
						myProc.StartInfo.EnvironmentVariables.Add("LOG_OBJECT_ALLOCATED","Yes");
					if (ObjectsAllocatedByClass)  
						myProc.StartInfo.EnvironmentVariables.Add("LOG_OBJECTS_ALLOCATED_BY_CLASS","Yes");
					if (ObjectReferences)  
						myProc.StartInfo.EnvironmentVariables.Add("LOG_OBJECT_REFERENCES","Yes");
					if (ReferencedObjects)  
						myProc.StartInfo.EnvironmentVariables.Add("LOG_REFERENCED_OBJECTS","Yes");
					if (RootReferences)  
						myProc.StartInfo.EnvironmentVariables.Add("LOG_ROOT_REFERENCES","Yes");
					if (MovedReferences)  
						myProc.StartInfo.EnvironmentVariables.Add("LOG_MOVED_REFERENCES","Yes");
					if (MemoryUsageSummary)  
						myProc.StartInfo.EnvironmentVariables.Add("LOG_MEMORY_USAGE_SUMMARY","Yes");
					if (MemoryUsageAll)  
						myProc.StartInfo.EnvironmentVariables.Add("LOG_MEMORY_USAGE_ALL","Yes");
					if (OutputDebugString)  
						myProc.StartInfo.EnvironmentVariables.Add("LOG_OUTPUT_DEBUG_STRING","Yes");

					// The profiler is told where to write, and this same path is loaded
					// afterwards, so the two must match.
					myProc.StartInfo.EnvironmentVariables.Add("LOG_NAME",LogFilePath);
					
					// WaitForExit blocks the message loop, so the window does not repaint until
					// the child exits; the cursor is reset only after that.
					this.Cursor = Cursors.WaitCursor;
					myProc.Start();
					myProc.WaitForExit();
					myProc.Dispose();
					this.Cursor = Cursors.Default;
					try
					{
						// This loads the log as plain text. If the profiled program never wrote
						// the file, the first catch shows the path and exception in its place.
						LogDisplay.LoadFile(LogFilePath,RichTextBoxStreamType.PlainText);
					}
					catch(FileNotFoundException fnfe)
					{
						LogDisplay.Clear();
						LogDisplay.Text = "Failed to load " + LogFilePath + " with exception " + fnfe.ToString();
					}
					catch
					{
						LogDisplay.Clear();
						LogDisplay.Text = "Exception thrown loading " + LogFilePath;
					}
				}

			}
			catch(Exception ex)
			{
				// The outer catch covers failures before or while starting the process, such as a
				// file that cannot be run, so the cursor is reset here too.
				this.Cursor = Cursors.Default;
				LogDisplay.Clear();
				LogDisplay.Text = "Exception thrown: " + ex.ToString();
			}
		}

		private void ExitProg_Click(object sender, System.EventArgs e)
		{
			Form.ActiveForm.Close();
		}

		/// <summary>
		/// Values go into the dialog's public controls before it is shown and are copied back only
		/// on OK, so Cancel discards every change, including the path.
		/// </summary>
		private void Options_Click(object sender, System.EventArgs e)
		{
			Options op = new Options();

			op.ObjectAllocated.Checked = ObjectAllocated;  
			op.ObjectsAllocatedByClass.Checked = ObjectsAllocatedByClass;  
			op.ObjectReferences.Checked = ObjectReferences;  
			op.RootReferences.Checked = RootReferences;  
			op.ReferencedObjects.Checked = ReferencedObjects;  
			op.MovedReferences.Checked = MovedReferences;  
			op.MemoryUsageSummary.Checked = MemoryUsageSummary;  
			op.MemoryUsageAll.Checked = MemoryUsageAll;
			op.OutputDebugString.Checked = OutputDebugString;

			op.LogFilePath.Text = LogFilePath;

			if (DialogResult.OK == op.ShowDialog())
			{
				ObjectAllocated = op.ObjectAllocated.Checked;  
				ObjectsAllocatedByClass = op.ObjectsAllocatedByClass.Checked;  
				ObjectReferences = op.ObjectReferences.Checked;  
				RootReferences = op.RootReferences.Checked;  
				ReferencedObjects = op.ReferencedObjects.Checked;  
				MovedReferences = op.MovedReferences.Checked;  
				MemoryUsageSummary = op.MemoryUsageSummary.Checked;  
				MemoryUsageAll = op.MemoryUsageAll.Checked;
				OutputDebugString = op.OutputDebugString.Checked;

				LogFilePath = op.LogFilePath.Text;
			}
			op.Dispose();
		}

		private void About_Click(object sender, System.EventArgs e)
		{
			// Shown modally, so the main window stays inactive until the box is closed.
			About abox = new About();
			abox.ShowDialog();
			abox.Dispose();
		}
	}
}
