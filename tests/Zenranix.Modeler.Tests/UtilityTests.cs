/*
 * Uses xUnit facts to pin down what callers rely on from the modeler's utility helpers: sequence,
 * string, maths and colour helpers, background work, JSON writing, captioned lists, list
 * reordering, guards, token streams, file locking, archives, guarded deletion and the Result type.
 * Each nested class holds the facts for one helper and shares no state with the others. The
 * classes that touch the disk work in a folder with a fresh unique name under the temporary path
 * and delete it afterwards, so facts never see one another's files.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Xunit;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Utility.Expressions;
using Zenranix.Modeler.Utility.Guard;

namespace Zenranix.Modeler.Tests
{
    /// <summary>
    /// The rules the utility helpers hold that the parts rely on (Zenranix.Modeler.Utility).
    /// </summary>
    public class UtilityTests
    {
        // A memoised evaluation, as the storage's type walks are (TypeCache), cut off by a thread abort
        // (the background checker aborts a check that a change cancels) is evaluated again on its next call, not
        // rethrown for the rest of the session.
        [Fact]
        public void AMemoisedWalkInterruptedByAThreadAbortIsWalkedAgainOnTheNextCall()
        {
            // Set from inside the first evaluation, so the abort below lands while the walk is
            // running; without this wait the abort could come before the walk starts, and the next
            // call would then be the first to count and would sleep for ever.
            using var entered = new System.Threading.ManualResetEventSlim();
            var walks = 0;
            var walk = FuncUtil.Memoize<Type, string>(type =>
            {
                // The shared counter makes only the first evaluation block; the second returns the
                // name at once, so walks ending at 2 proves the function ran again rather than the
                // cache replaying the aborted call.
                if (System.Threading.Interlocked.Increment(ref walks) == 1)
                {
                    entered.Set();
                    System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
                }
                return type.Name;
            });
            var check = new System.Threading.Thread(() => walk(typeof(Uri)));
            check.Start();
            entered.Wait();
            check.Abort();
            // Join waits until the aborted thread has fully ended, so the interrupted evaluation
            // is over before the next call is made.
            check.Join();

            Assert.Equal("Uri", walk(typeof(Uri)));
            Assert.Equal(2, walks);
        }

        public class EnumerableUtilTests
        {
            /// <summary>
            /// A node whose Parent chain ends at null, which gives Repeat its stop condition.
            /// </summary>
            private class Link
            {
                public Link Parent;
                public string Name;
            }

            [Fact]
            public void RepeatYieldsTheStartAndItsSuccessorsUpToTheFirstNull()
            {
                var root = new Link { Name = "root" };
                var child = new Link { Name = "child", Parent = root };

                // Repeat yields the start first and then applies the step until it returns null:
                // child, then root, whose null Parent ends the sequence.
                Assert.Equal(new[] { "child", "root" }, child.Repeat(l => l.Parent).Select(l => l.Name));
                // A null start yields an empty sequence and does not throw.
                Assert.Empty(((Link)null).Repeat(l => l.Parent));
            }

            [Fact]
            public void IntertwineAlternatesAndThenGivesTheRestOfTheLongerSequence()
            {
                // Traced: 1 and 10, then 2 and 20, take from both sequences; the second is then
                // spent, so 3 and 4 follow on their own.
                Assert.Equal(new[] { 1, 10, 2, 20, 3, 4 }, EnumerableUtil.Intertwine(new[] { 1, 2, 3, 4 }, new[] { 10, 20 }));
            }

            [Fact]
            public void SingleOrDefaultSafeGivesTheDefaultWhenMoreThanOneItemMatches()
            {
                // Both "ab" and "ac" match; where Enumerable.SingleOrDefault would throw, the
                // given default "none" comes back instead.
                Assert.Equal("none", new[] { "ab", "ac", "b" }.SingleOrDefaultSafe(s => s.StartsWith("a"), "none"));
            }

            [Fact]
            public void DuplicatesAsDictionaryHoldsOnlyRepeatedKeysWithAllTheirItems()
            {
                // Keys are the lowercased strings: "Ab", "ab" and "AB" share "ab", while "c"
                // occurs once and so gets no entry.
                var duplicates = new[] { "Ab", "ab", "c", "AB" }.DuplicatesAsDictionary(s => s.ToLowerInvariant());

                Assert.Equal(new[] { "ab" }, duplicates.Keys);
                // Every item with a repeated key is kept, in source order, including the first
                // occurrence.
                Assert.Equal(new[] { "Ab", "ab", "AB" }, duplicates["ab"]);
            }

            [Fact]
            public void UnorderedEqualsCountsHowOftenEachItemOccurs()
            {
                Assert.True(new[] { "a", "b", "a" }.UnorderedEquals(new[] { "a", "a", "b" }));
                // Both sides hold the same distinct items, but "a" occurs twice on the left and
                // once on the right, so the counts differ and the result is false.
                Assert.False(new[] { "a", "a", "b" }.UnorderedEquals(new[] { "a", "b", "b" }));
            }

            [Fact]
            public void AppendIfMakesTheExtraItemOnlyWhenTheConditionHolds()
            {
                // The factory throws, so this passing shows it is not called when the condition is
                // false.
                Assert.Equal(new[] { 1 }, new[] { 1 }.AppendIf(false, () => throw new InvalidOperationException()));
                Assert.Equal(new[] { 1, 2 }, new[] { 1 }.AppendIf(true, () => 2));
            }

            [Fact]
            public void AlphaNumericOrderComparesRunsOfDigitsAsNumbers()
            {
                // Digit runs compare as numbers, so 11 ranks above 9 and 8; a plain descending
                // string order would put the 9 entry first because '9' sorts after '1'.
                Assert.Equal(new[] { "jdk-11.0.2", "jdk-9.0.1", "jdk-8" },
                    new[] { "jdk-8", "jdk-11.0.2", "jdk-9.0.1" }.OrderByDescendingAlphaNumeric(s => s));
            }

            [Fact]
            public void AReadOnlyViewShowsLaterChangesOfItsListAndRefusesItsOwn()
            {
                var list = new List<int> { 1 };
                var view = list.ReadOnly();
                list.Add(2);

                // The view wraps the list and does not copy it, so the 2 added after the view was
                // made shows through.
                Assert.Equal(new[] { 1, 2 }, view);
                Assert.Throws<NotSupportedException>(() => view.Add(3));
            }
        }

        public class StringUtilTests
        {
            [Fact]
            public void ToLinesSplitsAtEveryKindOfLineEndAndKeepsEmptyLinesUnlessAsked()
            {
                // Traced: "\r\n" is one break, the lone "\n" is a second that leaves the empty
                // line, and "\r" is a third; passing true drops the empty line.
                Assert.Equal(new[] { "a", "", "b", "c" }, StringUtil.ToLines("a\r\n\nb\rc", false));
                Assert.Equal(new[] { "a", "b", "c" }, StringUtil.ToLines("a\r\n\nb\rc", true));
            }

            [Fact]
            public void StripTrailingRemovesEveryRepeatOfTheSuffixAtTheEndOnly()
            {
                // Both trailing slashes go, but the "//" after the scheme stays, because only the
                // end of the string is stripped.
                Assert.Equal("http://host/app", StringUtil.StripTrailing("http://host/app//", "/"));
            }

            [Fact]
            public void GetUniqueNameNumbersFromTwoAndComparesWithCase()
            {
                // "Name" and "Name_2" are taken, so numbering starts at 2 and moves on to
                // "Name_3".
                Assert.Equal("Name_3", StringUtil.GetUniqueName("Name", new[] { "Name", "Name_2" }));
                // The comparison is case-sensitive: "name" does not block "Name", which comes back
                // unchanged.
                Assert.Equal("Name", StringUtil.GetUniqueName("Name", new[] { "name" }));
            }
        }

        public class BackgroundUtilTests
        {
            [Fact]
            public void AFailingWorkReachesOnlyTheErrorCallbackAndThenFinally()
            {
                var calls = new List<string>();
                using (var done = new System.Threading.ManualResetEventSlim())
                {
                    // The work throws straight away; each callback records what reached it, and
                    // the finally callback also releases the waiting test.
                    BackgroundUtil.Do<int>(() => throw new InvalidOperationException("boom"),
                        value => calls.Add("success"),
                        error => calls.Add("error " + error.Message),
                        () => { calls.Add("finally"); done.Set(); });

                    // The wait is bounded, so a callback that never runs fails the test instead of
                    // hanging it; done is set after finally's entry is added, so calls is complete
                    // when it is read.
                    Assert.True(done.Wait(TimeSpan.FromSeconds(10)));
                }

                // The success callback is skipped, the error callback gets the thrown exception's
                // message, and finally runs after it.
                Assert.Equal(new[] { "error boom", "finally" }, calls);
            }
        }

        public class MathUtilTests
        {
            [Fact]
            public void IsWithinIncludesBothEndsAndBoundedClampsToThem()
            {
                // The value equals the upper end of the range 0 to 3 and still counts, so both
                // ends are inclusive.
                Assert.True(MathUtil.IsWithin(0, 3, 3));
                Assert.False(MathUtil.IsWithin(1L, 0L, 3L));
                Assert.Equal(5, MathUtil.Bounded(1, 5, 9));
            }
        }

        public class DistanceTests
        {
            [Fact]
            public void TheDistanceToALineIsMeasuredToItsNearestEndBeyondTheSegment()
            {
                var start = new System.Drawing.Point(0, 0);
                var end = new System.Drawing.Point(10, 0);

                // (5,3) projects onto the segment at (5,0), so the distance is the perpendicular
                // 3.
                Assert.Equal(3f, Distance.ToLine(new System.Drawing.Point(5, 3), start, end));
                // (13,4) lies beyond the end at (10,0), so the distance is taken to that end: dx 3
                // and dy 4 give 5, not the 4 to the unbounded line.
                Assert.Equal(5f, Distance.ToLine(new System.Drawing.Point(13, 4), start, end));
            }
        }

        public class ColorUtilTests
        {
            [Fact]
            public void LerpMovesEachChannelByTheFractionAndKeepsTheFractionWithinZeroAndOne()
            {
                var from = System.Drawing.Color.FromArgb(255, 0, 100, 200);
                var to = System.Drawing.Color.FromArgb(255, 100, 100, 0);

                // Each channel moves a quarter of the way: red goes from 0 to 25 of 100, green
                // stays at 100, and blue goes from 200 to 150 on its way to 0.
                Assert.Equal(System.Drawing.Color.FromArgb(255, 25, 100, 150).ToArgb(), ColorUtil.Lerp(from, to, 0.25f).ToArgb());
                // A fraction of 3 is clamped to 1, so the result is the target colour and does not
                // overshoot it.
                Assert.Equal(to.ToArgb(), ColorUtil.Lerp(from, to, 3f).ToArgb());
            }
        }

        public class JsonWriterUtilTests
        {
            [Fact]
            public void PropertiesAreWrittenAsNameAndValueAndAFalseFlagIsLeftOut()
            {
                var text = new StringWriter();
                // JsonTextWriter writes without indentation by default, which is why the expected
                // text has no spaces.
                using (var writer = new Newtonsoft.Json.JsonTextWriter(text))
                {
                    writer.WriteStartObject();
                    JsonWriterUtil.WriteProperty(writer, "name", "a");
                    // A false flag writes neither the name nor the value.
                    JsonWriterUtil.WritePropertyIfTrue(writer, "skipped", false);
                    // This writes the property name and opens the array; the caller fills it and
                    // closes it with WriteEndArray.
                    JsonWriterUtil.WriteStartArrayProperty(writer, "list");
                    writer.WriteValue(1);
                    writer.WriteEndArray();
                    writer.WriteEndObject();
                }

                Assert.Equal("{\"name\":\"a\",\"list\":[1]}", text.ToString());
            }
        }

        public class KeyValueListTests
        {
            private enum Shade
            {
                LightRed,
                /// <summary>
                /// The Description attribute becomes this value's caption.
                /// </summary>
                [Description("Deep blue")] Blue,
                Green
            }

            [Fact]
            public void FindKeyGivesTheFirstCaptionOfAValueAndNullForAnUnknownOne()
            {
                // Two captions map to 1, so FindKey has to choose one; the first one added wins.
                var list = new KeyValueList<int> { { "one", 1 }, { "uno", 1 }, { "two", 2 } };

                Assert.Equal("one", list.FindKey(1));
                Assert.Null(list.FindKey(3));
                // An unknown caption gives default(int), which is 0, and does not throw.
                Assert.Equal(0, list.FindValue("three"));
            }

            [Fact]
            public void FromEnumCaptionsTheValuesInDeclarationOrderAndKeepsThoseThePredicatePasses()
            {
                // Green fails the predicate and is left out; the others keep their declaration
                // order.
                var list = KeyValueList.FromEnum<Shade>(shade => shade != Shade.Green);

                Assert.Equal(new[] { Shade.LightRed, Shade.Blue }, list.Values.ToArray());
                Assert.Equal("Deep blue", list.FindKey(Shade.Blue));
                // Without a Description, the caption is whatever GetCaption gives for the value.
                Assert.Equal(list.FindKey(Shade.LightRed), Shade.LightRed.GetCaption());
            }
        }

        public class ListUtilTests
        {
            [Fact]
            public void MoveUpLeavesTheFirstItemInPlaceAndMoveDownSwapsWithTheNext()
            {
                var list = new List<string> { "a", "b", "c" };

                // "a" is already first, so MoveUp leaves the list unchanged; MoveDown then swaps
                // it with "b".
                list.MoveUp("a");
                list.MoveDown("a");

                Assert.Equal(new[] { "b", "a", "c" }, list);
            }

            [Fact]
            public void MergeWithNewOrderKeepsEqualItemsAsTheyAreAndFollowsTheNewOrder()
            {
                var keptB = new StringBuilderItem("b");
                var list = new List<StringBuilderItem> { new StringBuilderItem("a"), keptB, new StringBuilderItem("c") };
                var newItems = new List<StringBuilderItem> { new StringBuilderItem("d"), new StringBuilderItem("b") };

                // Items are matched by Name: a and c have no match and are removed, d is new and
                // is added, and b matches, so the existing instance is kept and moved to the new
                // position.
                ListUtil.MergeWithNewOrder(list, newItems, new ByName());

                Assert.Equal(new[] { "d", "b" }, list.Select(i => i.Name));
                Assert.Same(keptB, list[1]);
            }

            [Fact]
            public void RemoveAllReturnsHowManyItemsItRemoved()
            {
                var list = new List<int> { 1, 2, 3, 4 };

                // 2 and 4 are even, so two items are removed and the count 2 is returned.
                Assert.Equal(2, ListUtil.RemoveAll(list, i => i % 2 == 0));
                Assert.Equal(new[] { 1, 3 }, list);
            }

            private class StringBuilderItem
            {
                public StringBuilderItem(string name) => Name = name;

                public string Name { get; }
            }

            /// <summary>
            /// Equality by Name lets MergeWithNewOrder pair a new item with an existing one of the
            /// same name.
            /// </summary>
            private class ByName : IEqualityComparer<StringBuilderItem>
            {
                public bool Equals(StringBuilderItem x, StringBuilderItem y) => x?.Name == y?.Name;

                public int GetHashCode(StringBuilderItem obj) => obj.Name.GetHashCode();
            }
        }

        public class ProblemDescriptionsTests
        {
            [Fact]
            public void AProblemsNamedValuesFillItsEnglishTextInTheDefaultCulture()
            {
                // The first argument does not show in the message; the other three appear in it in
                // the order given.
                var problem = ProblemDescriptions.CE6683__MICROFLOW_SELECTED_FOR_ON_CREATE_EVENT_SHOULD_ACCEPT("s", "Order, Line", "microflow 'Create'", "nothing");

                Assert.Equal("CE6683", problem.ErrorCode);
                Assert.Equal("The microflow selected to trigger after the user task is created should accept parameters of type Order, Line. Instead the selected microflow 'Create' expects nothing.", problem.Message.LocalizedValue);
                // In the default culture, the localized text is the same as the English original.
                Assert.Equal(problem.Message.OriginalValue, problem.Message.LocalizedValue);
            }
        }

        public class GuardTests
        {
            [Fact]
            public void AddingAKeyTwiceFailsWithAMessageNamingWhatWasRegistered()
            {
                var registry = new Dictionary<Type, string>();
                // The last argument formats the key for the error message; here it gives the
                // type's full name.
                registry.AddOrFailWithMessage(typeof(Guid), "first", "type converter", t => t.FullName);

                var exception = Assert.Throws<InvalidOperationException>(() =>
                    registry.AddOrFailWithMessage(typeof(Guid), "second", "type converter", t => t.FullName));

                // The message is "Duplicate", then the given kind, a colon and the formatted key.
                Assert.Equal("Duplicate type converter: System.Guid", exception.Message);
                // The failing add leaves the first entry in place.
                Assert.Equal("first", registry[typeof(Guid)]);
            }

            [Fact]
            public void AOneArgumentNullCheckNamesTheArgumentItWasGiven()
            {
                string name = null;

                // Only the value is passed, yet ParamName is the name of the variable at the call
                // site.
                var exception = Assert.Throws<ArgumentNullException>(() => Validate.ArgumentNotNull(name));

                Assert.Equal("name", exception.ParamName);
            }
        }

        public class DefaultListTests
        {
            /// <summary>
            /// Overrides only Count, the indexer, Insert, RemoveAt and Clear over a private list;
            /// Add and Remove come from DefaultList and have to work through these.
            /// </summary>
            private class ArrayBackedList : DefaultList<string>
            {
                private readonly List<string> items = new List<string>();

                public override int Count => items.Count;

                public override string this[int index]
                {
                    get => items[index];
                    set => items[index] = value;
                }

                public override void Insert(int index, string item) => items.Insert(index, item);

                public override void RemoveAt(int index) => items.RemoveAt(index);

                public override void Clear() => items.Clear();
            }

            [Fact]
            public void AddAppendsThroughInsertAndRemoveOfAnAbsentItemReportsFalse()
            {
                // The collection initializer calls Add; with only Insert overridden to store
                // items, the items arriving shows that Add appends through it.
                var list = new ArrayBackedList { "a", "b" };

                Assert.Equal(new[] { "a", "b" }, list);
                // Removing an absent item gives false and does not throw.
                Assert.False(list.Remove("c"));
                Assert.True(list.Remove("a"));
                Assert.Equal(new[] { "b" }, list.ToArray());
            }
        }

        public class TextTokenStreamTests
        {
            private class Token : ITextToken
            {
                public Token(string text) => Text = text;

                public string Text { get; set; }
                public int Type => 0;
                public int Line => 1;
                public int Column => 0;
            }

            private class Stream : ITextTokenStream
            {
                /// <summary>
                /// Two tokens laid end to end by their text lengths: "ab" covers offsets 0 to 2,
                /// and "cd" covers 2 to 4.
                /// </summary>
                public IEnumerable<ITextToken> Tokens { get; } = new[] { new Token("ab"), new Token("cd") };

                public IEnumerator<ITextToken> GetEnumerator() => Tokens.GetEnumerator();

                System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
            }

            [Fact]
            public void ACursorAtATokensEndBelongsToThatTokenAndCursorZeroToNone()
            {
                var stream = new Stream();

                // Cursor 2 is both the end of "ab" and the start of "cd"; the token that ends
                // there wins, and its start is 0.
                Assert.Equal("ab", stream.GetTokenAtCursor(2, out var start).Text);
                Assert.Equal(0, start);
                // Cursor 3 is inside "cd", whose start offset is 2.
                Assert.Equal("cd", stream.GetTokenAtCursor(3, out start).Text);
                Assert.Equal(2, start);
                // Cursor 0 ends no token, so no token is returned.
                Assert.Null(stream.GetTokenAtCursor(0));
                // The text is the tokens' texts joined with nothing between them.
                Assert.Equal("abcd", stream.GetText());
            }
        }

        public class FileLockerTests : IDisposable
        {
            /// <summary>
            /// xUnit makes a new instance for each fact and calls Dispose after it, so each fact
            /// gets its own folder and no lock file carries over.
            /// </summary>
            private readonly string directory = Path.Combine(Path.GetTempPath(), "zenranix-locker-" + Guid.NewGuid().ToString("N"));

            public FileLockerTests()
            {
                Directory.CreateDirectory(directory);
            }

            public void Dispose()
            {
                Directory.Delete(directory, true);
            }

            [Fact]
            public void ASecondLockerIsRefusedWhileTheLockIsHeldAndGetsItAfterRelease()
            {
                var file = Path.Combine(directory, "App.mpr");
                var first = new FileLocker();
                var second = new FileLocker();

                Assert.True(first.AcquireLock(file));
                // A separate locker is refused while the first one holds the lock on the same
                // file.
                Assert.False(second.AcquireLock(file));
                first.ReleaseLock(file);
                Assert.True(second.AcquireLock(file));
                second.ReleaseLock(file);
                // After the last release the lock file is gone.
                Assert.False(File.Exists(first.GetLockFilePath(file)));
            }

            [Fact]
            public void TheLockFileTellsWhichProcessHoldsTheLock()
            {
                var file = Path.Combine(directory, "App.mpr");
                var locker = new FileLocker();
                // Before any lock is taken there is no lock file, so there is no data.
                Assert.Null(locker.GetLockFileData(file));

                locker.AcquireLock(file);
                var data = locker.GetLockFileData(file);
                locker.ReleaseLock(file);

                // The lock file records the holder's process id and machine name.
                Assert.Equal(System.Diagnostics.Process.GetCurrentProcess().Id, data.ProcessId);
                Assert.Equal(Environment.MachineName, data.MachineName);
            }
        }

        public class FileArchiveTests
        {
            [Fact]
            public void SavedEntriesHoldTheAddedTextAndFileUnderTheirArchivePaths()
            {
                var directory = Path.Combine(Path.GetTempPath(), "zenranix-archive-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(directory);
                try
                {
                    var source = Path.Combine(directory, "source.txt");
                    File.WriteAllText(source, "from a file");
                    var zip = Path.Combine(directory, "out.zip");
                    using (var archive = new FileArchiveFactory().CreateArchive())
                    {
                        // Text with a non-ASCII letter shows that content is stored as UTF-8, the
                        // encoding ReadEntry decodes with.
                        archive.AddContent("docs/readme.txt", "héllo");
                        // Stores the file's content under an archive path that differs from its
                        // own name.
                        archive.AddFile("data/copy.txt", source);
                        archive.Save(zip);
                    }

                    using (var read = Ionic.Zip.ZipFile.Read(zip))
                    {
                        Assert.Equal("héllo", ReadEntry(read["docs/readme.txt"]));
                        Assert.Equal("from a file", ReadEntry(read["data/copy.txt"]));
                    }
                }
                finally
                {
                    Directory.Delete(directory, true);
                }
            }

            /// <summary>
            /// Extracts the entry into memory and decodes it as UTF-8.
            /// </summary>
            private static string ReadEntry(Ionic.Zip.ZipEntry entry)
            {
                using (var stream = new MemoryStream())
                {
                    entry.Extract(stream);
                    return System.Text.Encoding.UTF8.GetString(stream.ToArray());
                }
            }
        }

        public class FileSystemTests
        {
            /// <summary>
            /// The libc symlink call makes a real symbolic link and returns 0 on success; it needs
            /// a Unix-like system that provides libc.
            /// </summary>
            [System.Runtime.InteropServices.DllImport("libc")]
            private static extern int symlink(string target, string link);

            // A folder that holds a link to another folder is deleted with the link alone;
            // the linked folder's files, outside the allowed path, stay.
            [Fact]
            public void DeletingAFolderRemovesALinkInItButNotTheFilesItLinksTo()
            {
                var directory = Path.Combine(Path.GetTempPath(), "zenranix-links-" + Guid.NewGuid().ToString("N"));
                var outside = Directory.CreateDirectory(Path.Combine(directory, "outside")).FullName;
                var deleted = Directory.CreateDirectory(Path.Combine(directory, "deleted")).FullName;
                try
                {
                    File.WriteAllText(Path.Combine(outside, "keep.txt"), "kept");
                    // deleted/link points at outside, so a deletion that followed links would
                    // remove keep.txt.
                    Assert.Equal(0, symlink(outside, Path.Combine(deleted, "link")));
                    // Resolved from the program's own container, so the file system under test is
                    // the one the program registers.
                    var fileSystem = Program.CreateContainer(new LoadableTypesProvider(typeof(Program).Assembly)).Resolve<IFileSystem>();

                    // Only deleted is allowed; outside lies beyond it, so keep.txt surviving shows
                    // the link was removed without its target being entered.
                    fileSystem.WithAllowedPath(deleted, () => fileSystem.DeleteDirectory(deleted));

                    Assert.False(Directory.Exists(deleted));
                    Assert.Equal("kept", File.ReadAllText(Path.Combine(outside, "keep.txt")));
                }
                finally
                {
                    // Removes outside and keep.txt as well, now that the checks are done.
                    Directory.Delete(directory, true);
                }
            }
        }

        public class ResultTests
        {
            [Fact]
            public void AFailureFromAnExceptionCarriesItAndItsMessageAndNoValue()
            {
                var exception = new IOException("disk full");

                var result = Result.Failure<int>(exception);

                Assert.True(result.Failed);
                Assert.Same(exception, result.Exception);
                // ErrorMessage is taken from the exception's Message.
                Assert.Equal("disk full", result.ErrorMessage.ToString());
                // A failure carries no value, so Value is default(int), which is 0.
                Assert.Equal(0, result.Value);
            }

            [Fact]
            public void AndAfterAFailureKeepsTheFailureAndIgnoresTheSecondResult()
            {
                var exception = new IOException("first");

                // And keeps the first failure; the later success is not taken.
                var result = Result.Failure(exception).And(Result.Success(5));

                Assert.True(result.Failed);
                Assert.Same(exception, result.Exception);
            }

            [Fact]
            public void ThrowIfFailedWithoutAnExceptionThrowsOneWithTheMessage()
            {
                // A failure built from a message alone, with no exception attached.
                var result = Result.Failure<int>(Localizations.NotI18n("no value"));

                // With no exception to rethrow, ThrowIfFailed throws UnsuccessfulException
                // carrying the message.
                var thrown = Assert.Throws<ResultUtil.UnsuccessfulException>(() => result.ThrowIfFailed());

                Assert.Equal("no value", thrown.Message);
            }

            [Fact]
            public void AFailureFromAProblemCarriesTheProblemsMessage()
            {
                var problem = ProblemDescriptions.CE6682__JUMP_OUTSIDE_OF_NON_LINEAR_BRANCH("loop");

                var result = Result.Failure<int>(problem);

                Assert.True(result.Failed);
                // A failure built from a problem carries no exception, only the problem's message.
                Assert.Null(result.Exception);
                Assert.Equal(problem.Message, result.ErrorMessage);
            }

            [Fact]
            public void CatchExceptionsTurnsAThrownExceptionIntoAFailure()
            {
                var exception = new FormatException("bad");

                Func<int> parse = () => throw exception;

                // The exception thrown by parse is caught and kept in the failure; it does not
                // propagate.
                var result = Result.CatchExceptions(parse);

                Assert.True(result.Failed);
                Assert.Same(exception, result.Exception);
            }
        }
    }
}
