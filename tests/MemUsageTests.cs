/*
 * Tests that drive the program as its user does: the real main window is shown, its menus are
 * clicked, and each modal dialog is answered from a timer once it is the active form.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;

namespace MemUsage.Tests
{
	[TestFixture]
	public class MemUsageTests
	{
		private MemUsage form;
		private string log;

		[SetUp]
		public void ShowMainWindow()
		{
			log = Path.GetTempFileName();
			File.Delete(log);
			form = new MemUsage();
			form.Show();
			WaitUntil(() => Form.ActiveForm == form);
		}

		[TearDown]
		public void CloseMainWindow()
		{
			form.Dispose();
			File.Delete(log);
		}

		private static void WaitUntil(Func<bool> condition)
		{
			DateTime end = DateTime.Now.AddSeconds(10);
			while (!condition() && DateTime.Now < end)
				Application.DoEvents();
			Assert.That(condition(), Is.True);
		}

		/// <summary>
		/// Hands the next dialog with this title to answer once it is the active form.
		/// </summary>
		private static void Answer(string title, Action<Form> answer)
		{
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				Form dialog = Form.ActiveForm;
				if (dialog != null && dialog.Text == title)
				{
					timer.Dispose();
					answer(dialog);
				}
			};
			timer.Start();
		}

		private static void Click(Form dialog, string button)
		{
			dialog.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick();
		}

		/// <summary>
		/// Opens Tools > Options, returns what it shows (the checked boxes and the path), then makes
		/// the changes given and closes it with the button given.
		/// </summary>
		private string Options(string check, string path, string close)
		{
			string shown = null;
			Answer("Log Options", dialog =>
			{
				shown = string.Join(" ", dialog.Controls.OfType<CheckBox>().Where(c => c.Checked).Select(c => c.Name).OrderBy(n => n)) + " | " + dialog.Controls["LogFilePath"].Text;
				if (check != null)
					((CheckBox)dialog.Controls[check]).Checked = true;
				dialog.Controls["LogFilePath"].Text = path;
				Click(dialog, close);
			});
			form.Menu.MenuItems[1].MenuItems[0].PerformClick();
			return shown;
		}

		/// <summary>
		/// Runs File > Analyze on this program, answering Yes to running it again, and returns the
		/// log box's text.
		/// </summary>
		private string Analyze(string program)
		{
			form.Controls["EXEFile"].Text = program;
			Answer("MemoryUsage", dialog => Click(dialog, "Yes"));
			form.Menu.MenuItems[0].MenuItems[0].PerformClick();
			return form.Controls["LogDisplay"].Text;
		}

		[Test]
		public void OptionsKeepOkAndDiscardCancel()
		{
			Assert.That(Options("ObjectAllocated", log, "OK"), Is.EqualTo("MemoryUsageSummary | output.log"));
			Assert.That(Options("MemoryUsageAll", "other.log", "Cancel"), Is.EqualTo("MemoryUsageSummary ObjectAllocated | " + log));
			Assert.That(Options(null, log, "Cancel"), Is.EqualTo("MemoryUsageSummary ObjectAllocated | " + log));
		}

		[Test]
		public void AboutShowsItsLineAndOkClosesIt()
		{
			string line = null;
			Form box = null;
			Answer("About MemoryUsage", dialog =>
			{
				box = dialog;
				line = dialog.Controls["label1"].Text;
				Click(dialog, "OK");
			});
			form.Menu.MenuItems[2].PerformClick();
			Assert.That(line, Does.StartWith("Created by"));
			Assert.That(box.Visible, Is.False);
			Assert.That(form.IsDisposed, Is.False);
			Assert.That(form.Visible, Is.True);
		}

		[Test]
		public void ExitClosesTheMainWindow()
		{
			form.Menu.MenuItems[0].MenuItems[1].PerformClick();
			WaitUntil(() => form.IsDisposed);
		}

		[Test]
		public void AnalyzeShowsTheLogOfTheChosenSwitches()
		{
			Options("ObjectAllocated", log, "OK");
			string shown = Analyze(Path.Combine(TestContext.CurrentContext.TestDirectory, "../../../../stubs/profiled-program"));
			string[] switches = shown.Split('\n').Where(l => l.StartsWith("LOG_")).ToArray();
			Assert.That(switches, Is.EqualTo(new[] { "LOG_OBJECT_ALLOCATED", "LOG_MEMORY_USAGE_SUMMARY" }));
		}

		[Test]
		public void AnalyzeReportsAMissingLogAndAProgramThatCannotRun()
		{
			Options(null, log, "OK");
			Assert.That(Analyze("/bin/true"), Does.Contain(log));
			string text = Path.GetTempFileName();
			Assert.That(Analyze(text), Does.StartWith("Exception thrown: "));
			File.Delete(text);
		}
	}
}
