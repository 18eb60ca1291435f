/*
 * Adds a ribbon button to the Trados Studio Home tab that reads source/target pairs from the first
 * two columns of an Excel sheet and imports them into a file-based translation memory the user
 * picks. Execute runs everything in order: 파일두개_언어방향_설정하라 asks for the .sdltm and .xlsx paths and
 * reads the TM's language codes, TMX_작성하라 fills 소스타겟리스트 and writes a temporary TMX beside the
 * workbook, and TMX_임포트하라 feeds that TMX to the TM importer. The steps pass data only through the
 * instance fields, so they must run in this order.
 */
using Sdl.Desktop.IntegrationApi;
using Sdl.Desktop.IntegrationApi.Extensions;
using Sdl.TranslationStudioAutomation.IntegrationApi;
using Sdl.TranslationStudioAutomation.IntegrationApi.Presentation.DefaultLocations;
using Sdl.LanguagePlatform.TranslationMemoryApi;
using Sdl.LanguagePlatform.TranslationMemory;

using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;   //Windows Form 기능 소환
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace 이벤트연습
{


    // 도구모음(Ribbon Group) 그리는 부분

    [RibbonGroup("TM임포트리본", Name = "import TM")]  // 리본에 이름 붙이기
    [RibbonGroupLayout(LocationByType = typeof(TranslationStudioDefaultRibbonTabs.HomeRibbonTabLocation))]
    class TM임포트리봉 : AbstractRibbonGroup  // 홈 <- 에 도구 리본을 붙일테니 기본 도구를 가져오라! -> AbstractRibbonGroup
    {
        public TM임포트리봉()
        {
        }
    }




    // 액션, 숀, 액숀 : Execute () 에 들어 있는 내용이 구현 되는 부분 부터 ( 핵심 내용 )
    [Action("TM임포트액숀", Name = "from_Excel", Description = " extracts source/target and import into a TM", Icon = "아이콩")]  // 도구 동작에 이름 붙이기
    [ActionLayout(typeof(TM임포트리봉), 0, DisplayType.Default, "", false, DisplayType = DisplayType.ImageOnly)]
    public class TM임포트_액션 : AbstractAction
    {
        [DllImport("KERNEL32.DLL")]
        public static extern void Beep(int freq, int dur);

        /// <summary>
        /// The two language fields are filled from the chosen TM and become the xml:lang values of
        /// each tuv.
        /// </summary>
        private string 소스_언어이름 = "";
        private string 타겟_언어이름 = "";
        private string 티엠_경로 = "";
        private string 엑셀_경로 = "";
        private string TMX_경로 = "";  //TM 임포트 과정에서 생성하고 끝나고 나면 지울 임시 TMX파일
        /// <summary>
        /// Holds one (source, target) tuple per usable spreadsheet row and is cleared at the start
        /// of every TMX build.
        /// </summary>
        private List<Tuple<string, string>> 소스타겟리스트 = new List<Tuple<string, string>>();  //보따리 추가


        protected override void Execute()   // 도구를 누르면 여기에 있는 내용이 실행
        { 
            Beep(2222, 55); // 경쾌한 삐빅소리

            Beep(2222, 55);

            // 스튜디오 컨트롤(Studio Control) 구현하기
            var editorController = Sdl.Desktop.IntegrationApi.ApplicationHost<Sdl.TranslationStudioAutomation.IntegrationApi.Internal.SdlTradosStudioApplication>.Application.GetController<Sdl.TranslationStudioAutomation.IntegrationApi.EditorController>();

            // When no editor controller is returned, the click does nothing.
            if (editorController != null)
            {
                파일두개_언어방향_설정하라();

                // Either path stays empty when a dialog is cancelled, because both are reset
                // before the dialogs open.
                if (티엠_경로 == "" || 엑셀_경로 == "")
                {
                    Beep(333, 99);
                    Beep(2222, 55);
                    Beep(666, 99);
                }
                else
                {
                    TMX_작성하라();

                    // An empty list means TMX_작성하라 returned before writing a file, so there is
                    // nothing to import or delete.
                    if (소스타겟리스트.Count < 1)
                    {
                        Beep(333, 333);
                    }
                    else
                    {
                        TMX_임포트하라();
                        // The TMX is deleted only after Import returns.
                        System.IO.File.Delete(TMX_경로);
                    }

                }
            }
        }


        private void 파일두개_언어방향_설정하라()
        {
            티엠_경로 = "";
            엑셀_경로 = "";

            using (var openFileDialog = new OpenFileDialog())
            {
                openFileDialog.InitialDirectory = System.IO.Directory.GetCurrentDirectory();
                openFileDialog.Filter = "|*.sdltm";
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                    티엠_경로 = openFileDialog.FileName;
                else
                    return;
            }

            // The TM is opened here only to read its language direction. The import itself opens
            // it again.
            FileBasedTranslationMemory existingTm = new FileBasedTranslationMemory(티엠_경로);
            소스_언어이름 = existingTm.LanguageDirection.SourceLanguage.ToString();
            타겟_언어이름 = existingTm.LanguageDirection.TargetLanguage.ToString();

            Beep(1111, 77);
            Beep(4444, 77);

            using (OpenFileDialog openFileDialog2 = new OpenFileDialog())
            {
                openFileDialog2.InitialDirectory = System.IO.Directory.GetCurrentDirectory();
                openFileDialog2.Filter = "|*.xlsx";
                if (openFileDialog2.ShowDialog() == DialogResult.OK)
                    엑셀_경로 = openFileDialog2.FileName;
                else
                    return;
            }

            Beep(2222, 77);
            Beep(3333, 77);
        }


        private void TMX_작성하라()  //언어 정보 추가후
        {

            소스타겟리스트.Clear();  // 이전 적재된 내용 비우기

            using (OfficeOpenXml.ExcelPackage excelPackage = new OfficeOpenXml.ExcelPackage(new System.IO.FileInfo(엑셀_경로)))
            {
                OfficeOpenXml.ExcelWorksheet excelWorkSheet = excelPackage.Workbook.Worksheets[1]; //첫번째 시트 선택

                // 소스_행 is used both as the first row and as the source column index. The target is
                // read from the next column.
                int 소스_행 = 1;

                int 마지막행 = excelWorkSheet.Dimension?.End.Row ?? 0;  // 빈 시트는 Dimension 이 null

                // This reads rows 1 through the last used row. A row is taken only when both cells
                // are non-null, and with an empty sheet the bound is 0, so the loop does not run.
                for (int j = 소스_행; j < (마지막행 + 1); j++)
                    if (excelWorkSheet.GetValue(j, 소스_행) != null)
                        if (excelWorkSheet.GetValue(j, 소스_행 + 1) != null)
                            소스타겟리스트.Add(Tuple.Create(excelWorkSheet.GetValue(j, 소스_행).ToString(), excelWorkSheet.GetValue(j, 소스_행 + 1).ToString()));   //문자열을 소스 타겟 쌍 보따리에 담는다.
            }

            // The temporary file is not written when there are no pairs.
            if (소스타겟리스트.Count < 1) return;

            StringBuilder TMX전체_내용 = new StringBuilder();
            string TMX앞 = "<?xml version=\"1.0\"?>\r\n<tmx version=\"1.4\">\r\n<header segtype=\"sentence\">\r\n</header>\r\n<body>\r\n";
            string TMX뒤 = "</body>\r\n</tmx>\r\n";
            TMX전체_내용.Append(TMX앞);

            // Each pair becomes one tu with a source tuv and a target tuv. Both texts are escaped
            // so they stay valid element content.
            foreach (Tuple<string, string> 줄 in 소스타겟리스트)
                TMX전체_내용.Append("<tu>\r\n<tuv xml:lang=\"" + 소스_언어이름 + "\"><seg>" + TMX_독수리삼형제_필수(줄.Item1) + "</seg></tuv>\r\n<tuv xml:lang=\"" + 타겟_언어이름 + "\"><seg>" + TMX_독수리삼형제_필수(줄.Item2) + "</seg></tuv>\r\n</tu>\r\n");

            TMX전체_내용.Append(TMX뒤);

            // The TMX path is the workbook path with its ".xlsx" removed, plus the pair count and
            // "_items.tmx". For example, terms.xlsx with 1234 pairs becomes terms_1,234_items.tmx
            // when the culture groups digits with commas.
            TMX_경로 = Regex.Replace(엑셀_경로, @"\.xlsx$", "") + "_" + string.Format("{0:n0}", 소스타겟리스트.Count) + "_items.tmx";  //이름( 비우기.xlsx -> 비우기 로 만든다.
            // Deleting first keeps AppendAllText from adding onto a leftover file with the same
            // name.
            System.IO.File.Delete(TMX_경로);
            System.IO.File.AppendAllText(TMX_경로, TMX전체_내용.ToString(), Encoding.Unicode);

           
        }

        private string TMX_독수리삼형제_필수(string 인수)
        {
            // The ampersand must be replaced first, or the "&" in "&lt;" and "&gt;" would itself
            // become "&amp;lt;".
            인수 = Regex.Replace(인수, @"&", "&amp;");
            인수 = Regex.Replace(인수, @"<", "&lt;");
            인수 = Regex.Replace(인수, @">", "&gt;");

            return 인수;
        }


        private void TMX_임포트하라()
        {
            FileBasedTranslationMemory 티엠 = new FileBasedTranslationMemory(티엠_경로);
            ITranslationMemoryLanguageDirection 언어방향 = 티엠.LanguageDirection;
            TranslationMemoryImporter importer = new TranslationMemoryImporter(언어방향);

            // The importer processes the TMX in chunks of 200 units, set before Import is called.
            importer.ChunkSize = 200;

            임포팅_세팅(importer.ImportSettings);

            importer.Import(TMX_경로);
        }


        private void 임포팅_세팅(ImportSettings 세팅)
        {
            // The only import option changed here is PlainText, which is set to true.
            세팅.PlainText = true;
        }



        /// <summary>
        /// Shows the TM's languages, unit count, name, description and creator in a message box. It
        /// also overwrites the two language fields as it does so.
        /// </summary>
        private void TM_간보기()
        {
            FileBasedTranslationMemory 티엠 = new FileBasedTranslationMemory(티엠_경로);

            소스_언어이름 = 티엠.LanguageDirection.SourceLanguage.ToString();
            타겟_언어이름 = 티엠.LanguageDirection.TargetLanguage.ToString();


            System.Windows.Forms.MessageBox.Show(
                    "소스 언어 :  " + 소스_언어이름 + "\n" +
                    "타겟 언어 :  " + 타겟_언어이름 + "\n\n" +
                    "전체 갯수 :  " + string.Format("{0:n0}", 티엠.GetTranslationUnitCount()) + "\n\n" +
                    "티엠 이름 :  " + 티엠.Name + "\n" +
                    "설명 문구 :  " + 티엠.Description + "\n" +
                    "만든 사람 :  " + 티엠.CreationUserName);
        }


    }
}
