/*
 * Shows a modal error message box with an OK button and the hand icon, captioned "Error" unless a
 * caption is given.
 */
using System.Windows;

namespace XWoM
{
    class ErrorBox
    {
        internal static MessageBoxResult Show(string message)
        {
            return MessageBox.Show(message, "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
        }
        internal static MessageBoxResult Show(string message, string caption)
        {
            return MessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Hand);
        }
    }
}
