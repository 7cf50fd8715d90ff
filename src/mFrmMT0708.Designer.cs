using System.Drawing;
using System.Windows.Forms;

namespace MT0708
{
    public partial class mFrmMT0708
    {
        private WelvolorTextBox.WelvolorTextBox _txt伝票番号From;
        private System.Windows.Forms.Label _lbl伝票番号;
        private System.Windows.Forms.Label _lbl日付NmFrom;
        private System.Windows.Forms.Label _lbl時間NmFrom;
        private System.Windows.Forms.Label _lbl店舗NmFrom;
        private System.Windows.Forms.Label _lbl大分類NmFrom;
        private System.Windows.Forms.Label _lbl分類NmFrom;
        private System.Windows.Forms.Label _lblメーカーNmFrom;
        private System.Windows.Forms.Label _lbl仕入NmFrom;
        private System.Windows.Forms.Label _lbl部門NmFrom;
        private System.Windows.Forms.Label _lblクラスNmFrom;
        private System.Windows.Forms.Label _lbl商品NmFrom;
        private System.Windows.Forms.Label _lbl商品NmTo;
        private System.Windows.Forms.Label _lblクラスNmTo;
        private System.Windows.Forms.Label _lblメーカーNmTo;
        private System.Windows.Forms.Label _lbl仕入NmTo;
        private System.Windows.Forms.Label _lbl部門NmTo;
        private System.Windows.Forms.Label _lbl分類NmTo;
        private System.Windows.Forms.Label _lbl大分類NmTo;
        private System.Windows.Forms.Label _lbl店舗NmTo;
        private System.Windows.Forms.Label _lbl時間NmTo;
        private System.Windows.Forms.Label _lbl日付NmTo;
        private System.Windows.Forms.Label _lbl日付Note;
        private System.Windows.Forms.Label _lbl時間Note;
        private System.Windows.Forms.Label _lbl大分類Note;
        private System.Windows.Forms.Label _lbl分類Note;
        private System.Windows.Forms.Label _lbl部門Note;
        private System.Windows.Forms.Label _lbl仕入Note;
        private System.Windows.Forms.Label _lblメーカーNote;
        private System.Windows.Forms.Label _lblクラスNote;
        private System.Windows.Forms.Label _lbl商品Note;
        private System.Windows.Forms.Label _lbl伝票番号NmFrom;
        private System.Windows.Forms.Label _lbl振替区分NmFrom;
        private System.Windows.Forms.Label _lbl区分NmFrom;
        private System.Windows.Forms.Label _lbl端末番号NmFrom;
        private System.Windows.Forms.Label _lbl棚番号NmFrom;
        private System.Windows.Forms.Label _lblレジ番号NmFrom;
        private System.Windows.Forms.Label _lbl酒級NmFrom;
        private System.Windows.Forms.Label _lbl客層NmFrom;
        private System.Windows.Forms.Label _lbl顧客NmFrom;
        private System.Windows.Forms.Label _lbl担当NmFrom;
        private System.Windows.Forms.Label _lbl伝票番号NmTo;
        private System.Windows.Forms.Label _lbl振替区分NmTo;
        private System.Windows.Forms.Label _lbl区分NmTo;
        private System.Windows.Forms.Label _lbl端末番号NmTo;
        private System.Windows.Forms.Label _lbl棚番号NmTo;
        private System.Windows.Forms.Label _lblレジ番号NmTo;
        private System.Windows.Forms.Label _lbl酒級NmTo;
        private System.Windows.Forms.Label _lbl客層NmTo;
        private System.Windows.Forms.Label _lbl顧客NmTo;
        private System.Windows.Forms.Label _lbl担当NmTo;
        private System.Windows.Forms.Label _lbl担当Note;
        private System.Windows.Forms.Label _lbl顧客Note;
        private System.Windows.Forms.Label _lbl客層Note;
        private System.Windows.Forms.Label _lbl酒級Note;
        private System.Windows.Forms.Label _lblレジ番号Note;
        private System.Windows.Forms.Label _lbl棚番号Note;
        private System.Windows.Forms.Label _lbl端末番号Note;
        private System.Windows.Forms.Label _lbl区分Note;
        private System.Windows.Forms.Label _lbl振替区分Note;
        private System.Windows.Forms.Label _lbl伝票番号Note;
        private System.Windows.Forms.Label _lbl特売;
        private System.Windows.Forms.Label _lbl委託;
        private System.Windows.Forms.Label _lbl移動先店舗;
        private System.Windows.Forms.Label _lbl年月;
        private System.Windows.Forms.Label _lbl伝票日付;
        private System.Windows.Forms.Label _lbl入荷日付;
        internal CntHP.mCntHP CntHP;
        internal CntFP.mCntFP CntFP;
        internal NnsTextBox.NnsTextBox txt日付From;
        internal NnsTextBox.NnsTextBox txt日付To;
        internal NnsTextBox.NnsTextBox txt店舗From;
        internal NnsTextBox.NnsTextBox txt店舗To;
        internal NnsTextBox.NnsTextBox txt部門From;
        internal NnsTextBox.NnsTextBox txt部門To;
        internal NnsTextBox.NnsTextBox txtメーカーFrom;
        internal NnsTextBox.NnsTextBox txtメーカーTo;
        internal WelvolorTextBox.WelvolorTextBox txt伝票番号To;
        internal RadioButton rbn部門;
        internal RadioButton rbnメーカー;
        private Panel pnl条件;

        /// <summary>
        /// Header, function panel and the condition rows (date, store, department, maker, slip
        /// number, options, 部門/メーカー). Only the labels that the form uses are created.
        /// </summary>
        private void InitializeComponent()
        {
            Text = ModMT0708_Main.gHeaderTitle;
            ClientSize = new Size(790, 420);
            KeyPreview = true;
            CntHP = new CntHP.mCntHP { Dock = DockStyle.Top };
            CntFP = new CntFP.mCntFP { Dock = DockStyle.Bottom };
            pnl条件 = new Panel { Dock = DockStyle.Fill, Enabled = false };
            Controls.Add(pnl条件);
            Controls.Add(CntFP);
            Controls.Add(CntHP);
            CntHP.mcntHP_Enter += (s, e) => subTANTO_Get(true);
            CntFP.mcntFP_Click += subFkey_Click;
            lbl伝票日付 = fncLabel("伝票日付", 20, 20, 70);
            lbl入荷日付 = fncLabel("入荷日付", 95, 20, 70);
            lbl年月 = fncLabel("年月", 170, 20, 40);
            txt日付From = fncText<NnsTextBox.NnsTextBox>(220, 20, 8);
            fncLabel("～", 320, 20, 20);
            txt日付To = fncText<NnsTextBox.NnsTextBox>(345, 20, 8);
            fncLabel("店舗", 20, 55, 70);
            lbl移動先店舗 = fncLabel("移動先店舗", 95, 55, 115);
            txt店舗From = fncText<NnsTextBox.NnsTextBox>(220, 55, 4);
            lbl店舗NmFrom = fncLabel("", 310, 55, 150);
            fncLabel("～", 465, 55, 20);
            txt店舗To = fncText<NnsTextBox.NnsTextBox>(490, 55, 4);
            lbl店舗NmTo = fncLabel("", 580, 55, 150);
            fncLabel("部門", 20, 90, 190);
            txt部門From = fncText<NnsTextBox.NnsTextBox>(220, 90, 4);
            lbl部門NmFrom = fncLabel("", 310, 90, 150);
            fncLabel("～", 465, 90, 20);
            txt部門To = fncText<NnsTextBox.NnsTextBox>(490, 90, 4);
            lbl部門NmTo = fncLabel("", 580, 90, 150);
            fncLabel("メーカー", 20, 125, 190);
            txtメーカーFrom = fncText<NnsTextBox.NnsTextBox>(220, 125, 6);
            lblメーカーNmFrom = fncLabel("", 310, 125, 150);
            fncLabel("～", 465, 125, 20);
            txtメーカーTo = fncText<NnsTextBox.NnsTextBox>(490, 125, 6);
            lblメーカーNmTo = fncLabel("", 580, 125, 150);
            lbl伝票番号 = fncLabel("伝票番号", 20, 160, 190);
            txt伝票番号From = fncText<WelvolorTextBox.WelvolorTextBox>(220, 160, 10);
            fncLabel("～", 320, 160, 20);
            txt伝票番号To = fncText<WelvolorTextBox.WelvolorTextBox>(345, 160, 10);
            lbl特売 = fncLabel("特売", 20, 195, 70);
            rbn部門 = new RadioButton { Text = ModMT0708_Main.gudtラジオボタン項目Data[1].mstrRbnNm1, Left = 220, Top = 195, Width = 90, Checked = true };
            rbnメーカー = new RadioButton { Text = ModMT0708_Main.gudtラジオボタン項目Data[1].mstrRbnNm2, Left = 320, Top = 195, Width = 90 };
            rbn部門.CheckedChanged += (s, e) => ModMT0708_Main.gintRbnFlag = rbn部門.Checked ? 1 : 2;
            pnl条件.Controls.AddRange(new Control[] { rbn部門, rbnメーカー });
            // txt伝票番号From's setter wires its handlers; the other condition boxes share them.
            foreach (TextBox txt in new TextBox[] { txt日付From, txt日付To, txt店舗From, txt店舗To, txt部門From, txt部門To, txtメーカーFrom, txtメーカーTo, txt伝票番号To })
            {
                txt.KeyDown += txt伝票番号From_KeyDown;
                txt.LostFocus += txt伝票番号From_LostFocus;
            }
            foreach (Label lbl in new[] { lbl伝票日付, lbl入荷日付, lbl年月, lbl移動先店舗, lbl特売 })
            {
                lbl.BorderStyle = BorderStyle.Fixed3D;
                lbl.Cursor = Cursors.Hand;
            }
            Load += mFrmMT0708_Load;
            KeyDown += mFrmMT0708_KeyDown;
        }

        private Label fncLabel(string strText, int intX, int intY, int intW)
        {
            Label lbl = new Label { Text = strText, Left = intX, Top = intY, Width = intW, Height = 22, TextAlign = ContentAlignment.MiddleLeft };
            pnl条件.Controls.Add(lbl);
            return lbl;
        }

        private T fncText<T>(int intX, int intY, int intLength) where T : TextBox, new()
        {
            T txt = new T { Left = intX, Top = intY, Width = intLength * 9 + 10, MaxLength = intLength };
            pnl条件.Controls.Add(txt);
            return txt;
        }
    }
}
