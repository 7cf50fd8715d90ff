/*
 * Drives MT0708's window end to end against the rows that data.sql puts in the database. The
 * static constructor loads those rows once, and xUnit builds a fresh instance, and so a fresh
 * shown form, for every test. Reflection reaches private members and protected event methods, so
 * handlers run as if the user had typed, clicked or left a box. A WinForms timer ticking every 100
 * ms answers each modal window the program opens: it types mstrPassWord into the password dialog,
 * counts and closes message boxes, and either cancels the save dialog or fills it with
 * mstrSaveFile. Results are read from gdtbMain, the header, the footer, the function keys and the
 * CSV, PDF and printed files.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MT0708.Tests
{
    /// <summary>
    /// Each test starts the program as Main does, on the rows of data.sql, and works its form as a
    /// user would; a timer answers the modal windows that the program opens.
    /// </summary>
    public class MT0708Tests : IDisposable
    {
        /// <summary>
        /// Folder for the CSV and PDF files the tests write; the static constructor creates it.
        /// </summary>
        private static readonly string mstrDir = Path.Combine(Path.GetTempPath(), "mt0708-tests");
        private readonly mFrmMT0708 Frm;
        /// <summary>
        /// A WinForms timer ticks on the UI thread and keeps ticking while a modal dialog pumps
        /// messages, so subAnswer can answer windows that block the call that opened them.
        /// </summary>
        private readonly Timer mtmrAnswer = new Timer { Interval = 100 };
        /// <summary>
        /// Digits typed into the password dialog whenever it appears; subSignIn sets it.
        /// </summary>
        private string mstrPassWord = "";
        /// <summary>
        /// Null makes subAnswer cancel every save dialog; otherwise each save dialog is filled with
        /// this path and saved.
        /// </summary>
        private string mstrSaveFile;
        /// <summary>
        /// Number of message boxes subAnswer has closed during this test.
        /// </summary>
        private int mintMsgBox;

        /// <summary>
        /// Runs once for the class: all of data.sql goes to the database as one command through
        /// FncGET_Table, and then the connection it used is closed.
        /// </summary>
        static MT0708Tests()
        {
            ModMT0708_Main.subMain_Init();
            ModMT0708_Main.gobjCommDB.FncGET_Table(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.sql")));
            ModMT0708_Main.gobjCommDB.mConnection.Close();
            Directory.CreateDirectory(mstrDir);
        }

        public MT0708Tests()
        {
            // subMain_Init is called again for every test, because Dispose closes the connection
            // after each one.
            ModMT0708_Main.subMain_Init();
            Frm = new mFrmMT0708();
            Frm.Show();
            // The answering timer runs for the whole test, so an action below that opens a modal
            // window returns once subAnswer has closed that window.
            mtmrAnswer.Tick += subAnswer;
            mtmrAnswer.Start();
        }

        public void Dispose()
        {
            // The timer is disposed first, so no tick fires against the disposed form.
            mtmrAnswer.Dispose();
            Frm.Dispose();
            ModMT0708_Main.gobjCommDB.mConnection.Close();
        }

        private void subAnswer(object sender, EventArgs e)
        {
            // ToList takes a snapshot, because closing a form removes it from
            // Application.OpenForms while the loop runs. The main window and gFrm集計明細, which runs
            // its query and then closes itself, are left alone.
            foreach (Form frm in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f != Frm && f != ModMT0708_Main.gFrm集計明細).ToList())
            {
                if (frm == ModMT0708_Main.gobjPassWord)
                {
                    // The stub dialog's only control is its digit box; Enter makes it parse the
                    // text into mintPassWord and close.
                    frm.Controls[0].Text = mstrPassWord;
                    subKey(frm.Controls[0], Keys.Enter);
                }
                else if (frm.GetType().Name == "MessageBoxForm")
                {
                    // A message box is recognised by the name of its form type; each one is
                    // counted for the assertions and then dismissed.
                    mintMsgBox++;
                    frm.Close();
                }
                else if (mstrSaveFile == null)
                {
                    // No file was asked for, so the save dialog is closed without an answer, which
                    // gives Cancel; pfcCSV_Write_Main then sets status 1.
                    frm.Close();
                }
                else
                {
                    // The file name box is found by the default name the program proposes, which
                    // starts with 棚卸集計表_MT0708.; the path goes there and the Save button is
                    // pressed.
                    frm.Controls.OfType<ComboBox>().Single(c => c.Text.StartsWith("棚卸集計表_MT0708.")).Text = mstrSaveFile;
                    frm.Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
                }
            }
        }

        private static void subKey(Control ctl, Keys key)
        {
            // OnKeyDown is protected, so reflection calls it to raise the control's KeyDown
            // handlers without real keyboard input.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ctl, new object[] { new KeyEventArgs(key) });
        }

        private object Member(string strName)
        {
            // A private member may be a property or a field: the property is tried first, then the
            // field; a name that is neither ends in a NullReferenceException.
            PropertyInfo pi = typeof(mFrmMT0708).GetProperty(strName, BindingFlags.NonPublic | BindingFlags.Instance);
            return pi != null ? pi.GetValue(Frm) : typeof(mFrmMT0708).GetField(strName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Frm);
        }

        private void subClick(string strLabel)
        {
            // Raises the named label's MouseClick handlers with a single left click at (1, 1).
            typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Member(strLabel), new object[] { new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });
        }

        private void subSignIn(string strCode, string strPassWord = "")
        {
            // Set before Enter, because the password dialog opens inside the Enter handler and the
            // timer answers it from this value.
            mstrPassWord = strPassWord;
            Frm.CntHP.mcntHP_txtTANTO.Text = strCode;
            subKey(Frm.CntHP.mcntHP_txtTANTO, Keys.Enter);
        }

        private string fncMsg(int intNo)
        {
            // FncGET_MSG puts the text in mstrMsg_1; if no message has that number, mstrMsg_1
            // keeps its earlier text.
            ModMT0708_Main.gobjCommDB.FncGET_MSG(intNo, intNo);
            return ModMT0708_Main.gobjCommDB.mstrMsg_1;
        }

        private bool fncGet_Exec()
        {
            // fcGet_Exec is private. Per the tests below, it fills gdtbMain and returns false when
            // it finds no rows or the query fails.
            return (bool)typeof(mFrmMT0708).GetMethod("fcGet_Exec", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Frm, null);
        }

        /// <summary>gdtbMain as "TENPO-CD:KOSU" joined by commas.</summary>
        private static string fncSummary()
        {
            // For example, a row with TENPO 1, CD 10 and KOSU 7 gives "1-10:7"; rows keep the
            // table's order.
            return string.Join(",", ModMT0708_Main.gdtbMain.Rows.Cast<DataRow>().Select(r => r["TENPO"] + "-" + r["CD"] + ":" + Convert.ToInt32(r["KOSU"])));
        }

        private string fncKeysOn()
        {
            // mcntFPbtnKey is indexed from 1. After sign-in the result is "3,5,6,7,8": print, PDF,
            // CSV, clear and back.
            return string.Join(",", Enumerable.Range(1, 12).Where(i => Frm.CntFP.mcntFPbtnKey[i].Enabled));
        }

        [Fact]
        public void Start_ShowsHeaderConditionsAndOnlyBack()
        {
            // The first three header entries are the title, the program ID and today's date as
            // yyyy/MM/dd.
            Assert.Equal(new[] { "棚卸集計表", "MT0708", DateTime.Today.ToString("yyyy/MM/dd") }, Frm.CntHP.mcntHP_NAME.Take(3));
            Assert.Equal("部門", Frm.rbn部門.Text);
            Assert.Equal("メーカー", Frm.rbnメーカー.Text);
            // Before sign-in only F8 (back) is usable, and the condition boxes are locked.
            Assert.Equal("8", fncKeysOn());
            Assert.False(Frm.txt日付From.Enabled);
        }

        [Fact]
        public void SignIn_WithoutPassword_TurnsOnConditionsAndKeys()
        {
            subSignIn("1");
            // Header entry 9 holds the staff name once the code is found.
            Assert.Equal("山田", Frm.CntHP.mcntHP_NAME[9]);
            Assert.Equal("3,5,6,7,8", fncKeysOn());
            Assert.True(Frm.txt日付From.Enabled);
            Assert.Same(Frm.txt日付From, Frm.ActiveControl);
            // The signed-in code is kept for the ini file, and Back_F8 checks the ini for 担当者=1.
            Assert.Equal(1L, ModMT0708_Main.glngIni担当者);
        }

        [Theory]
        [InlineData("1234", "佐藤", "3,5,6,7,8", 0)]
        [InlineData("1111", "", "8", 1)]
        public void SignIn_WithPassword_AsksAndChecksIt(string strPassWord, string strName, string strKeys, int intMsgBox)
        {
            // Staff 2 has password 1234. The right digits sign in; wrong ones leave the name null
            // (hence ?? ""), keep only F8 on and raise one message box.
            subSignIn("2", strPassWord);
            Assert.Equal(strName, Frm.CntHP.mcntHP_NAME[9] ?? "");
            Assert.Equal(strKeys, fncKeysOn());
            Assert.Equal(intMsgBox, mintMsgBox);
            if (intMsgBox > 0)
            {
                Assert.Equal("パスワードが違います", ModMT0708_Main.gobjCommDB.mstrMsg_1);
            }
        }

        [Theory]
        [InlineData("9")]
        [InlineData("")]
        public void SignIn_UnknownOrEmptyCode_ShowsMessage87(string strCode)
        {
            subSignIn(strCode);
            // An unknown code and an empty one both put message 87 in the name slot.
            Assert.Equal(fncMsg(87), Frm.CntHP.mcntHP_NAME[9]);
            Assert.Equal("8", fncKeysOn());
        }

        [Fact]
        public void Clear_F7_ReturnsToStaffEntry()
        {
            subSignIn("1");
            Frm.txt店舗From.Text = "1";
            subClick("lbl特売");
            // F7, pressed after a store is entered and the 特売 option is clicked, must undo all of
            // it.
            Frm.CntFP.mcntFPbtnKey[7].PerformClick();
            // Header entries from index 8 onward are cleared; comparing them with a two-element
            // array also requires the header to have exactly ten entries.
            Assert.Equal(new[] { "", "" }, Frm.CntHP.mcntHP_NAME.Skip(8));
            Assert.Equal("", Frm.CntHP.mcntHP_txtTANTO.Text);
            Assert.Equal("", Frm.txt店舗From.Text);
            Assert.False((bool)Member("mbln特売"));
            Assert.Equal("8", fncKeysOn());
        }

        [Fact]
        public void Back_F8_EndsTheProgramAndSavesTheIni()
        {
            string strIni = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MT0708.ini");
            // The one second taken off allows for coarse file timestamps, so an ini written right
            // at the start still counts.
            DateTime dtmStart = DateTime.Now.AddSeconds(-1);
            // the answering timer would close the program's own window
            mtmrAnswer.Stop();
            // The tick has to run while Main is running, because it drives the window that Main
            // opens. It stops itself so that it fires once, signs that window in as staff 1 and
            // presses F8, after which Main returns.
            Timer tmr = new Timer { Interval = 100 };
            tmr.Tick += (s, e) =>
            {
                tmr.Stop();
                // Frm, made by the constructor, is also open, so Main's window is the other
                // mFrmMT0708.
                mFrmMT0708 frm = Application.OpenForms.OfType<mFrmMT0708>().Single(f => f != Frm);
                frm.CntHP.mcntHP_txtTANTO.Text = "1";
                subKey(frm.CntHP.mcntHP_txtTANTO, Keys.Enter);
                frm.CntFP.mcntFPbtnKey[8].PerformClick();
            };
            tmr.Start();
            ModMT0708_Main.Main();
            Assert.True(File.GetLastWriteTime(strIni) >= dtmStart);
            Assert.Contains("担当者=1", File.ReadAllLines(strIni));
        }

        [Fact]
        public void Aggregate_PerDepartment_SumsBoughtAndConsignedApart()
        {
            subSignIn("1");
            Assert.True(fncGet_Exec());
            Assert.Equal("1-10:7,1-20:1,2-10:4,2-20:5,2-30:1", fncSummary());
            DataRow drw = ModMT0708_Main.gdtbMain.Rows.Find(new object[] { 1, 10 });
            // Store 1, department 10: 5 bought at cost 360 and price 570, and 2 consigned at 400
            // and 600, so the totals are 5 + 2 = 7, 360 + 400 = 760 and 570 + 600 = 1170.
            Assert.Equal(new object[] { "本店", "食品", 5m, 360m, 570m, 2m, 400m, 600m, 760m, 1170m },
                new[] { "TNM", "CNM", "KKOSU", "KDKEI", "KUKEI", "IKOSU", "IDKEI", "IUKEI", "DKEI", "UKEI" }.Select(c => drw[c]));
            // Department 30 has no master row, so its name column holds message 87.
            Assert.Equal(fncMsg(87), ModMT0708_Main.gdtbMain.Rows.Find(new object[] { 2, 30 })["CNM"]);
        }

        [Fact]
        public void Aggregate_PerMaker_WithStocktakeType1_SumsTheSecondQuantity()
        {
            subSignIn("1");
            Frm.rbnメーカー.Checked = true;
            // Set after sign-in and before the query. Type 1 makes the totals use the second
            // quantity, so store 1, maker 100 gives 60, where CSV_F6_PerMakerWithoutCosts, without
            // this setting, reads 6.
            ModMT0708_Main.gintIni棚卸Type = 1;
            Assert.True(fncGet_Exec());
            Assert.Equal("1-100:60,1-200:20,2-100:40,2-200:50,2-300:1", fncSummary());
            DataRow drw = ModMT0708_Main.gdtbMain.Rows.Find(new object[] { 1, 100 });
            Assert.Equal(new object[] { "甲社", 4100m, 0m }, new[] { "CNM", "KDKEI", "IKOSU" }.Select(c => drw[c]));
        }

        /// <summary>Each condition and option label narrows the rows (text boxes "name=value", labels clicked).</summary>
        [Theory]
        [InlineData("txt日付From=20261101 txt日付To=20261101", "1-10:5,2-20:5")]
        [InlineData("lbl入荷日付 txt日付From=20261101 txt日付To=20261130", "1-10:2,1-20:1,2-30:1")]
        [InlineData("lbl年月 txt日付From=202612 txt日付To=202612", "1-10:2,1-20:1,2-10:4")]
        [InlineData("txt店舗From=2 txt店舗To=2", "2-10:4,2-20:5,2-30:1")]
        [InlineData("lbl移動先店舗 txt店舗From=2 txt店舗To=2", "1-10:3")]
        [InlineData("txt部門From=20 txt部門To=20", "1-20:1,2-20:5")]
        [InlineData("txtメーカーFrom=200 txtメーカーTo=200", "1-10:2,2-20:5")]
        [InlineData("txt伝票番号From=503 txt伝票番号To=504", "1-20:1,2-10:4")]
        [InlineData("lbl特売", "1-10:2,2-10:4")]
        public void Aggregate_Conditions_NarrowTheRows(string strSet, string strSummary)
        {
            subSignIn("1");
            // Items are applied in order, so a label that changes what the boxes mean (入荷日付, 年月,
            // 移動先店舗) is clicked before any value is typed; clicking 年月 afterwards would rewrite
            // the dates.
            foreach (string strItem in strSet.Split(' '))
            {
                string[] str = strItem.Split('=');
                if (str.Length == 1)
                {
                    // A bare name is a label to click.
                    subClick(str[0]);
                }
                else
                {
                    ((TextBox)Member(str[0])).Text = str[1];
                }
            }
            Assert.True(fncGet_Exec());
            Assert.Equal(strSummary, fncSummary());
        }

        [Fact]
        public void YearMonth_CutsTheDayAndPutsBackTheWholeMonth()
        {
            subSignIn("1");
            Frm.txt日付From.Text = "20261105";
            Frm.txt日付To.Text = "20261120";
            // With both dates filled, 年月 keeps only yyyyMM, so 20261105 and 20261120 both become
            // 202611.
            subClick("lbl年月");
            Assert.Equal(new[] { "202611", "202611" }, new[] { Frm.txt日付From.Text, Frm.txt日付To.Text });
            // Clicked again, the month comes back as its first and last day, 20261101 to 20261130,
            // not the days typed before.
            subClick("lbl年月");
            Assert.Equal(new[] { "20261101", "20261130" }, new[] { Frm.txt日付From.Text, Frm.txt日付To.Text });
        }

        [Theory]
        [InlineData("1", "本店")]
        [InlineData("9", "マスタ未登録です")]
        public void CodeBox_LeftShowsTheMasterName(string strCode, string strName)
        {
            subSignIn("1");
            Frm.txt店舗From.Text = strCode;
            // OnLostFocus raises LostFocus as leaving the box would. The name beside the box is
            // then looked up, and mTxtBox refers to this box.
            typeof(Control).GetMethod("OnLostFocus", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Frm.txt店舗From, new object[] { EventArgs.Empty });
            Assert.Equal(strName, Frm.lbl店舗NmFrom.Text);
            Assert.Same(Frm.txt店舗From, Member("mTxtBox"));
        }

        [Theory]
        [InlineData("20300101", 15)]
        [InlineData("abc", 20)]
        public void Aggregate_NoRowsOrDatabaseError_ShowsMessageAndGivesNothing(string strSlip, int intMsg)
        {
            subSignIn("1");
            ((TextBox)Member("txt伝票番号From")).Text = strSlip;
            // A slip value far beyond the data finds no rows and gives message 15; "abc" is not a
            // number, so the query fails and gives message 20.
            Assert.False(fncGet_Exec());
            // In either case exactly one message box was closed, and gdtbMain is left empty.
            Assert.Equal(1, mintMsgBox);
            Assert.Equal(fncMsg(intMsg), ModMT0708_Main.gobjCommDB.mstrMsg_1);
            Assert.Equal(0, ModMT0708_Main.gdtbMain.Rows.Count);
        }

        private string[] fncCSV(int intRbnFlag, int int下代表示)
        {
            // One file per option pair, for example csv11.csv for departments with costs; any
            // earlier copy is deleted so only this run's lines are read.
            string strFile = Path.Combine(mstrDir, "csv" + intRbnFlag + int下代表示 + ".csv");
            File.Delete(strFile);
            subSignIn("1");
            // Flag 2 picks the maker option, any other value the department option; gintIni下代表示 0
            // drops the cost (原価) columns.
            Frm.rbnメーカー.Checked = intRbnFlag == 2;
            ModMT0708_Main.gintIni下代表示 = int下代表示;
            // With a path set, the timer fills in and confirms the save dialog that F6 opens.
            mstrSaveFile = strFile;
            Frm.CntFP.mcntFPbtnKey[6].PerformClick();
            // Message 27 marks a finished CSV. The file's folder becomes the last CSV path, and
            // the keys are back on.
            Assert.Equal(fncMsg(27), Frm.CntFP.mcntFPstrMsg);
            Assert.Equal(mstrDir, ModMT0708_Main.gstrIniCSV_WRITE_PATHLast);
            Assert.Equal("3,5,6,7,8", fncKeysOn());
            // Read as Shift_JIS, the encoding pfcCSV_Write_Item writes in.
            return File.ReadAllLines(strFile, Encoding.GetEncoding("shift_jis"));
        }

        [Fact]
        public void CSV_F6_PerDepartmentWithCosts()
        {
            string[] strLine = fncCSV(1, 1);
            // The first line is the title and the second the header; every line ends in a comma.
            Assert.Equal("棚卸集計表(MT0708)", strLine[0]);
            Assert.Equal("店舗,店舗名称,部門,部門名称,買取商品数量,買取商品原価,買取商品売価,委託商品数量,委託商品原価,委託商品売価,棚卸合計数量,棚卸合計原価,棚卸合計売価,", strLine[1]);
            Assert.Equal("1,本店,10,食品,5,360,570,2,400,600,7,760,1170,", strLine[2]);
            // The title, the header and the five department rows (1-10 through 2-30) make seven
            // lines.
            Assert.Equal(7, strLine.Length);
        }

        [Fact]
        public void CSV_F6_PerMakerWithoutCosts()
        {
            string[] strLine = fncCSV(2, 0);
            Assert.Equal("店舗,店舗名称,メーカー,メーカー名称,買取商品数量,買取商品売価,委託商品数量,委託商品売価,棚卸合計数量,棚卸合計売価,", strLine[1]);
            // First data row, store 1, maker 100: 6 bought at price 650 and none consigned, so the
            // totals repeat the bought values.
            Assert.Equal("1,本店,100,甲社,6,650,0,0,6,650,", strLine[2]);
            // Third data row, store 2, maker 100: all consigned, 4 at price 600.
            Assert.Equal("2,駅前店,100,甲社,0,0,4,600,4,600,", strLine[4]);
        }

        [Theory]
        [InlineData(6, null, 21)]
        [InlineData(5, null, 21)]
        [InlineData(6, "readonly.csv", 22)]
        [InlineData(5, "readonly.PDF", 23)]
        public void Output_CancelledOrReadOnly_ShowsMessage(int intKey, string strFile, int intMsg)
        {
            // An empty read-only file is made first. Its flag is cleared beforehand, because a
            // file left from an earlier run is still read-only and File.WriteAllText would throw.
            if (strFile != null)
            {
                mstrSaveFile = Path.Combine(mstrDir, strFile);
                if (File.Exists(mstrSaveFile))
                {
                    File.SetAttributes(mstrSaveFile, FileAttributes.Normal);
                }
                File.WriteAllText(mstrSaveFile, "");
                File.SetAttributes(mstrSaveFile, FileAttributes.ReadOnly);
            }
            subSignIn("1");
            // F6 and F5 both report a closed dialog as message 21; a read-only file gives 22 for
            // CSV and 23 for PDF.
            Frm.CntFP.mcntFPbtnKey[intKey].PerformClick();
            Assert.Equal(fncMsg(intMsg), Frm.CntFP.mcntFPstrMsg);
            if (strFile != null)
            {
                // The refused file keeps its zero length.
                Assert.Equal(0, new FileInfo(mstrSaveFile).Length);
            }
        }

        private static string fncPdfText(string strFile)
        {
            // pdftotext has to be on the PATH. -layout keeps each row's columns on one line, and
            // "-" sends the text to standard output.
            Process prc = Process.Start(new ProcessStartInfo("pdftotext", "-layout \"" + strFile + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
            // All output is read before WaitForExit, because waiting first could block once the
            // pipe buffer fills.
            string strText = prc.StandardOutput.ReadToEnd();
            prc.WaitForExit();
            return strText;
        }

        [Fact]
        public void PDF_F5_WritesTheReport()
        {
            mstrSaveFile = Path.Combine(mstrDir, "report.PDF");
            File.Delete(mstrSaveFile);
            subSignIn("1");
            Frm.CntFP.mcntFPbtnKey[5].PerformClick();
            // Message 29 marks a finished PDF.
            Assert.Equal(fncMsg(29), Frm.CntFP.mcntFPstrMsg);
            string strText = fncPdfText(mstrSaveFile);
            Assert.Contains("棚卸集計表", strText);
            Assert.Contains("棚卸合計売価", strText);
            // Columns are matched as runs of spaces from the layout; 1,170 shows that totals are
            // printed with thousands separators.
            Assert.Matches(@"1 本店 +10 食品 +5 +360 +570 +2 +400 +600 +7 +760 +1,170", strText);
            Assert.Matches(@"2 駅前店 +30 マスタ未登録です +1 ", strText);
        }

        [Fact]
        public void Print_F3_PrintsTheReport()
        {
            // The printed output is looked for as PDF files in the PDF folder under the user
            // profile; the folder is created so it can be listed before anything arrives.
            string strOut = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            Directory.CreateDirectory(strOut);
            DateTime dtmStart = DateTime.Now.AddSeconds(-1);
            subSignIn("1");
            Frm.CntFP.mcntFPbtnKey[3].PerformClick();
            // The keys come back on right after F3, while the printed output may still be on its
            // way.
            Assert.Equal("3,5,6,7,8", fncKeysOn());
            string strText = "";
            // Polls every half second, for up to 60 tries (about 30 seconds), until the text of
            // the new PDFs contains 駅前店, the store of the last rows.
            for (int i = 0; i < 60 && !strText.Contains("駅前店"); i++)
            {
                System.Threading.Thread.Sleep(500);
                strText = string.Concat(new DirectoryInfo(strOut).GetFiles("*.pdf").Where(f => f.LastWriteTime >= dtmStart).Select(f => fncPdfText(f.FullName)));
            }
            Assert.Matches(@"1 本店 +10 食品 +5 +360 +570", strText);
            Assert.Contains("駅前店", strText);
        }
    }
}
