/*
 * A WPF dialog that shows download progress through the Downloader.IProgress members and closes
 * itself when the download completes. Each public member may be called from any thread: off the
 * window's dispatcher thread it re-enters itself through Dispatcher.Invoke, which blocks until the
 * UI thread has run it, so reads return current values.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Threading;

namespace XWoM
{
    /// <summary>
    /// Логика взаимодействия для ProgressWindow.xaml
    /// </summary>
    public partial class ProgressWindow : Window, Downloader.IProgress
    {
        public ProgressWindow()
        {
            InitializeComponent();
            WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
        }
        public void UpdateProgressBar(double progress)
        {
            if (progressBar.Dispatcher.Thread != System.Threading.Thread.CurrentThread)
            {
                // The recursive call then runs on the UI thread and takes the direct path below.
                progressBar.Dispatcher.Invoke(new Action<double>(UpdateProgressBar), progress);
                return;
            }
            progressBar.Value = progress;
        }
        public void AddProgress(double value)
        {
            if (progressBar.Dispatcher.Thread != System.Threading.Thread.CurrentThread)
            {
                progressBar.Dispatcher.Invoke(new Action<double>(AddProgress), value);
                return;
            }
            progressBar.Value += value;
        }
        public double GetProgressBarMaximum()
        {
            if (progressBar.Dispatcher.Thread != System.Threading.Thread.CurrentThread)
            {
                // Invoke blocks until the UI thread reads Maximum.
                return progressBar.Dispatcher.Invoke(new Func<double>(()=> { return progressBar.Maximum; }));
            }
            return progressBar.Maximum;
        }
        /// <summary>
        /// Setting Progress goes through UpdateProgressBar, so the Downloader's WebClient handlers
        /// may set it from whatever thread raises them.
        /// </summary>
        public double Progress
        {
            get
            {
                if (progressBar.Dispatcher.Thread != System.Threading.Thread.CurrentThread)
                {
                    return progressBar.Dispatcher.Invoke(new Func<double>(() => { return progressBar.Value; }));
                }
                return progressBar.Value;
            }
            set { UpdateProgressBar(value); }
        }
        /// <summary>
        /// The Downloader scales its percentage by this value: 40 percent with Maximum 250 sets
        /// Progress to 100.
        /// </summary>
        public double ProgressMax
        {
            get { return GetProgressBarMaximum(); }
        }
        /// <summary>
        /// Closes with DialogResult true even when the download failed; the Downloader's Error
        /// property tells which.
        /// </summary>
        public void DownloadedCallback()
        {
            Close(true);
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            progressBar.Value += 1;
        }
        /// <summary>
        /// Setting DialogResult requires the window to have been opened with ShowDialog; WPF throws
        /// otherwise.
        /// </summary>
        public void Close(bool returnValue)
        {
            if (this.Dispatcher.Thread != System.Threading.Thread.CurrentThread)
            {
                this.Dispatcher.Invoke(() => { Close(returnValue); });
                return;
            }
            DialogResult = returnValue;
            this.Close();
        }
        public void SetDescription(string text)
        {
            if (this.Dispatcher.Thread != System.Threading.Thread.CurrentThread)
            {
                this.Dispatcher.Invoke(() => { SetDescription(text); });
                return;
            }
            // A string set as Label content would not wrap, so the text goes into a wrapping
            // TextBlock.
            var tb = new TextBlock();
            tb.TextWrapping = TextWrapping.Wrap;
            tb.Text = text;
            descriptionLabel.Content = tb;
        }
    }
}
