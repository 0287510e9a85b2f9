/*
 * Checks how LocalMediaListProvider scans a folder for media: filtering by extension and exclusion
 * mask, recursing to a given depth, sorting, and capping the list. Each test instance writes a
 * fresh fixture into a unique temp folder, and Dispose deletes it. The fixture's sizes and
 * modification days make every sort order distinct. Scan builds a provider for .jpg and .png with
 * the "~$*.*" mask, runs one scan and returns bare file names. The last test maps those names to
 * MIME types.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Lorvalor.Platform.Common.Types.Legacy;
using Lorvalor.Platform.Configuration.Enums.LocalMedia;
using Lorvalor.Platform.Modules.PlatformInterface.DataProviders;
using Xunit;

namespace Lorvalor.Tests.PlatformInterface
{
    public class LocalMediaListProviderTests : IDisposable
    {
        /// <summary>
        /// The GUID keeps parallel or repeated runs from sharing a folder.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "lorvalor-media-" + Guid.NewGuid());

        public LocalMediaListProviderTests()
        {
            // Sizes are b 30, a 20, c 10 and days are b 1, a 2, c 3, so name, size and date orders
            // all differ. notes.txt fails the extension filter and ~$a.jpg fails the mask.
            Write("a.jpg", 20, 2);
            Write("b.jpg", 30, 1);
            Write("c.PNG", 10, 3);
            Write("notes.txt", 5, 4);
            Write("~$a.jpg", 5, 5);
            // d.jpg sits one level down and e.jpg two levels down, so depth 0, 1 and 2 each add
            // one file.
            Write(Path.Combine("sub", "d.jpg"), 5, 6);
            Write(Path.Combine("sub", "deeper", "e.jpg"), 5, 7);
        }

        public void Dispose()
        {
            Directory.Delete(_root, true);
        }

        private void Write(string name, int size, int day)
        {
            var path = Path.Combine(_root, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, new byte[size]);
            File.SetLastWriteTime(path, new DateTime(2020, 1, day));
        }

        private string[] Scan(LocalMediaSortStrategy strategy, SortDirection direction, int depth, int limit = 10)
        {
            var provider = new LocalMediaListProvider(_root, limit, strategy, direction, depth,
                new[] { ".jpg", ".png" }, new[] { "~$*.*" }, new TestLogger());
            provider.RunScanner();
            // The list is read right after RunScanner and is expected to be complete.
            return provider.GetListWait().Select(p => Path.GetFileName(p)).ToArray();
        }

        [Theory]
        [InlineData(LocalMediaSortStrategy.Alphabetical, SortDirection.Ascending, 0, 10, "a.jpg b.jpg c.PNG")]
        [InlineData(LocalMediaSortStrategy.Alphabetical, SortDirection.Descending, 0, 10, "c.PNG b.jpg a.jpg")]
        [InlineData(LocalMediaSortStrategy.LastChange, SortDirection.Ascending, 0, 10, "b.jpg a.jpg c.PNG")]
        [InlineData(LocalMediaSortStrategy.FileSize, SortDirection.Descending, 0, 10, "b.jpg a.jpg c.PNG")]
        [InlineData(LocalMediaSortStrategy.Alphabetical, SortDirection.Ascending, 1, 10, "a.jpg b.jpg c.PNG d.jpg")]
        [InlineData(LocalMediaSortStrategy.LastChange, SortDirection.Descending, 2, 10, "e.jpg d.jpg c.PNG a.jpg b.jpg")]
        [InlineData(LocalMediaSortStrategy.FileSize, SortDirection.Ascending, 0, 2, "c.PNG a.jpg")]
        public void ScanFiltersMasksRecursesSortsAndLimits(LocalMediaSortStrategy strategy, SortDirection direction, int depth, int limit, string expected)
        {
            Assert.Equal(expected, string.Join(" ", Scan(strategy, direction, depth, limit)));
        }

        [Fact]
        public void RandomOrderKeepsEveryFileWithinTheLimit()
        {
            // Random order still keeps all three files, so sorting them by name gives the full
            // set.
            Assert.Equal(new[] { "a.jpg", "b.jpg", "c.PNG" }, Scan(LocalMediaSortStrategy.Random, SortDirection.Ascending, 0).OrderBy(n => n));
            Assert.Equal(2, Scan(LocalMediaSortStrategy.Random, SortDirection.Ascending, 0, 2).Length);

            // A sample of one from forty files keeps each about 12 times in 500 scans; a bias
            // towards the files scanned last keeps some of them 40 times or more.
            for (var i = 0; i < 40; i++)
                Write(Path.Combine("many", "f" + i + ".jpg"), 1, 1);
            // Limit 1 and no masks on the "many" folder make each scan return a single randomly
            // picked file.
            var provider = new LocalMediaListProvider(Path.Combine(_root, "many"), 1, LocalMediaSortStrategy.Random,
                SortDirection.Ascending, 0, new[] { ".jpg" }, new string[0], new TestLogger());
            var kept = Enumerable.Range(0, 500).SelectMany(_ =>
            {
                // The sampler seeds its random numbers from the clock's milliseconds.
                Thread.Sleep(1);
                provider.RunScanner();
                return provider.GetListWait().Select(p => Path.GetFileName(p));
            }).GroupBy(name => name);
            // With 500 picks over 40 files the mean is 12.5 per file, so a bound of 30 tolerates
            // chance but catches the bias described above.
            Assert.True(kept.Max(group => group.Count()) < 30);
        }

        [Fact]
        public void ScannedFilesPlayAsTheMediumOfTheirExtension()
        {
            // The extension is lower-cased first, so ".PNG" is looked up as ".png" and maps to
            // image/png.
            var files = Scan(LocalMediaSortStrategy.Alphabetical, SortDirection.Ascending, 0)
                .Select(name => MimeTypeConvertor.MimeTypeFromExtension(Path.GetExtension(name).ToLowerInvariant()));

            Assert.Equal(new[] { "image/jpeg", "image/jpeg", "image/png" }, files);
            Assert.Equal(MediaKind.Video, MimeTypeConvertor.MediaKindFromExtension(".mp4"));
        }
    }
}
