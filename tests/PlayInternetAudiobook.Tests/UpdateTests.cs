using System.IO;
using Xunit;

namespace PlayInternetAudiobook.Tests
{
    /// <summary>
    /// 检测更新：更新服务器替身给出的版本与当前版本比较
    /// </summary>
    public class UpdateTests
    {
        /// <summary>
        /// The file is written after Start because a real start copies the original release.txt
        /// over it.
        /// </summary>
        private static bool NeedUpdateWithRelease(string release)
        {
            SiteFixture.Start();
            File.WriteAllText(Path.Combine(SiteFixture.Folder, "release.txt"), release);
            return CheckApplicationUpdate.NeedUpdate("1.2.3");
        }

        [Fact]
        public void OnlyANewerPublishedVersionNeedsAnUpdate()
        {
            try
            {
                Assert.True(NeedUpdateWithRelease("1.2.4"));
                // "2.0" has fewer parts than 1.2.3 but is still newer.
                Assert.True(NeedUpdateWithRelease("2.0"));
                Assert.False(NeedUpdateWithRelease("1.2.3"));
                Assert.False(NeedUpdateWithRelease("1.2.2"));
                Assert.False(NeedUpdateWithRelease("暂无版本"));
                SiteFixture.Stop();
                // With the listener closed, no version can be fetched and the result is false.
                Assert.False(CheckApplicationUpdate.NeedUpdate("1.2.3"));
            }
            finally
            {
                // Start recreates the listener because Stop cleared it, and then 1.0.0 replaces
                // whatever release.txt the test left.
                NeedUpdateWithRelease("1.0.0");
            }
        }
    }
}
