// Stand-in for Aspose.Email (a paid library that cannot be had here), written over MailKit.
// An IMAP client that connects and logs in at its first command, lists, makes, selects and
// subscribes folders by their full name and appends .eml files to them.
using System;
using System.Collections.Generic;
using MailKit;
using MailKit.Security;
using MimeKit;

namespace Aspose.Email.Clients
{
    public enum SecurityOptions
    {
        None,
        Auto,
        SSLAuto,
        SSLExplicit,
        SSLImplicit
    }
}

namespace Aspose.Email.Clients.Imap
{
    /// <summary>A folder of the server, named by its full name (parts joined by the server's separator).</summary>
    public class ImapFolderInfo
    {
        internal ImapFolderInfo(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public class ImapFolderInfoCollection : List<ImapFolderInfo>
    {
    }

    public class ImapClient : IDisposable
    {
        private readonly MailKit.Net.Imap.ImapClient client = new MailKit.Net.Imap.ImapClient();

        public string Host { get; set; }

        public int Port { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }

        public SecurityOptions SecurityOptions { get; set; } = SecurityOptions.Auto;

        /// <summary>The folder chosen by the last SelectFolder.</summary>
        public ImapFolderInfo CurrentFolder { get; private set; }

        public ImapFolderInfoCollection ListFolders()
        {
            Open();
            ImapFolderInfoCollection folders = new ImapFolderInfoCollection();
            foreach (FolderNamespace space in client.PersonalNamespaces)
            {
                foreach (IMailFolder folder in client.GetFolders(space, false))
                {
                    folders.Add(new ImapFolderInfo(folder.FullName));
                }
            }
            return folders;
        }

        public bool ExistFolder(string folderName)
        {
            Open();
            try
            {
                client.GetFolder(folderName);
                return true;
            }
            catch (FolderNotFoundException)
            {
                return false;
            }
        }

        public ImapFolderInfo GetFolderInfo(string folderName)
        {
            Open();
            return new ImapFolderInfo(client.GetFolder(folderName).FullName);
        }

        /// <summary>Makes the folder, and the folders above it that are missing.</summary>
        public void CreateFolder(string folderName)
        {
            Open();
            FolderNamespace space = client.PersonalNamespaces[0];
            IMailFolder parent = client.GetFolder(space);
            string path = "";
            foreach (string part in folderName.Split(space.DirectorySeparator))
            {
                path = path.Length == 0 ? part : path + space.DirectorySeparator + part;
                IMailFolder folder;
                try
                {
                    folder = client.GetFolder(path);
                }
                catch (FolderNotFoundException)
                {
                    folder = parent.Create(part, true);
                }
                parent = folder;
            }
        }

        public void SelectFolder(string folderName)
        {
            Open();
            IMailFolder folder = client.GetFolder(folderName);
            folder.Open(FolderAccess.ReadWrite);
            CurrentFolder = new ImapFolderInfo(folder.FullName);
        }

        public void SubscribeFolder(string folderName)
        {
            Open();
            client.GetFolder(folderName).Subscribe();
        }

        /// <summary>Appends the message of an .eml file to the folder.</summary>
        public void AppendMessage(string folderName, string emlPath)
        {
            Open();
            MimeMessage message = MimeMessage.Load(emlPath);
            client.GetFolder(folderName).Append(message, MessageFlags.None);
        }

        /// <summary>Closes the connection to the server.</summary>
        public void Dispose()
        {
            client.Dispose();
        }

        // Connects and logs in unless that is done; a failure throws with the server's reason.
        private void Open()
        {
            if (!client.IsConnected)
            {
                client.Connect(Host, Port, ToSocketOptions(SecurityOptions));
            }
            if (!client.IsAuthenticated)
            {
                client.Authenticate(Username, Password);
            }
        }

        private static SecureSocketOptions ToSocketOptions(SecurityOptions options)
        {
            switch (options)
            {
                case SecurityOptions.None:
                    return SecureSocketOptions.None;
                case SecurityOptions.SSLImplicit:
                    return SecureSocketOptions.SslOnConnect;
                case SecurityOptions.SSLExplicit:
                    return SecureSocketOptions.StartTls;
                default:
                    return SecureSocketOptions.Auto;
            }
        }
    }
}
