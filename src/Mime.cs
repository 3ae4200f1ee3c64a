using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace GalreNor
{
    /// <summary>
    /// The program's own small MIME writer: a message of headers only (From, To, Cc, Bcc, Date,
    /// Subject) and an empty text body, written as an RFC 5322 file. Text that is not plain
    /// ASCII is written as RFC 2047 encoded-words (UTF-8, B encoding).
    /// </summary>
    public class Mime
    {
        private readonly MimeEntity mainEntity = new MimeEntity();

        public MimeEntity MainEntity
        {
            get
            {
                return mainEntity;
            }
        }

        public void ToFile(string path)
        {
            StringBuilder text = new StringBuilder();
            WriteAddressHeader(text, "From", mainEntity.From);
            WriteAddressHeader(text, "To", mainEntity.To);
            WriteAddressHeader(text, "Cc", mainEntity.Cc);
            WriteAddressHeader(text, "Bcc", mainEntity.Bcc);
            if (mainEntity.Date != DateTime.MinValue)
            {
                text.Append("Date: ").Append(FormatDate(mainEntity.Date)).Append("\r\n");
            }
            if (mainEntity.Subject != null)
            {
                text.Append(FoldHeader("Subject: ", EncodeText(mainEntity.Subject))).Append("\r\n");
            }
            text.Append("MIME-Version: 1.0\r\n");
            text.Append("Content-Type: text/plain; charset=utf-8\r\n");
            text.Append("Content-Transfer-Encoding: 7bit\r\n");
            // The blank line ends the header; nothing follows it, so the body is empty.
            text.Append("\r\n");
            // No byte-order mark, which would otherwise sit in front of the first header.
            File.WriteAllText(path, text.ToString(), new UTF8Encoding(false));
        }

        private static void WriteAddressHeader(StringBuilder text, string name, AddressList list)
        {
            if (list == null || list.Count == 0)
            {
                return;
            }
            List<string> addresses = new List<string>();
            foreach (MailboxAddress mailbox in list.Mailboxes)
            {
                // Null mailboxes and mailboxes with neither name nor address are dropped, and the
                // field is left out when none remain.
                string address = mailbox == null ? "" : mailbox.ToHeaderText();
                if (address.Length > 0)
                {
                    addresses.Add(address);
                }
            }
            if (addresses.Count == 0)
            {
                return;
            }
            // One address a line: the lines after the first are folded (start with a space).
            text.Append(name).Append(": ").Append(string.Join(",\r\n ", addresses.ToArray())).Append("\r\n");
        }

        // RFC 5322 date, e.g. "Tue, 05 Mar 2024 14:07:00 +0100"; an unspecified time is local time.
        private static string FormatDate(DateTime date)
        {
            // The offset is the one in force on that date, so summer and winter dates can get
            // different offsets.
            TimeSpan offset = date.Kind == DateTimeKind.Utc ? TimeSpan.Zero : TimeZoneInfo.Local.GetUtcOffset(date);
            string sign = offset < TimeSpan.Zero ? "-" : "+";
            // Duration drops the sign, which is written separately: an offset of -3:30 gives
            // "-0330".
            TimeSpan size = offset.Duration();
            return date.ToString("ddd, dd MMM yyyy HH:mm:ss ", CultureInfo.InvariantCulture)
                + sign + size.Hours.ToString("00", CultureInfo.InvariantCulture) + size.Minutes.ToString("00", CultureInfo.InvariantCulture);
        }

        // Joins the words of a header with folding so that lines stay short; "words" are split
        // at spaces, and the space is kept as the folding white space.
        private static string FoldHeader(string start, string value)
        {
            StringBuilder text = new StringBuilder(start);
            int lineLength = start.Length;
            // Split keeps empty words, so runs of spaces are written back unchanged.
            string[] words = value.Split(' ');
            for (int i = 0; i < words.Length; i++)
            {
                if (i > 0)
                {
                    // Empty words never break a line; a word longer than the limit is still
                    // written whole on its own line.
                    if (words[i].Length > 0 && lineLength + 1 + words[i].Length > 76)
                    {
                        text.Append("\r\n");
                        lineLength = 0;
                    }
                    text.Append(' ');
                    lineLength++;
                }
                text.Append(words[i]);
                lineLength += words[i].Length;
            }
            return text.ToString();
        }

        internal static bool NeedsEncoding(string value)
        {
            // Plain text holding "=?" could be read as the start of an encoded-word, so it is
            // encoded as well.
            if (value.Contains("=?"))
            {
                return true;
            }
            foreach (char c in value)
            {
                // Anything above '~' (non-ASCII or DEL) and every control character except tab
                // needs encoding.
                if (c > '~' || (c < ' ' && c != '\t'))
                {
                    return true;
                }
            }
            return false;
        }

        // Plain ASCII stays as it is; anything else becomes encoded-words separated by spaces.
        internal static string EncodeText(string value)
        {
            if (!NeedsEncoding(value))
            {
                return value;
            }
            // The spaces between adjacent encoded-words are dropped by a decoder, so the text
            // joins back without gaps.
            return string.Join(" ", EncodeWords(value).ToArray());
        }

        // "=?utf-8?B?...?=" words of at most 45 bytes of UTF-8 each (a word stays under 75
        // characters); a character, or a surrogate pair, is never split between words.
        internal static List<string> EncodeWords(string value)
        {
            List<string> words = new List<string>();
            List<byte> bytes = new List<byte>();
            int i = 0;
            while (i < value.Length)
            {
                int length = char.IsHighSurrogate(value[i]) && i + 1 < value.Length && char.IsLowSurrogate(value[i + 1]) ? 2 : 1;
                byte[] character = Encoding.UTF8.GetBytes(value.Substring(i, length));
                // 45 bytes become 60 Base64 characters, plus 12 for "=?utf-8?B?" and "?=", so a
                // word is 72 characters long.
                if (bytes.Count + character.Length > 45)
                {
                    words.Add("=?utf-8?B?" + Convert.ToBase64String(bytes.ToArray()) + "?=");
                    bytes.Clear();
                }
                bytes.AddRange(character);
                i += length;
            }
            // Only an empty value reaches here with no words; it still yields one empty
            // encoded-word.
            if (bytes.Count > 0 || words.Count == 0)
            {
                words.Add("=?utf-8?B?" + Convert.ToBase64String(bytes.ToArray()) + "?=");
            }
            return words;
        }
    }

    /// <summary>The header fields of a message.</summary>
    public class MimeEntity
    {
        public MimeEntity()
        {
            From = new AddressList();
            To = new AddressList();
            Cc = new AddressList();
            Bcc = new AddressList();
            Date = DateTime.MinValue;
        }

        public AddressList From { get; set; }

        public AddressList To { get; set; }

        public AddressList Cc { get; set; }

        public AddressList Bcc { get; set; }

        /// <summary>DateTime.MinValue (the default) writes no Date field.</summary>
        public DateTime Date { get; set; }

        public string Subject { get; set; }
    }

    public class AddressList
    {
        private readonly List<MailboxAddress> mailboxes = new List<MailboxAddress>();

        public int Count
        {
            get
            {
                return mailboxes.Count;
            }
        }

        internal List<MailboxAddress> Mailboxes
        {
            get
            {
                return mailboxes;
            }
        }

        public void Add(MailboxAddress mailbox)
        {
            mailboxes.Add(mailbox);
        }
    }

    public class MailboxAddress
    {
        public MailboxAddress(string name, string address)
        {
            Name = name;
            Address = address;
        }

        public string Name { get; set; }

        public string Address { get; set; }

        // "Name" <address>, encoded-words for a name that is not plain ASCII, or the bare address;
        // "" when there is neither name nor address.
        internal string ToHeaderText()
        {
            string address = Address == null ? "" : Address.Trim();
            // A name of only white space counts as no name.
            if (string.IsNullOrEmpty(Name) || Name.Trim().Length == 0)
            {
                return address;
            }
            string name;
            if (Mime.NeedsEncoding(Name))
            {
                // Encoded-words are not put in quotes, because inside a quoted string they would
                // not be decoded.
                name = string.Join(" ", Mime.EncodeWords(Name).ToArray());
            }
            else
            {
                // Backslashes are escaped before quotes, so the backslashes added for quotes are
                // not doubled.
                name = "\"" + Name.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
            }
            if (address.Length == 0)
            {
                // A name without an address: an empty group keeps the name readable.
                return name + ": ;";
            }
            return name + " <" + address + ">";
        }
    }
}
