/*
 * Runs the condition screen. The staff code is entered in the header first, and then the condition
 * panel is enabled. Function keys pressed on the keyboard or clicked on the panel both reach
 * subFkey_Click: F3, F5 and F6 run fcGet_Exec and then print, write a PDF or write a CSV, F7
 * clears back to the staff entry, and F8 closes the form. Option labels toggle flags, which
 * sub表示切替 shows as colours and sub検索条件設定 turns into 集計明細 parameters.
 */
using Microsoft.VisualBasic;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace MT0708
{
    public partial class mFrmMT0708
    {
        // Fkey[n] on/off of key Fn: 3 印刷, 5 ＰＤＦ, 6 ＣＳＶ, 7 クリア, 8 戻る
        internal bool[] Fkey = new bool[13];
        /// <summary>
        /// True only while an output key's work is running.
        /// </summary>
        private bool[] mbln有効 = new bool[1];
        private bool mblnERR_On;
        private bool mblnChk_Cancel;
        private decimal mdecRec_Cnt;
        private decimal mdecRec_Cnt_M;
        private decimal mdecRec_Cnt_T;
        // The condition box that last lost focus; focus returns there after an output.
        private TextBox mTxtBox;
        // The date range applies to 0 伝票日付, 1 入荷日付
        private int mint日付区分;
        /// <summary>
        /// 年月 makes the date boxes hold yyyyMM, 特売 adds parameter 20, and 移動先店舗 sends the store
        /// range to parameter 4 instead of 3.
        /// </summary>
        private bool mbln年月;
        private bool mbln特売;
        private bool mbln移動先店舗;

        public mFrmMT0708()
        {
            InitializeComponent();
        }

        private void mFrmMT0708_Load(object sender, EventArgs e)
        {
            SubgdtbMain_Set();
            // The caption index equals the key number; index 0 is unused because the panel shows
            // keys 1 to 12.
            new[] { "", "", "", "印刷", "", "ＰＤＦ", "ＣＳＶ", "クリア", "戻る", "", "", "", "" }.CopyTo(CntFP.mcntFPstrKey, 0);
            CntHP.mcntHP_NAME[0] = ModMT0708_Main.gHeaderTitle;
            CntHP.mcntHP_NAME[1] = ModMT0708_Main.gstrPGMID;
            CntHP.mcntHP_NAME[2] = DateTime.Today.ToString("yyyy/MM/dd");
            // Mode 1 starts at the staff entry with empty conditions.
            subHome_Key_Down(1);
        }

        private void mFrmMT0708_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview lets the form see keys first. F5 gives 116 - 112 + 1 = 5, and keys other
            // than F1 to F12 fall outside 1 to 12.
            int intKey = e.KeyCode - Keys.F1 + 1;
            if (intKey >= 1 && intKey <= 12 && Fkey[intKey])
            {
                e.Handled = true;
                subFkey_Click(intKey);
            }
        }

        private void subFkey_Click(int intKey)
        {
            switch (intKey)
            {
                case 3:
                case 5:
                case 6:
                    // The three output keys share this bracket: state 0 before, state 1 after, and
                    // focus back to mTxtBox whatever fcGet_Exec returns.
                    mbln有効[0] = true;
                    subChangeState(0);
                    if (fcGet_Exec())
                    {
                        if (intKey == 3)
                        {
                            subReport_Print();
                        }
                        else if (intKey == 6)
                        {
                            subＣＳＶ書出処理();
                        }
                        else if (subPDFFile_Out() == 0)
                        {
                            // The PDF path is read from gobjCommDB.mstrCSV_Write_File_Name only
                            // after subPDFFile_Out returns 0; any other result writes no file.
                            subReport_PDF(ModMT0708_Main.gobjCommDB.mstrCSV_Write_File_Name);
                        }
                    }
                    mbln有効[0] = false;
                    subChangeState(1);
                    mTxtBox.Focus();
                    break;
                case 7:
                    subHome_Key_Down(1);
                    break;
                case 8:
                    Close();
                    break;
            }
        }

        private void subFkey_Function()
        {
            // Changes to Fkey reach the screen only through this copy, so call this after each
            // change.
            Array.Copy(Fkey, CntFP.mcntFPblnKey, Fkey.Length);
            CntFP.cntsubFP_Disp(1);
        }

        /// <summary>
        /// Back to the staff entry with only 戻る on. 0 keeps what the header shows; any other
        /// value also clears the staff code, the name and the conditions.
        /// </summary>
        private void subHome_Key_Down(int intMode)
        {
            if (intMode != 0)
            {
                CntHP.mcntHP_NAME[8] = "";
                CntHP.mcntHP_NAME[9] = "";
                // Only text boxes are emptied; sub名称表示 then blanks each name label whose box is
                // empty.
                foreach (Control ctl in pnl条件.Controls)
                {
                    if (ctl is TextBox)
                    {
                        ctl.Text = "";
                    }
                }
                mint日付区分 = 0;
                mbln年月 = false;
                mbln特売 = false;
                mbln移動先店舗 = false;
                // If rbn部門 was off, this fires CheckedChanged, which sets gintRbnFlag back to 1.
                rbn部門.Checked = true;
                sub表示切替();
                sub名称表示();
            }
            // With the panel off and only F8 on, the staff code box is the one input left.
            pnl条件.Enabled = false;
            Array.Clear(Fkey, 0, Fkey.Length);
            Fkey[8] = true;
            subFkey_Function();
            CntHP.mcntHP_Disp();
            CntHP.mcntHP_txtTANTO.Enabled = true;
            CntHP.mcntHP_txtTANTO.Focus();
        }

        private void sub画面項目セット処理()
        {
            CntHP.mcntHP_txtTANTO.Enabled = false;
            pnl条件.Enabled = true;
            subChangeState(1);
            // Set here so that the focus call after an output has a target before any box has lost
            // focus.
            mTxtBox = txt日付From;
            txt日付From.Focus();
        }

        /// <summary>The screen's conditions into the 集計明細 dialog's gPara基本 entries.</summary>
        private void sub検索条件設定()
        {
            // 年月: yyyyMM, the whole month as yyyyMM01 to yyyyMM31
            int intDate = mint日付区分 == 0 ? 1 : 2;
            subPara_Set(intDate, txt日付From.Text + (mbln年月 && txt日付From.Text != "" ? "01" : ""), txt日付To.Text + (mbln年月 && txt日付To.Text != "" ? "31" : ""));
            // Only the chosen entry of 1/2 and of 3/4 is written; the other keeps whatever it
            // held. gPara基本明細 must exist and reach index 20.
            subPara_Set(mbln移動先店舗 ? 4 : 3, txt店舗From.Text, txt店舗To.Text);
            subPara_Set(6, txt部門From.Text, txt部門To.Text);
            subPara_Set(8, txtメーカーFrom.Text, txtメーカーTo.Text);
            subPara_Set(12, txt伝票番号From.Text, txt伝票番号To.Text);
            if (mbln特売)
            {
                // With 特売 off, entry 20 is left as it was.
                subPara_Set(20, "1", "1");
            }
        }

        private void subPara_Set(int intNo, string strFrom, string strTo)
        {
            ModMT0708_Main.gPara基本明細[intNo].strFrom = strFrom;
            ModMT0708_Main.gPara基本明細[intNo].strTo = strTo;
        }

        private void txt伝票番号From_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Enter moves forward in tab order, into nested controls, stopping only at tab
                // stops and wrapping past the last one.
                SelectNextControl((Control)sender, true, true, true, true);
            }
        }

        private void txt伝票番号From_LostFocus(object sender, EventArgs e)
        {
            mTxtBox = (TextBox)sender;
            // Every lost focus refreshes all six names, not only this box's.
            sub名称表示();
        }

        private void lbl伝票日付_MouseClick(object sender, MouseEventArgs e)
        {
            mint日付区分 = 0;
            sub表示切替();
        }

        private void lbl入荷日付_MouseClick(object sender, MouseEventArgs e)
        {
            mint日付区分 = 1;
            sub表示切替();
        }

        /// <summary>yyyyMMdd to yyyyMM and back (the month's first and last day).</summary>
        private void lbl年月_MouseClick(object sender, MouseEventArgs e)
        {
            mbln年月 = !mbln年月;
            sub表示切替();
            foreach (TextBox txt in new TextBox[] { txt日付From, txt日付To })
            {
                if (mbln年月)
                {
                    // MaxLength does not shorten existing text, so the cut is made here: 20240415
                    // becomes 202404.
                    txt.Text = Strings.Left(txt.Text, 6);
                }
                else if (DateTime.TryParseExact(txt.Text + "01", "yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out DateTime dtm))
                {
                    // Back to days: 202402 becomes 20240201 in the From box and 20240229 in the To
                    // box. Text that is not a valid yyyyMM, such as an empty box, is left alone.
                    txt.Text = (txt == txt日付From ? dtm : dtm.AddMonths(1).AddDays(-1)).ToString("yyyyMMdd");
                }
            }
        }

        private void lbl特売_MouseClick(object sender, MouseEventArgs e)
        {
            mbln特売 = !mbln特売;
            sub表示切替();
        }

        private void lbl移動先店舗_MouseClick(object sender, MouseEventArgs e)
        {
            mbln移動先店舗 = !mbln移動先店舗;
            sub表示切替();
        }

        /// <summary>Option labels that are on show highlighted; 年月 shortens the date boxes.</summary>
        private void sub表示切替()
        {
            lbl伝票日付.BackColor = fnc表示色(mint日付区分 == 0);
            lbl入荷日付.BackColor = fnc表示色(mint日付区分 == 1);
            lbl年月.BackColor = fnc表示色(mbln年月);
            lbl特売.BackColor = fnc表示色(mbln特売);
            lbl移動先店舗.BackColor = fnc表示色(mbln移動先店舗);
            // 8 characters for yyyyMMdd and 6 for yyyyMM.
            txt日付From.MaxLength = mbln年月 ? 6 : 8;
            txt日付To.MaxLength = txt日付From.MaxLength;
        }

        private static Color fnc表示色(bool blnOn)
        {
            return blnOn ? Color.LightSkyBlue : SystemColors.Control;
        }

        private void sub名称表示()
        {
            sub名称表示(txt店舗From, lbl店舗NmFrom, ModMT0708_Main.gdtbTenpo);
            sub名称表示(txt店舗To, lbl店舗NmTo, ModMT0708_Main.gdtbTenpo);
            sub名称表示(txt部門From, lbl部門NmFrom, ModMT0708_Main.gdtbBumon);
            sub名称表示(txt部門To, lbl部門NmTo, ModMT0708_Main.gdtbBumon);
            sub名称表示(txtメーカーFrom, lblメーカーNmFrom, ModMT0708_Main.gdtbMaker);
            sub名称表示(txtメーカーTo, lblメーカーNmTo, ModMT0708_Main.gdtbMaker);
        }

        /// <summary>The master's name of the box's code, message 87 when it has none.</summary>
        private void sub名称表示(TextBox txt, Label lbl, DataTable dtb)
        {
            lbl.Text = "";
            if (txt.Text == "")
            {
                return;
            }
            // Codes are compared as numbers, so 0012 finds code 12; text that is not an integer
            // finds nothing.
            DataRow drw = int.TryParse(txt.Text, out int intCD) ? dtb.Rows.Find(intCD) : null;
            if (drw != null)
            {
                lbl.Text = drw["NM"].ToString();
            }
            else if (ModMT0708_Main.gobjCommDB.FncGET_MSG(87, 87))
            {
                // An unknown code shows message text only when FncGET_MSG returns true; otherwise
                // the label stays empty.
                lbl.Text = ModMT0708_Main.gobjCommDB.mstrMsg_1;
            }
        }
    }
}
