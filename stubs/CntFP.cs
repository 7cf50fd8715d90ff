// Stand-in for the maker's shared function panel: keys F1-F12, a message line and a progress bar.
// cntsubFP_Disp: 1 keys (mcntFPstrKey captions, mcntFPblnKey on/off), 5 message, 6 progress
// (mcntFPintPbar [0] maximum, [1] value).
using System;
using System.Windows.Forms;

namespace CntFP
{
    public class mCntFP : UserControl
    {
        public string mcntFPstrMsg = "";
        public int[] mcntFPintPbar = new int[2];
        public string[] mcntFPstrKey = new string[13];
        public bool[] mcntFPblnKey = new bool[13];
        public readonly Button[] mcntFPbtnKey = new Button[13];
        private readonly Label mlblMsg = new Label();
        private readonly ProgressBar mpbr = new ProgressBar();

        /// <summary>Raised with the key number (1 to 12) when a key is clicked.</summary>
        public event Action<int> mcntFP_Click;

        public mCntFP()
        {
            Height = 80;
            mlblMsg.SetBounds(10, 5, 560, 20);
            mpbr.SetBounds(580, 5, 200, 18);
            Controls.Add(mlblMsg);
            Controls.Add(mpbr);
            for (int i = 1; i <= 12; i++)
            {
                int intKey = i;
                mcntFPbtnKey[i] = new Button { Left = 5 + (i - 1) * 65, Top = 30, Width = 62, Height = 44, Enabled = false };
                mcntFPbtnKey[i].Click += (s, e) => mcntFP_Click?.Invoke(intKey);
                Controls.Add(mcntFPbtnKey[i]);
            }
        }

        public void cntsubFP_Disp(int intMode)
        {
            switch (intMode)
            {
                case 1:
                    for (int i = 1; i <= 12; i++)
                    {
                        mcntFPbtnKey[i].Text = "F" + i + "\n" + mcntFPstrKey[i];
                        mcntFPbtnKey[i].Enabled = mcntFPblnKey[i];
                    }
                    break;
                case 5:
                    mlblMsg.Text = mcntFPstrMsg;
                    break;
                case 6:
                    mpbr.Maximum = Math.Max(mcntFPintPbar[0], 0);
                    mpbr.Value = Math.Min(Math.Max(mcntFPintPbar[1], 0), mpbr.Maximum);
                    break;
            }
            Refresh();
        }
    }
}
