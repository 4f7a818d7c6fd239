/*
 * Checks that DictionaryHandler round-trips word lists as GZ and as XML, and tests the filter in
 * WordHandler.GetRandomWord. The files use fixed names under the temp folder, so each run
 * overwrites the previous one.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Puzzlez;
using Xunit;

namespace Puzzlez.Tests
{
    public class DictionaryHandlerTests
    {
        [Fact]
        public void WordListWrittenAsGzipReadsBackInOrder()
        {
            string file = Path.Combine(Path.GetTempPath(), "Puzzlez.Tests.WordList");
            string[] words = { "able", "bake", "cable", "quizzing" };

            new DictionaryHandler().SaveWL(file, words.Select(w => new WordList { Word = w }).ToList(), DictionaryHandler.FileTypes.GZ);
            List<string> read = new DictionaryHandler().LoadWL(file, DictionaryHandler.FileTypes.GZ);

            // The words must come back in the order they were written.
            Assert.Equal(words, read);
        }

        [Fact]
        public void XmlFilesAreLetGoOnceReadSoTheyCanBeWrittenAgain()
        {
            string file = Path.Combine(Path.GetTempPath(), "Puzzlez.Tests.Xml");
            DictionaryHandler handler = new DictionaryHandler();

            handler.Save(file, new List<DictionaryData> { new DictionaryData { Word = "able", Definition = "having the power" } }, DictionaryHandler.FileTypes.XML);
            Assert.Equal("able", handler.Load(file, DictionaryHandler.FileTypes.XML).Single().Word);
            // Opening with FileShare.None throws if the handler still holds the ".xml" file it has
            // just read.
            new FileStream(file + ".xml", FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();

            handler.SaveWL(file, new List<WordList> { new WordList { Word = "bake" } }, DictionaryHandler.FileTypes.XML);
            Assert.Equal("bake", handler.LoadWL(file, DictionaryHandler.FileTypes.XML).Single());
            new FileStream(file + ".xml", FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
        }

        [Fact]
        public void RandomWordFilterLooksAtTheWordAndOnlyWhenAsked()
        {
            List<DictionaryData> dictionary = new List<DictionaryData>
            {
                new DictionaryData { Word = "cat", Definition = "a small, furry pet." },
                new DictionaryData { Word = "it's", Definition = "it is" },
            };
            WordHandler handler = new WordHandler();

            for (int i = 0; i < 20; i++)
                Assert.Equal("cat", handler.GetRandomWord(dictionary, false, true).Word);
            Assert.Contains("it's", Enumerable.Range(0, 50).Select(i => handler.GetRandomWord(dictionary, false, false).Word));
        }
    }
}
