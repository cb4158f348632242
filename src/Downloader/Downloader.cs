namespace XWoM.Downloader
{
    /// <summary>
    /// Has no members, so nothing can rely on it yet.
    /// </summary>
    class Downloader
    {
        
    }
}
