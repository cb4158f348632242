/*
 * Checks a remote text file for a newer release and offers to open the download site. CheckUpdate
 * stores the file's version and message in static properties, then compares that version with the
 * running product version.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Windows;

namespace XWoM {
    public static class Updater {
        public static string CurrentVersion { get; private set; }
        public static string UpdateMessage { get; private set; }
        /// <summary>
        /// In background mode a failed download falls through, so the comparison below uses any
        /// version kept from an earlier successful check.
        /// </summary>
        public static void CheckUpdate(bool isBackground) {
            try {
                using ( WebClient client = new WebClient() ) {
                    // A network or parse failure leaves the properties unchanged; only a check that
                    // the user asked for reports it.
                    string update = client.DownloadString( webAddress );
                    
                    // An empty response makes ReadLine return null, so Trim throws and the catch
                    // below handles it as a failed check.
                    using ( StringReader reader = new StringReader( update ) ) {
                        // Latest published version.
                        CurrentVersion = reader.ReadLine().Trim();
                        // Update Message
                        UpdateMessage = reader.ReadToEnd();
                    }
                }
            } catch ( Exception e ) {
                if ( !isBackground ) {
                    ErrorBox.Show( "Couldn't check for updates!" + Environment.NewLine + "Error message: " + e.Message );
                    return;
                }
            }
            
            try {
                // Version compares numeric parts, so "1.2.10" is newer than "1.2.9" although a
                // string comparison says otherwise. A malformed version line throws here and the
                // empty catch drops it, so no prompt appears.
                if ( !string.IsNullOrEmpty( CurrentVersion ) && new Version( CurrentVersion ) > new Version( System.Windows.Forms.Application.ProductVersion ) ) {
                    MessageBoxResult result = MessageBox.Show( new StringBuilder().Append( "A new version is available!" ).Append( Environment.NewLine ).Append( "You can download the update from http://updates.example" ).Append( Environment.NewLine ).Append( Environment.NewLine ).Append( "Do you want to visit the website now?" ).ToString(), "Update", MessageBoxButton.YesNo, MessageBoxImage.Asterisk );
                    if ( result == MessageBoxResult.Yes ) {
                        try {
                            Process.Start( targetWebsite );
                        } catch ( Exception e ) {
                            ErrorBox.Show( "Couldn't start the browser!" + Environment.NewLine + "Error message: " + e.Message );
                        }
                    }
                }
            } catch ( Exception ) {
            }
        }
        
        private static string webAddress = "http://updates.example/xwomupdate.txt";
        private static string targetWebsite = "http://updates.example";
    }
    
    /// <summary>
    /// Members are bit values that combine: CoreFiles | MusicFiles is 5, and Skip, 0, sets no bits.
    /// </summary>
    [Flags]
    public enum DeploymentProcess {
        Skip			= 0,
        CoreFiles       = 1,
        SoundFiles      = 2,
        MusicFiles      = 4,
    }
}
