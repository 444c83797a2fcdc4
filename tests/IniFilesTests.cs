using System.IO;
using ReadWriteIni;
using Xunit;

namespace Tests
{
    public class IniFilesTests
    {
        [Fact]
        public void WrittenValuesAreReadBackFromTheFile()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".ini");
            try
            {
                Assert.Equal("Alt", new IniFiles(path).ReadString("XQSimpleTranslationCfg", "ControlKey", "Alt"));
                Assert.True(new IniFiles(path).ReadBool("DailySentenceCfg", "UseYdApi", true));

                var writer = new IniFiles(path);
                writer.WriteString("XQSimpleTranslationCfg", "Key", "T");
                writer.WriteBool("DailySentenceCfg", "Key", true);
                writer.WriteBool("XQSimpleTranslationCfg", "IsHotkey", false);
                writer.WriteString("XQSimpleTranslationCfg", "Key", "Q");

                var reader = new IniFiles(path);
                Assert.Equal("Q", reader.ReadString("XQSimpleTranslationCfg", "Key", "T"));
                Assert.True(reader.ReadBool("DailySentenceCfg", "Key", false));
                Assert.False(reader.ReadBool("XQSimpleTranslationCfg", "IsHotkey", true));
                Assert.Equal("Ctrl", reader.ReadString("XQSimpleTranslationCfg", "ControlKey", "Ctrl"));
                Assert.Equal("none", reader.ReadString("Other", "Key", "none"));
                Assert.Equal(new[] { "[XQSimpleTranslationCfg]", "Key=Q", "IsHotkey=False", "[DailySentenceCfg]", "Key=True" }, File.ReadAllLines(path));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
