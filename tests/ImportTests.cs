/*
 * Each test builds an Excel workbook from string rows and writes it as a TMX through the action's
 * private TMX_작성하라. It copies the empty TM into a fresh temp folder and sets the action's private
 * path and language fields by reflection. The first test then runs TMX_임포트하라 and checks the TM's
 * units and the TMX's encoding and language tags; the other two check that no TMX is written.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using OfficeOpenXml;
using Sdl.LanguagePlatform.TranslationMemoryApi;
using Xunit;
using 이벤트연습;

public class ImportTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so each test gets its own random folder.
    /// </summary>
    private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
    private readonly TM임포트_액션 action = new TM임포트_액션();

    // Sets what 파일두개_언어방향_설정하라 sets once both files are picked, then writes the TMX as Execute does.
    private string WriteTmx(params string[][] rows)
    {
        string tm = Path.Combine(folder, "my.sdltm"), book = Path.Combine(folder, "book.xlsx");
        // The relative path needs empty.sdltm in the working directory, and the copy throws if
        // my.sdltm already exists.
        File.Copy("empty.sdltm", tm);
        using (var package = new ExcelPackage(new FileInfo(book)))
        {
            ExcelWorksheet sheet = package.Workbook.Worksheets.Add("first");
            // The arrays are 0-based and EPPlus cells are 1-based, so rows[1][0] goes to A2; a
            // null entry leaves its cell empty.
            for (int row = 0; row < rows.Length; row++)
                for (int column = 0; column < rows[row].Length; column++)
                    sheet.Cells[row + 1, column + 1].Value = rows[row][column];
            package.Save();
        }
        var direction = new FileBasedTranslationMemory(tm).LanguageDirection;
        Set("티엠_경로", tm);
        Set("엑셀_경로", book);
        Set("소스_언어이름", direction.SourceLanguage.ToString());
        Set("타겟_언어이름", direction.TargetLanguage.ToString());
        Call("TMX_작성하라");
        return tm;
    }

    /// <summary>
    /// GetField returns null for a name that does not match, so renaming the action's private
    /// fields makes these calls throw.
    /// </summary>
    private void Set(string field, string value) =>
        typeof(TM임포트_액션).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(action, value);

    private void Call(string method) =>
        typeof(TM임포트_액션).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(action, null);

    [Fact]
    public void ImportsTheCompleteRowsIntoTheTm()
    {
        // Four rows, and the third has no target, so three units are expected in row order, in a
        // file named book_3_items.tmx.
        string tm = WriteTmx(new[] { "Hello", "안녕" }, new[] { "a & <b>", "<가> & 나" }, new[] { "only source" }, new[] { "Bye", "잘 가" });
        Call("TMX_임포트하라");

        var units = XElement.Load(tm).Elements("tu").Select(tu => tu.Element("source").Value + "|" + tu.Element("target").Value);
        Assert.Equal(new[] { "Hello|안녕", "a & <b>|<가> & 나", "Bye|잘 가" }, units);
        byte[] tmx = File.ReadAllBytes(Path.Combine(folder, "book_3_items.tmx"));
        // FF FE is the UTF-16 little-endian byte order mark, which is why the bytes are decoded
        // with Encoding.Unicode.
        Assert.Equal(new byte[] { 0xFF, 0xFE }, tmx.Take(2));
        string text = System.Text.Encoding.Unicode.GetString(tmx);
        Assert.Contains("<tuv xml:lang=\"en-US\">", text);
        Assert.Contains("<tuv xml:lang=\"ko-KR\">", text);
    }

    [Fact]
    public void NoCompleteRowWritesNoTmx()
    {
        // Neither row has both columns: the second row's source cell is left empty.
        WriteTmx(new[] { "only source" }, new[] { null, "only target" });

        Assert.Empty(Directory.GetFiles(folder, "*.tmx"));
    }

    [Fact]
    public void EmptyFirstSheetWritesNoTmx()
    {
        WriteTmx();

        Assert.Empty(Directory.GetFiles(folder, "*.tmx"));
    }
}
