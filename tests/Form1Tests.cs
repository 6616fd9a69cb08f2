/*
 * Drives the real window through its message loop. Each test writes rows to a fresh data.xml,
 * opens Form1 so that its Load handler reads them back, and pumps events. It then acts on controls
 * found by name and checks the grid, the saved file, the log or the window's visibility. XmlData
 * is static, so after the window closes a test can reload the file still named by XmlData.XmlFile.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace PhotoCopyTool.Tests
{
    /// <summary>
    /// The main window as Program starts it, with data.xml in a temporary folder.
    /// </summary>
    public class Form1Tests
    {
        /// <summary>
        /// Opens the window on the given rows, saved as data.xml, runs the test and closes the
        /// window, as the user would, whatever the outcome.
        /// </summary>
        static void WithForm(Action<Form1> test, bool isAutoRun, params PhotoCopy[] rows)
        {
            // Points the shared file path at a new temporary folder, so both Load and the save
            // button use this file.
            XmlData.XmlFile = Path.Combine(PhotoCopyTests.NewDir(), "data.xml");
            XmlData.PhotoCopyList = rows.ToList();
            XmlData.SaveXml();
            // With the list emptied, anything the grid shows can only come from Load reading the
            // file back.
            XmlData.PhotoCopyList = new List<PhotoCopy>();
            var form = new Form1 { isAutoRun = isAutoRun };
            try
            {
                form.Show();
                // The condition never holds, so this always pumps for the full 300 ms, which lets
                // Load and Shown run before the test acts.
                Pump(() => false, 300);
                test(form);
            }
            finally
            {
                form.Close();
                // Runs even when an assertion throws. Closing fires FormClosed, which stops the
                // watcher and removes the message filter before the next test.
                form.Dispose();
            }
        }

        static bool Pump(Func<bool> done, int milliseconds = 10000)
        {
            var watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            // done() is checked once more, so a condition met during the last sleep still counts;
            // on timeout this returns false.
            return done();
        }

        static T Find<T>(Form form, string name) where T : Control
        {
            // The search goes through nested controls, and Single throws if the name is missing or
            // used twice.
            return (T)form.Controls.Find(name, true).Single();
        }

        [Fact]
        public void OpensWithTheSettingsOfDataXmlInTheGrid()
        {
            WithForm(form =>
            {
                var grid = Find<DataGridView>(form, "dataGridView1");
                Assert.True(form.Visible);
                // The grid columns are looked up by the PhotoCopy property names they are bound
                // to.
                Assert.Equal("/photos", grid.Rows[0].Cells["DstRootPath"].Value);
                Assert.Equal(".cr2", grid.Rows[1].Cells["FileType"].Value);
            }, false, new PhotoCopy { DstRootPath = "/photos" }, new PhotoCopy { FileType = ".cr2" });
        }

        [Fact]
        public void RowsAddedEditedAndDeletedAreSavedBy保存()
        {
            WithForm(form =>
            {
                var grid = Find<DataGridView>(form, "dataGridView1");
                var navigator = Find<BindingNavigator>(form, "bindingNavigator1");
                // Appends a third row at index 2 with the default values of a new PhotoCopy.
                navigator.AddNewItem.PerformClick();
                grid.Rows[2].Cells["FileType"].Value = ".nef";
                navigator.BindingSource.Position = 0;
                // Position 0 makes the first row current, so this removes the "/first" row.
                navigator.DeleteItem.PerformClick();
                Find<Button>(form, "buttonSave").PerformClick();
            }, false, new PhotoCopy { DstRootPath = "/first" }, new PhotoCopy { DstRootPath = "/second" });

            XmlData.LoadXml();
            // The second expected entry shows the defaults of the added row: its DstRootPath, with
            // FileType replaced by the edit.
            Assert.Equal(new[] { "/second|.jpg", @"D:\DCIM|.nef" }, XmlData.PhotoCopyList.Select(p => p.DstRootPath + "|" + p.FileType));
        }

        [Fact]
        public void StartRunsEnabledRowsAndLogsInTheWindow()
        {
            var dir = PhotoCopyTests.NewDir();
            var off = Path.Combine(dir, "off");
            var on = Path.Combine(dir, "on");
            WithForm(form =>
            {
                var log = Find<TextBox>(form, "textBoxLog");
                Find<Button>(form, "buttonStart").PerformClick();

                // Passing the log text as the failure message shows what was logged if the
                // expected line never appears.
                Assert.True(Pump(() => log.Text.Contains("目标文件夹:'" + on + "' 不存在, 退出!")), log.Text);
                // The disabled row is never run, so its path never appears in the log.
                Assert.DoesNotContain(off, log.Text);
            }, false, new PhotoCopy { Enable = false, DstRootPath = off }, new PhotoCopy { DstRootPath = on });
        }

        [Fact]
        public void MessageFromASecondLaunchClosesTheWindow()
        {
            WithForm(form =>
            {
                var message = Message.Create(IntPtr.Zero, 0x80F0, IntPtr.Zero, IntPtr.Zero);

                // FilterMessage runs the registered filters; true means Form1 claimed the message.
                Assert.True(Application.FilterMessage(ref message));
                // Either outcome counts, since a closed window may have been disposed or only
                // hidden.
                Assert.True(Pump(() => form.IsDisposed || !form.Visible));
            }, false);
        }

        [Fact]
        public void AutoRunKeepsTheWindowHidden()
        {
            WithForm(form =>
            {
                Assert.True(Pump(() => !form.Visible));
                // Hiding happens in Shown, after Load, so the single row is still read from the
                // file.
                Assert.Single(XmlData.PhotoCopyList);
            }, true, new PhotoCopy());
        }
    }
}
