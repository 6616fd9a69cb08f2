/*
 * Checks the two kinds of saved settings. Rows written to XML come back with their fields,
 * including defaults. Loading a missing file leaves the current list in place. The auto-run switch
 * writes and removes a Run value for the current user. The registry test puts back any value and
 * key that were there before it ran.
 */
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace PhotoCopyTool.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void SaveXmlThenLoadXmlBringsBackTheRows()
        {
            var file = Path.Combine(PhotoCopyTests.NewDir(), "data.xml");
            XmlData.PhotoCopyList = new List<PhotoCopy>
            {
                new PhotoCopy(),
                new PhotoCopy { Enable = false, SrcRootPath = "PRIVATE", SrcPathMatch = "AVCHD", FileType = ".mts", DstRootPath = "/video", DstPathType = "yyyy-MM", IsDelete = true },
            };
            // The explicit path keeps the test away from the file the program normally uses.
            XmlData.SaveXml(file);
            // Emptying the list means the rows counted below can only come from LoadXml.
            XmlData.PhotoCopyList = new List<PhotoCopy>();

            XmlData.LoadXml(file);

            var rows = XmlData.PhotoCopyList;
            Assert.Equal(2, rows.Count);
            Assert.True(rows[0].Enable);
            // An unset row saves and reloads with its default target.
            Assert.Equal(@"D:\DCIM", rows[0].DstRootPath);
            Assert.False(rows[1].Enable);
            Assert.Equal("PRIVATE|AVCHD|.mts|/video|yyyy-MM|True",
                string.Join("|", rows[1].SrcRootPath, rows[1].SrcPathMatch, rows[1].FileType, rows[1].DstRootPath, rows[1].DstPathType, rows[1].IsDelete));
        }

        [Fact]
        public void LoadXmlOfMissingFileKeepsTheList()
        {
            var list = new List<PhotoCopy> { new PhotoCopy() };
            XmlData.PhotoCopyList = list;

            XmlData.LoadXml(Path.Combine(PhotoCopyTests.NewDir(), "data.xml"));

            // The very same instance remains; no empty list replaces it.
            Assert.Same(list, XmlData.PhotoCopyList);
        }

        [Fact]
        public void AutoRunStateWritesAndRemovesTheRunValue()
        {
            const string runKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
            // Remembered so the key is deleted at the end only if this test created it.
            var existed = Registry.CurrentUser.OpenSubKey(runKey) != null;
            // Makes sure the key exists, so OpenSubKey in Read never returns null.
            Registry.CurrentUser.CreateSubKey(runKey).Close();
            // Under Mono, closing a key invalidates other handles to it, so each read opens its own.
            object Read()
            {
                using (var key = Registry.CurrentUser.OpenSubKey(runKey, true))
                {
                    return key.GetValue(RegAutoRun.AppName);
                }
            }
            // Any value already there is kept so the finally block can restore it.
            var before = Read();
            try
            {
                RegAutoRun.State = true;
                // The value is the quoted program path followed by the -auto switch.
                Assert.Equal($"\"{RegAutoRun.AppFile}\" -auto", Read());
                Assert.True(RegAutoRun.State);

                RegAutoRun.State = false;
                Assert.Null(Read());
                Assert.False(RegAutoRun.State);
            }
            finally
            {
                // Writes back the value that was there before, which setting State to false had
                // removed.
                if (before != null)
                {
                    using (var key = Registry.CurrentUser.OpenSubKey(runKey, true))
                    {
                        key.SetValue(RegAutoRun.AppName, before);
                    }
                }
            }
            if (!existed)
            {
                Registry.CurrentUser.DeleteSubKey(runKey);
            }
        }
    }
}
