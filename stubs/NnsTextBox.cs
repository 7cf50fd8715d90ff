// Stand-in for the maker's NnsTextBox control: a TextBox that takes digits only.
namespace NnsTextBox
{
    public class NnsTextBox : System.Windows.Forms.TextBox
    {
        protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e)
        {
            e.Handled = !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar);
            base.OnKeyPress(e);
        }
    }
}
