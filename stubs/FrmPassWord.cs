// Stand-in for the maker's shared password dialog: digits only; Enter takes them and closes.
using System.Windows.Forms;

namespace FrmPassWord
{
    public class mFrmPassWord : Form
    {
        public int mintPassWord;
        private readonly TextBox mtxtPassWord = new NnsTextBox.NnsTextBox();

        public mFrmPassWord()
        {
            Text = "パスワード";
            ClientSize = new System.Drawing.Size(220, 40);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            mtxtPassWord.SetBounds(10, 10, 200, 20);
            mtxtPassWord.PasswordChar = '*';
            mtxtPassWord.MaxLength = 9;
            mtxtPassWord.KeyDown += mtxtPassWord_KeyDown;
            Controls.Add(mtxtPassWord);
            VisibleChanged += (s, e) => { mtxtPassWord.Text = ""; mtxtPassWord.Focus(); };
        }

        private void mtxtPassWord_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                int.TryParse(mtxtPassWord.Text, out mintPassWord);
                Close();
            }
        }
    }
}
