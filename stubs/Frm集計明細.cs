// Stand-in for the maker's shared 集計明細 dialog: shown, it runs one summary query on
// T_TANAOROSHI built from its parameter arrays, hands back gudtOutTable_1 and gintRowCo, and
// closes itself. gPara基本 entries: 1 slip date, 2 arrival date, 3 store, 4 destination store,
// 6 department, 8 maker, 10 product, 12 slip number, 19 consignment, 20 sale flag; a grouped
// entry is output as "G" + its column. gPara取得 31/32: the two quantities; 41: their TOT1 sum.
// gPara明細 1 TOT1_KOSU, 2 TOT1_DKEI (× cost), 3 TOT1_UKEI (× price).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Frm集計明細
{
    public struct udtPara基本
    {
        public int intGroup;
        public string strFrom;
        public string strTo;
    }

    public struct udtPara取得
    {
        public bool blnGetFlag;
        public int intTotal41;
    }

    public struct udtPara明細
    {
        public bool blnGetFlag;
    }

    public struct udtParaソート
    {
        public bool blnSort_Flag;
        public string strSort_Name;
        public int intSort_Type;
    }

    public class mFrm集計明細 : Form
    {
        private static readonly Dictionary<int, string> mdic基本 = new Dictionary<int, string>
        {
            { 1, "DENDATE" }, { 2, "NYUKADATE" }, { 3, "TENPO" }, { 4, "IDOTENPO" }, { 6, "BUMON" },
            { 8, "MAKER" }, { 10, "SYOHN" }, { 12, "DENNO" }, { 19, "ITAKU" }, { 20, "TOKUBAI" },
        };
        private static readonly Dictionary<int, string> mdic取得 = new Dictionary<int, string> { { 31, "SURYO1" }, { 32, "SURYO2" } };

        public udtPara基本[] gPara基本;
        public udtPara取得[] gPara取得;
        public udtPara明細[] gPara明細;
        public udtParaソート[] gParaソート;
        public int gintDataTableNo;
        public int gintBaraType;
        public bool gblnFrmDisp;
        public DataTable gudtOutTable_1 = new DataTable();
        public int gintRowCo;
        private readonly clsCommDB.mclsCommDB mobjCommDB;

        public mFrm集計明細(clsCommDB.mclsCommDB objCommDB)
        {
            mobjCommDB = objCommDB;
            Text = "集計明細";
            ClientSize = new System.Drawing.Size(240, 40);
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(new Label { Text = "集計中です", Left = 10, Top = 10, AutoSize = true });
            VisibleChanged += (s, e) => { if (Visible) BeginInvoke(new Action(() => { Refresh(); subExec(); Close(); })); };
            subPara_new();
        }

        /// <summary>Fresh parameter arrays: nothing grouped (-1), fetched or sorted.</summary>
        public void subPara_new()
        {
            gPara基本 = new udtPara基本[51];
            for (int i = 0; i < gPara基本.Length; i++)
            {
                gPara基本[i].intGroup = -1;
                gPara基本[i].strFrom = "";
                gPara基本[i].strTo = "";
            }
            gPara取得 = new udtPara取得[51];
            gPara明細 = new udtPara明細[11];
            gParaソート = new udtParaソート[11];
        }

        private void subExec()
        {
            List<string> lstSelect = new List<string>();
            List<string> lstGroup = new List<string>();
            List<string> lstWhere = new List<string>();
            List<object> lstValue = new List<object>();
            foreach (KeyValuePair<int, string> kv in mdic基本.Where(kv => gPara基本[kv.Key].intGroup >= 0).OrderBy(kv => gPara基本[kv.Key].intGroup))
            {
                lstSelect.Add(kv.Value + " AS G" + kv.Value);
                lstGroup.Add(kv.Value);
            }
            foreach (KeyValuePair<int, string> kv in mdic基本)
            {
                if (gPara基本[kv.Key].strFrom != "")
                {
                    lstWhere.Add(kv.Value + " >= CAST(@p" + lstValue.Count + " AS bigint)");
                    lstValue.Add(gPara基本[kv.Key].strFrom);
                }
                if (gPara基本[kv.Key].strTo != "")
                {
                    lstWhere.Add(kv.Value + " <= CAST(@p" + lstValue.Count + " AS bigint)");
                    lstValue.Add(gPara基本[kv.Key].strTo);
                }
            }
            string strQty = string.Join(" + ", mdic取得.Where(kv => gPara取得[kv.Key].blnGetFlag && gPara取得[kv.Key].intTotal41 == 1).Select(kv => kv.Value));
            if (gPara取得[41].blnGetFlag && strQty != "")
            {
                string[] strTot = { "", "SUM({0}) AS TOT1_KOSU", "SUM(({0}) * GENKA) AS TOT1_DKEI", "SUM(({0}) * BAIKA) AS TOT1_UKEI" };
                for (int i = 1; i <= 3; i++)
                {
                    if (gPara明細[i].blnGetFlag)
                    {
                        lstSelect.Add(string.Format(strTot[i], strQty));
                    }
                }
            }
            string strSQL = "SELECT " + string.Join(", ", lstSelect) + " FROM T_TANAOROSHI";
            if (lstWhere.Count > 0)
            {
                strSQL += " WHERE " + string.Join(" AND ", lstWhere);
            }
            if (lstGroup.Count > 0)
            {
                strSQL += " GROUP BY " + string.Join(", ", lstGroup);
            }
            List<string> lstSort = gParaソート.Where(p => p.blnSort_Flag).Select(p => p.strSort_Name + (p.intSort_Type == 0 ? "" : " DESC")).ToList();
            if (lstSort.Count > 0)
            {
                strSQL += " ORDER BY " + string.Join(", ", lstSort);
            }
            try
            {
                gudtOutTable_1 = mobjCommDB.FncGET_Table(strSQL, lstValue.ToArray());
                gintRowCo = gudtOutTable_1.Rows.Count;
            }
            catch (Exception)
            {
                gudtOutTable_1 = new DataTable();
                gintRowCo = -1;
                if (mobjCommDB.FncGET_MSG(20, 20))
                {
                    MessageBox.Show(mobjCommDB.mstrMsg_1);
                }
            }
        }
    }
}
