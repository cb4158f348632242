/*
 * Checks that GetDeploymentProcess flags just the part folders missing from a new temporary
 * folder, and returns Skip once all three exist.
 */
using System.IO;
using Xunit;

namespace XWoM.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void DeploymentTakesThePartsWhoseFolderIsMissing()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(folder, "CoreFiles"));
            Assert.Equal(DeploymentProcess.SoundFiles | DeploymentProcess.MusicFiles, MainForm.GetDeploymentProcess(folder));

            Directory.CreateDirectory(Path.Combine(folder, "SoundFiles"));
            Directory.CreateDirectory(Path.Combine(folder, "MusicFiles"));
            Assert.Equal(DeploymentProcess.Skip, MainForm.GetDeploymentProcess(folder));
            Directory.Delete(folder, true);
        }
    }
}
