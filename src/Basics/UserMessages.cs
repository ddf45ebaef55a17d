using System.Windows.Forms;

namespace TORBENIX.Basics
{
    public static class UserMessages
    {
        // Shows an error to the user
        public static void ShowErrorMessage(string message)
        {
            // The caption is the application's product name, and the box has only an OK button.
            MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
