/*
 * Display text is looked up by the host's LCID: 1028 gives the Chinese text, while 1033, 1041 and
 * any unknown key give back the key as passed.
 */
using Claymore;
using Xunit;

namespace Claymore.Tests
{
    public class MultiLangTests
    {
        [Fact]
        public void TextComesInTheHostsLanguageAndFallsBackToTheKey()
        {
            MultiLang lang = MultiLang.getInstance();
            Assert.Equal("呼吸", lang.getLanguageString(1028, "Breathing"));
            Assert.Equal("Breathing", lang.getLanguageString(1033, "Breathing"));
            Assert.Equal("Breathing", lang.getLanguageString(1041, "Breathing"));
            Assert.Equal("No such text", lang.getLanguageString(1028, "No such text"));
        }
    }
}
