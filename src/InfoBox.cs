/*
 * Shows a modal information message box with an OK button and the asterisk icon, captioned "Info"
 * unless a caption is given.
 */
using System.Windows;

namespace XWoM
{
    class InfoBox
    {
        internal static MessageBoxResult Show(string message)
        {
            return MessageBox.Show(message, "Info", MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }
        internal static MessageBoxResult Show(string message, string caption)
        {
            return MessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }
    }
}
