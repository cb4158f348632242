/*
 * Contract for a tracked download: current progress, maximum progress and a completion callback.
 */
using System;

namespace XWoM.Downloader {
    interface IProgress {
        double Progress  { get; set; }
        double ProgressMax  { get; }
        
        void DownloadedCallback();
    }
}
