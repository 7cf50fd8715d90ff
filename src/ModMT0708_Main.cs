/*
 * Reads MT0708.ini, opens the database and loads the store, department and maker masters, then
 * runs the main form and, once it closes, saves three settings back over the INI lines kept in
 * memory. All shared state sits in static fields that the forms read and change directly, such as
 * gdtbMain, gintRbnFlag and the parameter arrays. The order in Main matters: mFrmMT0708's
 * InitializeComponent reads gHeaderTitle and the radio captions in gudtラジオボタン項目Data[1], so
 * subMain_Init must finish before the form is built.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace MT0708
{
    public struct udtラジオボタン項目
    {
        public string mstrRbnNm1;
        public string mstrRbnNm2;
    }

    public static class ModMT0708_Main
    {
        public static clsCommDB.mclsCommDB gobjCommDB;
        public static string gHeaderTitle = "棚卸集計表";
        public static string gstrPGMID = "MT0708";
        public static string gstrIniPDF_PATH;
        public static string gstrIniCSV_WRITE_PATH;
        public static int gintIniCSV_WRITE_Last;
        public static string gstrIniCSV_WRITE_PATHLast;
        public static int gintIni会社;
        public static int gintIni棚卸Type;
        public static int gintIni下代表示;
        public static long glngIni担当者;
        public static int gintIni担当Level;
        public static Frm集計明細.mFrm集計明細 gFrm集計明細;
        public static Frm集計明細.udtPara基本[] gPara基本明細;
        public static Frm集計明細.udtPara取得[] gpara取得明細;
        public static Frm集計明細.udtPara明細[] gpara明細明細;
        public static Frm集計明細.udtParaソート[] gparaソート明細;
        /// <summary>
        /// 1 while rbn部門 is checked and 2 for rbnメーカー; the report uses it to pick its code column
        /// header.
        /// </summary>
        public static int gintRbnFlag;
        public static DataTable gDBTableM;
        public static DataTable gdtbMain;
        public static DataTable gdtbTenpo;
        public static DataTable gdtbBumon;
        public static DataTable gdtbMaker;
        public static clsTANTO.mclsTANTO gobjTanto;
        public static FrmPassWord.mFrmPassWord gobjPassWord;
        /// <summary>
        /// Only entry 1 is filled; its two names caption the radio buttons and head the report's
        /// code column.
        /// </summary>
        public static udtラジオボタン項目[] gudtラジオボタン項目Data = new udtラジオボタン項目[2];
        /// <summary>
        /// Sits next to the executable rather than in the working folder, so the file that is read
        /// is the same one written back.
        /// </summary>
        private static string mstrIniFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MT0708.ini");
        /// <summary>
        /// Kept from start-up so that subIni_Write replaces only its own keys and leaves every
        /// other line, and the line order, as read.
        /// </summary>
        private static string[] mstrIniLines;

        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            subMain_Init();
            Application.Run(new mFrmMT0708());
            subIni_Write();
        }

        /// <summary>Reads MT0708.ini, connects, loads the masters and creates the shared objects.</summary>
        public static void subMain_Init()
        {
            mstrIniLines = File.ReadAllLines(mstrIniFile);
            gstrIniPDF_PATH = fncIni_Get("PDF_PATH");
            gstrIniCSV_WRITE_PATH = fncIni_Get("CSV_WRITE_PATH");
            // A key missing from the file gives an empty string, which int.Parse and long.Parse
            // reject with FormatException, so every numeric key must be present.
            gintIniCSV_WRITE_Last = int.Parse(fncIni_Get("CSV_WRITE_Last"));
            gstrIniCSV_WRITE_PATHLast = fncIni_Get("CSV_WRITE_PATHLast");
            gintIni会社 = int.Parse(fncIni_Get("会社"));
            gintIni棚卸Type = int.Parse(fncIni_Get("棚卸Type"));
            gintIni下代表示 = int.Parse(fncIni_Get("下代表示"));
            glngIni担当者 = long.Parse(fncIni_Get("担当者"));
            gintIni担当Level = int.Parse(fncIni_Get("担当Level"));
            gobjCommDB = new clsCommDB.mclsCommDB("Host=" + fncIni_Get("HOST") + ";Port=" + fncIni_Get("PORT") + ";Database=" + fncIni_Get("DATABASE")
                + ";Username=" + fncIni_Get("USER") + ";Password=" + fncIni_Get("PASSWORD"));
            gintRbnFlag = 1;
            gdtbMain = new DataTable();
            // Each master gets CD as its primary key so that sub名称表示 can look up names with
            // Rows.Find.
            gdtbTenpo = fncMaster_Get("M_TENPO");
            gdtbBumon = fncMaster_Get("M_BUMON");
            gdtbMaker = fncMaster_Get("M_MAKER");
            gFrm集計明細 = new Frm集計明細.mFrm集計明細(gobjCommDB);
            gobjTanto = new clsTANTO.mclsTANTO(gobjCommDB);
            gobjPassWord = new FrmPassWord.mFrmPassWord();
            gudtラジオボタン項目Data[1].mstrRbnNm1 = "部門";
            gudtラジオボタン項目Data[1].mstrRbnNm2 = "メーカー";
        }

        private static DataTable fncMaster_Get(string strTable)
        {
            DataTable dtb = gobjCommDB.FncGET_Table("SELECT CD, NM FROM " + strTable);
            dtb.PrimaryKey = new[] { dtb.Columns["CD"] };
            return dtb;
        }

        private static string fncIni_Get(string strKey)
        {
            // The first line that starts with the key followed by '=' wins. Matching is
            // case-sensitive and ignores sections, and blanks before the key prevent a match.
            // Example: "HOST= db1 " gives "db1".
            foreach (string strLine in mstrIniLines)
            {
                if (strLine.StartsWith(strKey + "="))
                {
                    return strLine.Substring(strKey.Length + 1).Trim();
                }
            }
            return "";
        }

        /// <summary>Writes back the INI values that the program changes: last CSV folder, staff.</summary>
        public static void subIni_Write()
        {
            string[] strKey = { "CSV_WRITE_PATHLast", "担当者", "担当Level" };
            string[] strValue = { gstrIniCSV_WRITE_PATHLast, glngIni担当者.ToString(), gintIni担当Level.ToString() };
            for (int i = 0; i < mstrIniLines.Length; i++)
            {
                // Keys missing from the file are not appended; only lines that already hold one of
                // the three keys are replaced.
                int intKey = Array.FindIndex(strKey, k => mstrIniLines[i].StartsWith(k + "="));
                if (intKey >= 0)
                {
                    mstrIniLines[i] = strKey[intKey] + "=" + strValue[intKey];
                }
            }
            File.WriteAllLines(mstrIniFile, mstrIniLines);
        }
    }
}
