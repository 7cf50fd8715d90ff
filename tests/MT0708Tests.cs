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
        private static readonly string mstrDir = Path.Combine(Path.GetTempPath(), "mt0708-tests");
        private readonly mFrmMT0708 Frm;
        private readonly Timer mtmrAnswer = new Timer { Interval = 100 };
        private string mstrPassWord = "";
        private string mstrSaveFile;
        private int mintMsgBox;

        static MT0708Tests()
        {
            ModMT0708_Main.subMain_Init();
            ModMT0708_Main.gobjCommDB.FncGET_Table(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.sql")));
            ModMT0708_Main.gobjCommDB.mConnection.Close();
            Directory.CreateDirectory(mstrDir);
        }

        public MT0708Tests()
        {
            ModMT0708_Main.subMain_Init();
            Frm = new mFrmMT0708();
            Frm.Show();
            mtmrAnswer.Tick += subAnswer;
            mtmrAnswer.Start();
        }

        public void Dispose()
        {
            mtmrAnswer.Dispose();
            Frm.Dispose();
            ModMT0708_Main.gobjCommDB.mConnection.Close();
        }

        private void subAnswer(object sender, EventArgs e)
        {
            foreach (Form frm in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f != Frm && f != ModMT0708_Main.gFrm集計明細).ToList())
            {
                if (frm == ModMT0708_Main.gobjPassWord)
                {
                    frm.Controls[0].Text = mstrPassWord;
                    subKey(frm.Controls[0], Keys.Enter);
                }
                else if (frm.GetType().Name == "MessageBoxForm")
                {
                    mintMsgBox++;
                    frm.Close();
                }
                else if (mstrSaveFile == null)
                {
                    frm.Close();
                }
                else
                {
                    frm.Controls.OfType<ComboBox>().Single(c => c.Text.StartsWith("棚卸集計表_MT0708.")).Text = mstrSaveFile;
                    frm.Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
                }
            }
        }

        private static void subKey(Control ctl, Keys key)
        {
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ctl, new object[] { new KeyEventArgs(key) });
        }

        private object Member(string strName)
        {
            PropertyInfo pi = typeof(mFrmMT0708).GetProperty(strName, BindingFlags.NonPublic | BindingFlags.Instance);
            return pi != null ? pi.GetValue(Frm) : typeof(mFrmMT0708).GetField(strName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Frm);
        }

        private void subClick(string strLabel)
        {
            typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Member(strLabel), new object[] { new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });
        }

        private void subSignIn(string strCode, string strPassWord = "")
        {
            mstrPassWord = strPassWord;
            Frm.CntHP.mcntHP_txtTANTO.Text = strCode;
            subKey(Frm.CntHP.mcntHP_txtTANTO, Keys.Enter);
        }

        private string fncMsg(int intNo)
        {
            ModMT0708_Main.gobjCommDB.FncGET_MSG(intNo, intNo);
            return ModMT0708_Main.gobjCommDB.mstrMsg_1;
        }

        private bool fncGet_Exec()
        {
            return (bool)typeof(mFrmMT0708).GetMethod("fcGet_Exec", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Frm, null);
        }

        /// <summary>gdtbMain as "TENPO-CD:KOSU" joined by commas.</summary>
        private static string fncSummary()
        {
            return string.Join(",", ModMT0708_Main.gdtbMain.Rows.Cast<DataRow>().Select(r => r["TENPO"] + "-" + r["CD"] + ":" + Convert.ToInt32(r["KOSU"])));
        }

        private string fncKeysOn()
        {
            return string.Join(",", Enumerable.Range(1, 12).Where(i => Frm.CntFP.mcntFPbtnKey[i].Enabled));
        }

        [Fact]
        public void Start_ShowsHeaderConditionsAndOnlyBack()
        {
            Assert.Equal(new[] { "棚卸集計表", "MT0708", DateTime.Today.ToString("yyyy/MM/dd") }, Frm.CntHP.mcntHP_NAME.Take(3));
            Assert.Equal("部門", Frm.rbn部門.Text);
            Assert.Equal("メーカー", Frm.rbnメーカー.Text);
            Assert.Equal("8", fncKeysOn());
            Assert.False(Frm.txt日付From.Enabled);
        }

        [Fact]
        public void SignIn_WithoutPassword_TurnsOnConditionsAndKeys()
        {
            subSignIn("1");
            Assert.Equal("山田", Frm.CntHP.mcntHP_NAME[9]);
            Assert.Equal("3,5,6,7,8", fncKeysOn());
            Assert.True(Frm.txt日付From.Enabled);
            Assert.Same(Frm.txt日付From, Frm.ActiveControl);
            Assert.Equal(1L, ModMT0708_Main.glngIni担当者);
        }

        [Theory]
        [InlineData("1234", "佐藤", "3,5,6,7,8", 0)]
        [InlineData("1111", "", "8", 1)]
        public void SignIn_WithPassword_AsksAndChecksIt(string strPassWord, string strName, string strKeys, int intMsgBox)
        {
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
            Assert.Equal(fncMsg(87), Frm.CntHP.mcntHP_NAME[9]);
            Assert.Equal("8", fncKeysOn());
        }

        [Fact]
        public void Clear_F7_ReturnsToStaffEntry()
        {
            subSignIn("1");
            Frm.txt店舗From.Text = "1";
            subClick("lbl特売");
            Frm.CntFP.mcntFPbtnKey[7].PerformClick();
            Assert.Equal(new[] { "", "" }, Frm.CntHP.mcntHP_NAME.Skip(8));
            Assert.Equal("", Frm.CntHP.mcntHP_txtTANTO.Text);
            Assert.Equal("", Frm.txt店舗From.Text);
            Assert.False((bool)Member("mbln特売"));
            Assert.Equal("8", fncKeysOn());
        }

        [Fact]
        public void Back_F8_EndsTheProgram()
        {
            Frm.CntFP.mcntFPbtnKey[8].PerformClick();
            Assert.True(Frm.IsDisposed);
        }
    }
}
