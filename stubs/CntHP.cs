// Stand-in for the maker's shared header panel: title, program id, date, staff code entry and
// staff name. mcntHP_NAME: [0] title, [1] program id, [2] date, [8] staff code, [9] staff name.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CntHP
{
    public class mCntHP : UserControl
    {
        public string[] mcntHP_NAME = new string[10];
        public readonly TextBox mcntHP_txtTANTO = new NnsTextBox.NnsTextBox();
        private readonly Label[] mlblHP = new Label[10];

        /// <summary>Raised when Enter is pressed in the staff code; mcntHP_NAME[8] holds the code.</summary>
        public event EventHandler mcntHP_Enter;

        public mCntHP()
        {
            Height = 50;
            BackColor = Color.SteelBlue;
            int[] intX = { 10, 560, 660, 0, 0, 0, 0, 0, 0, 390 };
            foreach (int i in new[] { 0, 1, 2, 9 })
            {
                mlblHP[i] = new Label { Left = intX[i], Top = 15, AutoSize = true, ForeColor = Color.White };
                Controls.Add(mlblHP[i]);
            }
            mlblHP[0].Font = new Font(Font.FontFamily, 14f, FontStyle.Bold);
            Controls.Add(new Label { Text = "担当者", Left = 230, Top = 15, AutoSize = true, ForeColor = Color.White });
            mcntHP_txtTANTO.SetBounds(290, 12, 90, 20);
            mcntHP_txtTANTO.MaxLength = 10;
            mcntHP_txtTANTO.KeyDown += mcntHP_txtTANTO_KeyDown;
            Controls.Add(mcntHP_txtTANTO);
        }

        /// <summary>Shows mcntHP_NAME in the panel.</summary>
        public void mcntHP_Disp()
        {
            foreach (int i in new[] { 0, 1, 2, 9 })
            {
                mlblHP[i].Text = mcntHP_NAME[i];
            }
            mcntHP_txtTANTO.Text = mcntHP_NAME[8];
        }

        private void mcntHP_txtTANTO_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                mcntHP_NAME[8] = mcntHP_txtTANTO.Text;
                mcntHP_Enter?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
