/*
 * Publishes a test site to a local Python FTP server and checks that every file from GetFiles
 * arrives, byte for byte, under the folder named by the URL's path.
 */
using System.IO;
using Xunit;
using static WebBuilder.Tests.Helpers;

namespace WebBuilder.Tests
{
    public class PublishTests
    {
        [Fact]
        public void PublishUploadsEveryFileUnderItsFolderBelowTheUrlsPath()
        {
            string site = CopyOf("tests/site");
            // At 20000 bytes the picture takes three blocks of the 8192-byte upload buffer (8192,
            // 8192, 3616), so it is sent over several steps.
            File.WriteAllBytes(Path.Combine(site, "images/bg.jpg"), new byte[20000]);
            string folder = TempDir();
            Directory.CreateDirectory(Path.Combine(folder, "www"));
            string output;
            // Port 21, the user and the password must match the publish arguments below; -w lets
            // the server accept writes.
            using (Serve("/usr/bin/python3", "-m pyftpdlib -i 127.0.0.1 -p 21 -w -d " + folder + " -u web -P secret", 21))
            {
                output = Run(site, "publish", "ftp://localhost/www", "web", "secret");
            }

            Assert.StartsWith("100% ", output.Substring(output.LastIndexOf('\n') + 1));
            Project project = Program.Open(site);
            foreach (string file in project.GetFiles())
            {
                // Some paths from GetFiles use backslashes, as in the fixed program files, so they
                // become slashes to find the uploaded copy.
                Assert.Equal(File.ReadAllBytes(project.GetFullPath(file)), File.ReadAllBytes(Path.Combine(folder, "www", file.Replace('\\', '/'))));
            }
        }
    }
}
