// Stand-in for Aspose.Email (a paid library that cannot be had here), written over MimeKit.
// It holds only the types and members GalreNor calls: the licence (which always refuses),
// a mail message read from an .eml file, its attachments and addresses.
using System;
using System.Collections.Generic;
using System.IO;
using MimeKit;

namespace Aspose.Email
{
    /// <summary>The licence of the real library. The stand-in has none and accepts none.</summary>
    public class License
    {
        public void SetLicense(Stream stream)
        {
            throw new InvalidOperationException("Aspose.Email stand-in: no licence can be set, none is needed.");
        }
    }

    /// <summary>Which format MapiMessage.Save writes; the stand-in writes .eml only.</summary>
    public sealed class SaveOptions
    {
        private SaveOptions()
        {
        }

        public static SaveOptions DefaultEml { get; } = new SaveOptions();
    }

    public class MailAddress
    {
        public MailAddress(string address, string displayName)
        {
            Address = address;
            DisplayName = displayName;
        }

        public string Address { get; set; }

        public string DisplayName { get; set; }
    }

    public class MailAddressCollection : List<MailAddress>
    {
    }

    /// <summary>A file attached to a message; its content is read when it is made.</summary>
    public class Attachment
    {
        public Attachment(string filePath, string name)
        {
            Name = name;
            Content = File.ReadAllBytes(filePath);
        }

        internal Attachment(string name, byte[] content)
        {
            Name = name;
            Content = content;
        }

        public string Name { get; set; }

        internal byte[] Content { get; }
    }

    /// <summary>An alternative body (the real library puts an iCalendar request in one).</summary>
    public class AlternateView
    {
    }

    /// <summary>A mail message: headers, text and HTML body, attachments.</summary>
    public class MailMessage
    {
        internal InternetAddressList From { get; } = new InternetAddressList();

        internal InternetAddressList To { get; } = new InternetAddressList();

        internal InternetAddressList Cc { get; } = new InternetAddressList();

        internal InternetAddressList Bcc { get; } = new InternetAddressList();

        internal string Subject { get; set; }

        internal List<AlternateView> AlternateViews { get; } = new List<AlternateView>();

        public DateTime Date { get; set; }

        public string Body { get; set; }

        public string HtmlBody { get; set; }

        public List<Attachment> Attachments { get; } = new List<Attachment>();

        /// <summary>Reads an .eml file.</summary>
        public static MailMessage Load(string path)
        {
            MimeMessage mime = MimeMessage.Load(path);
            MailMessage message = new MailMessage();
            message.From.AddRange(mime.From);
            message.To.AddRange(mime.To);
            message.Cc.AddRange(mime.Cc);
            message.Bcc.AddRange(mime.Bcc);
            message.Subject = mime.Subject;
            message.Date = mime.Date == DateTimeOffset.MinValue ? DateTime.MinValue : mime.Date.LocalDateTime;
            message.Body = mime.TextBody;
            message.HtmlBody = mime.HtmlBody;
            foreach (MimeEntity entity in mime.Attachments)
            {
                MimePart part = entity as MimePart;
                if (part != null && part.Content != null)
                {
                    using (MemoryStream content = new MemoryStream())
                    {
                        part.Content.DecodeTo(content);
                        message.Attachments.Add(new Attachment(part.FileName, content.ToArray()));
                    }
                }
            }
            return message;
        }

        public void AddAlternateView(AlternateView view)
        {
            AlternateViews.Add(view);
        }
    }
}

// Imported by GalreNor's sources; nothing of them is used. A namespace exists only with a type in it.
namespace Aspose.Email.Mime
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace Aspose.Email.Outlook
{
    internal static class NamespacePlaceholder
    {
    }
}
