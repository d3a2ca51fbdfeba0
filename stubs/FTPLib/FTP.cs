// Stand-in for the FTPLib library's FTP class, which no registry serves: only the members that
// Project.PublishFtp calls. The transfer itself is done by FluentFTP on port 21.
using System.IO;
using FluentFTP;

namespace FTPLib
{
    public class FTP
    {
        private readonly FtpClient m_client;
        private readonly byte[] m_buffer = new byte[8192];
        private Stream m_local;
        private Stream m_remote;

        public FTP(string host, string user, string pass)
        {
            m_client = new FtpClient(host, user, pass);
        }

        public bool IsConnected
        {
            get { return m_client.IsConnected; }
        }

        public void Connect()
        {
            m_client.Connect();
        }

        public void Disconnect()
        {
            m_client.Disconnect();
        }

        // Throws FtpCommandException when the server has no such folder.
        public void ChangeDir(string path)
        {
            m_client.SetWorkingDirectory(path);
        }

        public void MakeDir(string path)
        {
            m_client.CreateDirectory(path, true);
        }

        public void OpenUpload(string localFile, string remoteName)
        {
            m_local = File.OpenRead(localFile);
            m_remote = m_client.OpenWrite(remoteName);
        }

        // Sends the next block and returns its size; 0 once the file is sent and closed.
        public int DoUpload()
        {
            int read = m_local.Read(m_buffer, 0, m_buffer.Length);
            if (read > 0)
            {
                m_remote.Write(m_buffer, 0, read);
                return read;
            }
            m_local.Close();
            m_remote.Close();
            m_client.GetReply();
            return 0;
        }
    }
}
