/*
 * Gives the tests temp copies of repository folders, a way to run Program.Main and capture what it
 * prints, and external servers that stop when disposed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;

// The tests share the console, the feed cache and the servers' ports.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace WebBuilder.Tests
{
    static class Helpers
    {
        /// <summary>
        /// Five levels up from the test binaries, such as
        /// tests/WebBuilder.Tests/bin/Debug/&lt;framework&gt;, reach the repository root; another
        /// output depth would break every CopyOf.
        /// </summary>
        public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));

        public static string TempDir()
        {
            // A random file name gives a new folder on each call; nothing here deletes it.
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(path);
            return path;
        }

        // A temp copy of a folder of the repository, such as tests/site.
        public static string CopyOf(string folder)
        {
            string source = Path.Combine(Root, folder);
            string copy = TempDir();
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                // The remainder keeps its leading separator: for source ".../tests/site" and file
                // ".../tests/site/images/bg.jpg" the target is copy + "/images/bg.jpg".
                string target = copy + file.Substring(source.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            return copy;
        }

        // Runs the program's start and returns what it printed.
        public static string Run(params string[] args)
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                Program.Main(args);
            }
            finally
            {
                // Put back in finally so a throwing Main doesn't leave the console redirected for
                // later tests; the exception still reaches the test.
                Console.SetOut(console);
            }
            // Removes carriage returns and trailing newlines so expected strings use "\n" alone:
            // "a\r\nb\r\n" becomes "a\nb".
            return output.ToString().Replace("\r", "").TrimEnd('\n');
        }

        // Starts a server and waits until it takes connections on the port; disposing stops it.
        public static IDisposable Serve(string program, string arguments, int port)
        {
            ProcessStartInfo info = new ProcessStartInfo(program, arguments);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            Process server = Process.Start(info);
            // Tries up to 100 times, 100 ms apart, so about ten seconds, before killing the server
            // and throwing.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    // The connection succeeds only once the server listens on the port; it is
                    // closed straight away.
                    new TcpClient("127.0.0.1", port).Close();
                    return new Server(server);
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            server.Kill();
            throw new TimeoutException(program + " " + arguments);
        }

        sealed class Server : IDisposable
        {
            private readonly Process m_process;

            public Server(Process process)
            {
                m_process = process;
            }

            public void Dispose()
            {
                m_process.Kill();
                // Waiting for the exit frees the port before the next test starts a server on it.
                m_process.WaitForExit();
                m_process.Dispose();
            }
        }
    }
}
