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

            Assert.Equal(words, read);
        }
    }
}
