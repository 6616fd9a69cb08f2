/*
 * Exercises the copy steps one at a time: finding photo folders under a card root, picking files,
 * and copying them into a date folder. It also covers name clashes, identical files, deleting the
 * source, a missing target and cancelling. Each test builds its own folders with NewDir and writes
 * photos whose last-write time is fixed by Shot, so the expected date folder is known in advance.
 * Events are collected into a list, and a null Msg marks a progress report rather than a log line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

// PhotoCopy.IsCancel and XmlData.PhotoCopyList are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PhotoCopyTool.Tests
{
    public class PhotoCopyTests
    {
        static readonly DateTime Shot = new DateTime(2024, 5, 6, 7, 8, 9);

        /// <summary>
        /// A new temporary folder whose path holds no digits, since SrcPathMatch is tested against
        /// the whole path.
        /// </summary>
        internal static string NewDir()
        {
            // A Guid gives 16 bytes, and each becomes a letter; for example, byte 27 gives 'a' + 1
            // = 'b'. The name is therefore "pct" followed by 16 letters.
            var name = "pct" + string.Concat(Guid.NewGuid().ToByteArray().Select(b => (char)('a' + b % 26)));
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), name)).FullName;
        }

        static string Photo(string folder, string name, string content)
        {
            var file = Path.Combine(Directory.CreateDirectory(folder).FullName, name);
            File.WriteAllText(file, content);
            // The target folder name is taken from this time, as the day folder asserted in the
            // tests below shows.
            File.SetLastWriteTime(file, Shot);
            return file;
        }

        static PhotoCopy NewCopy(string dst, List<PhotoCopy.CopyfileEventArgs> events)
        {
            var copy = new PhotoCopy { DstRootPath = dst };
            // List.Add serves as the handler, so every raised event is kept in order.
            copy.CopyfileEvent += events.Add;
            return copy;
        }

        [Fact]
        public void CopiesPhotosFromCardFolderIntoDateFolder()
        {
            var card = NewDir();
            var dst = NewDir();
            var photos = Path.Combine(card, "DCIM", "100CANON");
            Photo(photos, "IMG_A.jpg", "a");
            Photo(photos, "IMG_B.JPG", "bb");
            Photo(photos, "NOTE.txt", "c");
            Directory.CreateDirectory(Path.Combine(card, "DCIM", "MISC"));
            var events = new List<PhotoCopy.CopyfileEventArgs>();
            var copy = NewCopy(dst, events);

            var paths = copy.GetPaths(card);
            // Only the folder that holds photos is returned; the empty MISC folder beside it is
            // left out.
            Assert.Equal(new[] { photos }, paths);
            var files = copy.GetFiles(paths[0]);
            // NOTE.txt is dropped while IMG_B.JPG is kept, so the file-type match ignores case.
            Assert.Equal(new[] { "IMG_A.jpg", "IMG_B.JPG" }, files.Select(Path.GetFileName).OrderBy(f => f));
            copy.CopyFiles(files);

            var day = Path.Combine(dst, "2024.5.6");
            Assert.Equal("a", File.ReadAllText(Path.Combine(day, "IMG_A.jpg")));
            Assert.Equal("bb", File.ReadAllText(Path.Combine(day, "IMG_B.JPG")));
            Assert.Equal(2, events.Count(e => e.Msg != null && e.Msg.Contains("复制文件:")));
            // One progress report per file: Current counts up to Count.
            Assert.Equal(new[] { "1/2", "2/2" }, events.Where(e => e.Msg == null).Select(e => $"{e.Current}/{e.Count}"));
        }

        [Fact]
        public void TakenNamesGetNumberedIdenticalFilesAreSkippedAndIsDeleteRemovesSource()
        {
            var src = Path.Combine(NewDir(), "DCIM", "CARD");
            var dst = NewDir();
            var day = Path.Combine(dst, "2024.5.6");
            Photo(day, "IMG.jpg", "other");
            var events = new List<PhotoCopy.CopyfileEventArgs>();
            var copy = NewCopy(dst, events);

            copy.CopyFiles(new[] { Photo(src, "IMG.jpg", "a") });
            // The name is taken by a file with different content, so the copy gets "(1)" and the
            // existing file is left as it was.
            Assert.Equal("a", File.ReadAllText(Path.Combine(day, "IMG(1).jpg")));
            Assert.Equal("other", File.ReadAllText(Path.Combine(day, "IMG.jpg")));

            copy.IsDelete = true;
            var file = Photo(src, "IMG.jpg", "bb");
            copy.CopyFiles(new[] { file });
            Assert.Equal("bb", File.ReadAllText(Path.Combine(day, "IMG(2).jpg")));
            Assert.False(File.Exists(file));

            file = Photo(src, "IMG.jpg", "bb");
            copy.CopyFiles(new[] { file });
            // This content matches IMG(2).jpg, so the file is skipped and no IMG(3) is made, yet
            // IsDelete still removes the source.
            Assert.Contains(events, e => e.Msg != null && e.Msg.Contains("已存在，跳过！"));
            Assert.False(File.Exists(Path.Combine(day, "IMG(3).jpg")));
            Assert.False(File.Exists(file));
        }

        [Fact]
        public void RunWithMissingDstRootPathLogsAndDropsSubscribers()
        {
            var dst = Path.Combine(NewDir(), "missing");
            var events = new List<PhotoCopy.CopyfileEventArgs>();
            var copy = NewCopy(dst, events);

            copy.Run();
            // A missing target raises a single message and is not created.
            Assert.Contains("目标文件夹:'" + dst + "' 不存在, 退出!", events.Single().Msg);
            Assert.False(Directory.Exists(dst));

            copy.Run();
            // Still one event, because the first failed Run dropped the subscribers, so this
            // second Run reaches no one.
            Assert.Single(events);
        }

        [Fact]
        public void CancelStopsCopying()
        {
            var dst = NewDir();
            var events = new List<PhotoCopy.CopyfileEventArgs>();
            var copy = NewCopy(dst, events);
            // The flag is static, so it is reset in finally to keep later tests from starting
            // cancelled.
            PhotoCopy.IsCancel = true;
            try
            {
                copy.CopyFiles(new[] { Photo(Path.Combine(NewDir(), "CARD"), "IMG.jpg", "a") });
            }
            finally
            {
                PhotoCopy.IsCancel = false;
            }
            Assert.Empty(events);
            Assert.Empty(Directory.GetFileSystemEntries(dst));
        }
    }
}
