// Stand-in for the host's translation memory engine (Sdl.LanguagePlatform.*). Its TM file is a
// plain XML document of its own: <tm name description creationUser source target> holding one
// <tu><source/><target/></tu> per translation unit. empty.sdltm beside this file is an empty one.
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Sdl.LanguagePlatform.TranslationMemory;

namespace Sdl.LanguagePlatform.TranslationMemory
{
    public class ImportSettings
    {
        // True: a segment's text is taken without its inline markup.
        public bool PlainText { get; set; }
    }
}

namespace Sdl.LanguagePlatform.TranslationMemoryApi
{
    public interface ITranslationMemoryLanguageDirection
    {
        CultureInfo SourceLanguage { get; }
        CultureInfo TargetLanguage { get; }
    }

    public class FileBasedTranslationMemory : ITranslationMemoryLanguageDirection
    {
        private readonly string path;
        private readonly XElement tm;

        public FileBasedTranslationMemory(string path)
        {
            this.path = path;
            tm = XElement.Load(path);
        }

        public ITranslationMemoryLanguageDirection LanguageDirection => this;
        public CultureInfo SourceLanguage => new CultureInfo((string)tm.Attribute("source"));
        public CultureInfo TargetLanguage => new CultureInfo((string)tm.Attribute("target"));
        public string Name => (string)tm.Attribute("name");
        public string Description => (string)tm.Attribute("description");
        public string CreationUserName => (string)tm.Attribute("creationUser");

        public int GetTranslationUnitCount() => tm.Elements("tu").Count();

        internal void Add(string source, string target) =>
            tm.Add(new XElement("tu", new XElement("source", source), new XElement("target", target)));

        internal void Save() => tm.Save(path);
    }

    public class TranslationMemoryImporter
    {
        private readonly FileBasedTranslationMemory tm;

        public TranslationMemoryImporter(ITranslationMemoryLanguageDirection languageDirection)
        {
            tm = (FileBasedTranslationMemory)languageDirection;
        }

        public int ChunkSize { get; set; } = 1;
        public ImportSettings ImportSettings { get; } = new ImportSettings();

        // Adds each <tu> of the TMX that has a <tuv> in the TM's source and in its target language,
        // and writes the TM file after every ChunkSize units and once at the end.
        public void Import(string tmxPath)
        {
            int imported = 0;
            foreach (XElement tu in XDocument.Load(tmxPath).Descendants("tu"))
            {
                string source = Segment(tu, tm.SourceLanguage), target = Segment(tu, tm.TargetLanguage);
                if (source == null || target == null)
                    continue;
                tm.Add(source, target);
                if (++imported % ChunkSize == 0)
                    tm.Save();
            }
            tm.Save();
        }

        private string Segment(XElement tu, CultureInfo language)
        {
            XElement seg = tu.Elements("tuv")
                .Where(tuv => string.Equals((string)tuv.Attribute(XNamespace.Xml + "lang"), language.Name, System.StringComparison.OrdinalIgnoreCase))
                .Select(tuv => tuv.Element("seg")).FirstOrDefault();
            return seg == null ? null : ImportSettings.PlainText ? seg.Value : string.Concat(seg.Nodes());
        }
    }
}
