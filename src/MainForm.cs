using System;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;

namespace XWoM
{
    class MainForm : Form
    {
        public MainForm()
        {
            Text = "XWoM";
        }

        /// <summary>
        /// The startup job: checks for a newer version, then downloads and unpacks the missing game
        /// files, one progress window a part; closing a window stops it.
        /// </summary>
        internal static void Start()
        {
            Updater.CheckUpdate(true);

            DeploymentProcess process = GetDeploymentProcess(Application.StartupPath);
            if (process == DeploymentProcess.Skip)
                return;
            foreach (DeploymentProcess part in parts)
            {
                if ((process & part) == 0)
                    continue;
                string fileName = Path.GetTempFileName();
                ProgressWindow window = new ProgressWindow();
                window.SetDescription("Downloading " + part + "...");
                Downloader.Downloader downloader = new Downloader.Downloader();
                downloader.Download(downloadAddress + part + ".zip", fileName, window);
                // Closed by the user before the download ended: the file is still being written.
                if (window.ShowDialog() != true)
                    return;
                try
                {
                    if (downloader.Error != null)
                        throw downloader.Error;
                    ZipFile.ExtractToDirectory(fileName, Path.Combine(Application.StartupPath, part.ToString()));
                }
                catch (Exception e)
                {
                    ErrorBox.Show("Couldn't deploy " + part + "!" + Environment.NewLine + "Error message: " + e.Message);
                    return;
                }
                finally
                {
                    File.Delete(fileName);
                }
            }
            InfoBox.Show("The game files are deployed.");
        }

        /// <summary>
        /// The parts whose folder, named after the part, is missing in the given folder.
        /// </summary>
        internal static DeploymentProcess GetDeploymentProcess(string folder)
        {
            DeploymentProcess process = DeploymentProcess.Skip;
            foreach (DeploymentProcess part in parts)
            {
                if (!Directory.Exists(Path.Combine(folder, part.ToString())))
                    process |= part;
            }
            return process;
        }

        private static DeploymentProcess[] parts = { DeploymentProcess.CoreFiles, DeploymentProcess.SoundFiles, DeploymentProcess.MusicFiles };
        private static string downloadAddress = "http://updates.example/";
    }
}
