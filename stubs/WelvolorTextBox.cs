// Stand-in for the maker's WelvolorTextBox control: a plain TextBox.
namespace WelvolorTextBox
{
    public class WelvolorTextBox : System.Windows.Forms.TextBox
    {
    }
}
