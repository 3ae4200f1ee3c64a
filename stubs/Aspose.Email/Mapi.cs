// Stand-in for Aspose.Email (a paid library that cannot be had here), written over MimeKit.
// MapiMessage turns a MailMessage into an .eml file through MimeKit. The contact, calendar,
// task and note items only hold what is set on them; the iCalendar reader is not there.
using System;
using System.Collections.Generic;
using System.IO;
using MimeKit;

namespace Aspose.Email.Mapi
{
    /// <summary>A mail as an Outlook item, saved as .eml.</summary>
    public class MapiMessage
    {
        private MailMessage source = new MailMessage();

        public string MessageClass { get; set; }

        public string Subject { get; set; }

        public DateTime DeliveryTime { get; set; }

        public DateTime ClientSubmitTime { get; set; }

        public static MapiMessage FromMailMessage(MailMessage message)
        {
            MapiMessage mapi = new MapiMessage();
            mapi.source = message;
            mapi.MessageClass = "IPM.Note";
            mapi.Subject = message.Subject;
            mapi.DeliveryTime = message.Date;
            mapi.ClientSubmitTime = message.Date;
            return mapi;
        }

        /// <summary>The stand-in knows no other kind of item: it hands back the message itself.</summary>
        public object ToMapiMessageItem()
        {
            return this;
        }

        /// <summary>Writes the whole message (headers, bodies, attachments) as an .eml file.</summary>
        public void Save(string path, SaveOptions options)
        {
            // The options argument is never read here, so the output is always .eml. The library's
            // own Save picks the output format from the options it is given.
            MimeMessage mime = new MimeMessage();
            mime.From.AddRange(source.From);
            mime.To.AddRange(source.To);
            mime.Cc.AddRange(source.Cc);
            mime.Bcc.AddRange(source.Bcc);
            mime.Subject = Subject ?? "";
            DateTime date = DeliveryTime != DateTime.MinValue ? DeliveryTime : ClientSubmitTime;
            if (date != DateTime.MinValue)
            {
                mime.Date = new DateTimeOffset(date);
            }

            BodyBuilder builder = new BodyBuilder();
            if (!string.IsNullOrEmpty(source.Body))
            {
                builder.TextBody = source.Body;
            }
            if (!string.IsNullOrEmpty(source.HtmlBody))
            {
                builder.HtmlBody = source.HtmlBody;
            }
            if (builder.TextBody == null && builder.HtmlBody == null)
            {
                builder.TextBody = "";
            }
            foreach (Attachment attachment in source.Attachments)
            {
                string name = string.IsNullOrEmpty(attachment.Name) ? "attachment" : attachment.Name;
                builder.Attachments.Add(name, attachment.Content, ContentType.Parse(MimeTypes.GetMimeType(name)));
            }
            mime.Body = builder.ToMessageBody();

            FormatOptions format = FormatOptions.Default.Clone();
            format.NewLineFormat = NewLineFormat.Dos;
            using (FileStream stream = File.Create(path))
            {
                mime.WriteTo(format, stream);
            }
        }
    }

    public enum MapiRecipientType
    {
        MAPI_ORIG = 0,
        MAPI_TO = 1
    }

    public enum BodyContentType
    {
        PlainText,
        Html
    }

    public class MapiRecipient
    {
        public string EmailAddress { get; set; }

        public string DisplayName { get; set; }

        public MapiRecipientType RecipientType { get; set; }
    }

    public class MapiRecipientCollection : List<MapiRecipient>
    {
        public void Add(string emailAddress, string displayName, MapiRecipientType recipientType)
        {
            Add(new MapiRecipient { EmailAddress = emailAddress, DisplayName = displayName, RecipientType = recipientType });
        }
    }

    public class MapiCalendarAttendees
    {
        public MapiRecipientCollection AppointmentRecipients { get; set; } = new MapiRecipientCollection();
    }

    public class MapiCalendar
    {
        public string Subject { get; set; }

        public string Body { get; set; }

        public string BodyHtml { get; set; }

        public string Location { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public int ReminderDelta { get; set; }

        public string ReminderFileParameter { get; set; }

        public bool ReminderSet { get; set; }

        public MapiCalendarAttendees Attendees { get; set; } = new MapiCalendarAttendees();

        public MapiRecipientCollection Recipients { get; set; } = new MapiRecipientCollection();

        public void SetBodyContent(string content, BodyContentType contentType)
        {
            if (contentType == BodyContentType.Html)
            {
                BodyHtml = content;
            }
            else
            {
                Body = content;
            }
        }
    }

    public class MapiTask
    {
        public string Subject { get; set; }

        public string Body { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime DueDate { get; set; }

        public DateTime ReminderTime { get; set; }
    }

    public class MapiNote
    {
        public string Subject { get; set; }

        public string Body { get; set; }
    }

    public class MapiContact
    {
        public string Body { get; set; }

        public MapiContactNameInfo NameInfo { get; set; } = new MapiContactNameInfo();

        public MapiContactElectronicAddresses ElectronicAddresses { get; set; } = new MapiContactElectronicAddresses();

        public MapiContactTelephones Telephones { get; set; } = new MapiContactTelephones();

        public MapiContactPhysicalAddresses PhysicalAddresses { get; set; } = new MapiContactPhysicalAddresses();

        public MapiContactPersonalInfo PersonalInfo { get; set; } = new MapiContactPersonalInfo();

        public MapiContactProfessionalInfo ProfessionalInfo { get; set; } = new MapiContactProfessionalInfo();

        public MapiContactEvents Events { get; set; } = new MapiContactEvents();
    }

    public class MapiContactNameInfo
    {
        public string DisplayName { get; set; }

        public string GivenName { get; set; }

        public string MiddleName { get; set; }

        public string Surname { get; set; }

        public string Nickname { get; set; }

        public string DisplayNamePrefix { get; set; }

        public string Generation { get; set; }
    }

    public class MapiContactElectronicAddress
    {
        public string DisplayName { get; set; }

        public string EmailAddress { get; set; }

        public string FaxNumber { get; set; }
    }

    public class MapiContactElectronicAddresses
    {
        public MapiContactElectronicAddress DefaultEmailAddress { get; set; } = new MapiContactElectronicAddress();

        public MapiContactElectronicAddress Email1 { get; set; } = new MapiContactElectronicAddress();

        public MapiContactElectronicAddress Email2 { get; set; } = new MapiContactElectronicAddress();

        public MapiContactElectronicAddress Email3 { get; set; } = new MapiContactElectronicAddress();

        public MapiContactElectronicAddress BusinessFax { get; set; } = new MapiContactElectronicAddress();

        public MapiContactElectronicAddress HomeFax { get; set; } = new MapiContactElectronicAddress();

        public MapiContactElectronicAddress PrimaryFax { get; set; } = new MapiContactElectronicAddress();
    }

    public class MapiContactTelephones
    {
        public string AssistantTelephoneNumber { get; set; }

        public string BusinessTelephoneNumber { get; set; }

        public string Business2TelephoneNumber { get; set; }

        public string CompanyMainTelephoneNumber { get; set; }

        public string HomeTelephoneNumber { get; set; }

        public string Home2TelephoneNumber { get; set; }

        public string MobileTelephoneNumber { get; set; }

        public string PagerTelephoneNumber { get; set; }

        public string RadioTelephoneNumber { get; set; }
    }

    public class MapiContactPhysicalAddress
    {
        public string Street { get; set; }

        public string City { get; set; }

        public string StateOrProvince { get; set; }

        public string PostalCode { get; set; }

        public string Country { get; set; }
    }

    public class MapiContactPhysicalAddresses
    {
        public MapiContactPhysicalAddress HomeAddress { get; set; } = new MapiContactPhysicalAddress();

        public MapiContactPhysicalAddress WorkAddress { get; set; } = new MapiContactPhysicalAddress();

        public MapiContactPhysicalAddress OtherAddress { get; set; } = new MapiContactPhysicalAddress();
    }

    public class MapiContactPersonalInfo
    {
        public string BusinessHomePage { get; set; }

        public string PersonalHomePage { get; set; }

        public string SpouseName { get; set; }

        // One place, for the one child name the caller sets at [0].
        public string[] Children { get; set; } = new string[1];
    }

    public class MapiContactProfessionalInfo
    {
        public string CompanyName { get; set; }

        public string DepartmentName { get; set; }

        public string OfficeLocation { get; set; }

        public string Title { get; set; }
    }

    public class MapiContactEvents
    {
        public DateTime Birthday { get; set; }

        public DateTime WeddingAnniversary { get; set; }
    }
}

namespace Aspose.Email.Calendar
{
    /// <summary>An iCalendar appointment. The stand-in has no iCalendar reader: Load refuses.</summary>
    public class Appointment
    {
        public static Appointment Load(Stream stream)
        {
            throw new NotSupportedException("Aspose.Email stand-in: iCalendar data is not read.");
        }

        public AlternateView RequestApointment()
        {
            return new AlternateView();
        }
    }
}
