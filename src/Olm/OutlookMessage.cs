/*
 * Turns entries of an OLM archive into Aspose MAPI items. A SevenZip extractor writes each item's
 * XML into a TEMPFILES folder under the base directory. That text is cleaned of escape sequences
 * and control characters, then parsed into data objects for emails, contacts, appointments, tasks
 * and notes. Attachments are found by matching their md5 attribute against the file list and are
 * extracted into the base directory. Emails pass through an EML file written with GalreNor.Mime
 * and reloaded by Aspose, while the other kinds are mapped field by field. The base directory,
 * extractor and file list must be set before loading, and most failures are swallowed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Aspose.Email;
using Aspose.Email.Calendar;
using Aspose.Email.Mapi;
using SevenZip;
using GalreNor;
namespace Olm
{
    /// <summary>
    /// Keeps the per-archive state (working directory, extractor, folder and file lists) beside the
    /// parse, load and build methods. The parse and build methods work only on their arguments. The
    /// load, attachment-lookup and email conversion methods read the stored directory, extractor
    /// and file list, so those must be set on the instance before they are called.
    /// </summary>
    internal class OlmExtractor
    {
        /// <summary>
        /// Root for every path the class builds by joining strings with a backslash. For example
        /// "out" gives "out\TEMPFILES" for extracted item XML, "out\outputmsg.eml" for the
        /// intermediate email and "out\name" for extracted attachments. A value ending in a
        /// separator produces a doubled backslash in each of those paths.
        /// </summary>
        string baseDirectory;
        /// <summary>
        /// Archive reader used for every extraction: by index in ExtractArchiveEntries and the two
        /// load methods, and by entry name in FindExtractedAttachment. It is never created here, so
        /// SetArchiveExtractor has to run first. Otherwise those calls hit a null reference, which
        /// each of those methods catches, and nothing is extracted.
        /// </summary>
        SevenZipExtractor extractor;
        /// <summary>
        /// The folder list is only stored and handed back by its two accessors in this class.
        /// </summary>
        List<OLMFolderInfo> folderslist;
        /// <summary>
        /// Catalogue of archive entries that FindExtractedAttachment scans to map an attachment's
        /// md5 attribute to an entry name. The load methods pass it in through GetFileInfos, so it
        /// must be filled before messages are loaded. If the list is null, every attachment path
        /// falls back to the base directory.
        /// </summary>
        List<OLMFileInfo> filelist;
        /// <summary>
        /// Setting a new directory does not move or clean files already written under the old one;
        /// later paths are simply built from the new value.
        /// </summary>
        public void SetBaseDirectory(string baseDirectory)
        {
            this.baseDirectory = baseDirectory;
        }

        public string GetBaseDirectory()
        {
            return this.baseDirectory;
        }

        /// <summary>
        /// Only the reference is stored; the extractor is neither opened nor disposed here, so its
        /// lifetime stays with the caller.
        /// </summary>
        public void SetArchiveExtractor(SevenZipExtractor extractor)
        {
            this.extractor = extractor;
        }

        public SevenZipExtractor GetArchiveExtractor()
        {
            return this.extractor;
        }

        public void SetFolderInfos(List<OLMFolderInfo> folderslist)
        {
            this.folderslist = folderslist;
        }

        public List<OLMFolderInfo> GetFolderInfos()
        {
            return this.folderslist;
        }

        /// <summary>
        /// The list reference itself is kept, so entries the caller adds later to the same list are
        /// seen by subsequent attachment lookups.
        /// </summary>
        public void SetFileInfos(List<OLMFileInfo> filelist)
        {
            this.filelist = filelist;
        }

        public List<OLMFileInfo> GetFileInfos()
        {
            return this.filelist;
        }


        /// <summary>
        /// Builds a note from the parsed title and text, passing each through RemoveHTMLTags. A
        /// null argument or empty fields yield a MapiNote with nothing set. Any exception from the
        /// library setters is swallowed, and the partly filled note is still returned.
        /// </summary>
        public Aspose.Email.Mapi.MapiNote BuildMapiNote(NoteInfoData noteInfo)
        {
            Aspose.Email.Mapi.MapiNote mapiNote = new MapiNote();
            if (noteInfo != null)
            {
                try
                {
                    if (!(string.IsNullOrEmpty(noteInfo.OPFNoteCopyTitle)) == true)
                    {
                        mapiNote.Subject = RemoveHTMLTags(noteInfo.OPFNoteCopyTitle);
                    }
                    // The text becomes Body after cleanup, so markers such as "<br />" and "</li>"
                    // turn into line breaks; for example "a<br />b" becomes "a", a CRLF, then "b".
                    if (!(string.IsNullOrEmpty(noteInfo.OPFNoteCopyText)) == true)
                    {
                        mapiNote.Body = RemoveHTMLTags(noteInfo.OPFNoteCopyText);
                    }
                }
                catch { }
            }
            return mapiNote;

        }
        /// <summary>
        /// Maps a parsed task onto a MapiTask inside one try block. If a date string makes
        /// ParseOlmDateTime throw, every later step (subject, body and due date) is skipped. The
        /// task is then returned with only the fields set before the failure.
        /// </summary>
        public Aspose.Email.Mapi.MapiTask BuildMapiTask(TaskInfoData taskInfo)
        {
            Aspose.Email.Mapi.MapiTask mapiTask = new MapiTask();
            if (taskInfo != null)
            {
                try
                {
                    // One reminder string feeds both ReminderTime and StartDate, each parsed
                    // separately, so the task's start equals its reminder moment; no separate
                    // start field from the task data is read here.
                    if (!(string.IsNullOrEmpty(taskInfo.OPFTaskCopyReminderTime)) == true)
                    {
                        mapiTask.ReminderTime = ParseOlmDateTime(taskInfo.OPFTaskCopyReminderTime);
                        mapiTask.StartDate = ParseOlmDateTime(taskInfo.OPFTaskCopyReminderTime);

                    }
                    if (!(string.IsNullOrEmpty(taskInfo.OPFTaskCopyName)) == true)
                    {
                        mapiTask.Subject = RemoveHTMLTags(taskInfo.OPFTaskCopyName);
                    }
                    if (!(string.IsNullOrEmpty(taskInfo.OPFTaskCopyNote)) == true)
                    {
                        mapiTask.Body = RemoveHTMLTags(taskInfo.OPFTaskCopyNote);
                    }
                    // Runs after the formatted note, so when both versions are present the plain
                    // one overwrites Body and wins.
                    if (!(string.IsNullOrEmpty(taskInfo.OPFTaskCopyNotePlain)) == true)
                    {
                        mapiTask.Body = RemoveHTMLTags(taskInfo.OPFTaskCopyNotePlain);
                    }
                    if (!(string.IsNullOrEmpty(taskInfo.OPFTaskCopyDueDateTime)) == true)
                    {
                        mapiTask.DueDate = ParseOlmDateTime(taskInfo.OPFTaskCopyDueDateTime);
                    }
                }
                catch { }
            }
            return mapiTask;

        }
        /// <summary>
        /// Creates a calendar item, first seeding it from embedded ICS text when present and then
        /// overwriting single properties from the parsed fields. The ICS, attendee, organizer and
        /// body blocks each have their own try. The date, reminder, subject and location fields
        /// from EndTime onward share only the outer try, so one failure there drops every field
        /// after it.
        /// </summary>
        public Aspose.Email.Mapi.MapiCalendar GetMapiCalendar(AppointmentInfoData calendarInfo)
        {
            Aspose.Email.Mapi.MapiCalendar mapiCalendar = new MapiCalendar();
            if (calendarInfo != null)
            {
                try
                {
                    // With ICS text the blank calendar made above is replaced by the one converted
                    // from it; without ICS the returned object starts as the plain new
                    // MapiCalendar.
                    if (!(string.IsNullOrEmpty(calendarInfo.OPFCalendarEventGetStartTimeZoneICSData)) == true)
                    {
                        try
                        {
                            // Encoding.ASCII turns every non-ASCII character into '?', so accented
                            // text inside the ICS block is altered before Appointment.Load reads
                            // it.
                            byte[] arrData = Encoding.ASCII.GetBytes(calendarInfo.OPFCalendarEventGetStartTimeZoneICSData);
                            MemoryStream icsStream = new MemoryStream(arrData);
                            Appointment appointment = Appointment.Load(icsStream);
                            MailMessage msg = new MailMessage();
                            // The appointment is wrapped as a request view in a temporary
                            // MailMessage. That message goes through MapiMessage and then
                            // MapiMessageItem, which is the path this code uses to obtain a
                            // calendar object from ICS.
                            msg.AddAlternateView(appointment.RequestApointment());
                            Aspose.Email.Mapi.MapiMessage mapiMsg = Aspose.Email.Mapi.MapiMessage.FromMailMessage(msg);

                            // If the converted item is not a MapiCalendar the cast throws, the
                            // inner catch keeps the blank calendar, and the field mapping below
                            // still runs on it.
                            mapiCalendar = (Aspose.Email.Mapi.MapiCalendar)mapiMsg.ToMapiMessageItem();
                        }
                        catch { }
                    }
                    // Attendees are added only when a list was parsed; ParseAppointmentInfo sets
                    // the list only if the attendee element had child elements.
                    if (calendarInfo.OPFCalendarEventCopyAttendeeList != null)
                    {
                        try
                        {
                            MapiCalendarAttendees mapiAttendees = new MapiCalendarAttendees();
                            foreach (OLMEmailAddress attendee in calendarInfo.OPFCalendarEventCopyAttendeeList)
                            {
                                // Every attendee becomes a To recipient, whatever type the OLM
                                // data recorded for it, using its address and display name as
                                // parsed.
                                mapiAttendees.AppointmentRecipients.Add(attendee.Address, attendee.Name, Aspose.Email.Mapi.MapiRecipientType.MAPI_TO);
                            }
                            // Assigning the freshly built collection replaces any attendees that
                            // the ICS conversion had produced.
                            mapiCalendar.Attendees = mapiAttendees;
                        }
                        catch { }
                    }
                    if (!(string.IsNullOrEmpty(calendarInfo.OPFCalendarEventCopyOrganizer)) == true)
                    {
                        try
                        {
                            // The organizer string serves as both address and display name and is
                            // added as the originator recipient, next to whatever recipients the
                            // ICS conversion already produced.
                            mapiCalendar.Recipients.Add(calendarInfo.OPFCalendarEventCopyOrganizer, calendarInfo.OPFCalendarEventCopyOrganizer, Aspose.Email.Mapi.MapiRecipientType.MAPI_ORIG);
                        }
                        catch { }
                    }
                    if (!(string.IsNullOrEmpty(calendarInfo.OPFCalendarEventCopyDescription)) == true)
                    {

                        try
                        {
                            // The description has line-break markers and entities rewritten by
                            // RemoveHTMLTags but is still declared as HTML body content.
                            mapiCalendar.SetBodyContent(RemoveHTMLTags(calendarInfo.OPFCalendarEventCopyDescription), BodyContentType.Html);
                        }
                        catch { }
                    }
                    if (!(string.IsNullOrEmpty(calendarInfo.OPFCalendarEventCopyDescriptionPlain)) == true)
                    {
                        try
                        {
                            // The plain description is only a fallback: if the HTML branch above
                            // produced BodyHtml, this text is not used.
                            if (mapiCalendar.BodyHtml == null)
                            {
                                mapiCalendar.Body = calendarInfo.OPFCalendarEventCopyDescriptionPlain;
                            }
                        }
                        catch { }
                    }
                    if (!(string.IsNullOrEmpty(calendarInfo.OPFCalendarEventCopyEndTime)) == true)
                    {
                        // Date strings go through ParseOlmDateTime, so an unparsable value throws
                        // into the outer catch and none of the following fields are set.
                        mapiCalendar.EndDate = ParseOlmDateTime(calendarInfo.OPFCalendarEventCopyEndTime);
                    }
                    if (!(string.IsNullOrEmpty(calendarInfo.OPFCalendarEventCopyReminderDelta)) == true)
                    {
                        // The delta must be an integer string after cleanup; "15" gives 15. Text
                        // such as "15m" makes int.Parse throw, which also abandons start time,
                        // reminder text, subject, reminder flag and location.
                        mapiCalendar.ReminderDelta = (int.Parse(RemoveHTMLTags(calendarInfo.OPFCalendarEventCopyReminderDelta)));
                    }
                    if (!(string.IsNullOrEmpty(calendarInfo.OPFCalendarEventCopyStartTime)) == true)
                    {
                        mapiCalendar.StartDate = ParseOlmDateTime(calendarInfo.OPFCalendarEventCopyStartTime);
                    }
                    if (!(string.IsNullOrEmpty(calendarInfo.OPFCalendarEventCopyReminderTime)) == true)
                    {
                        // The reminder time is stored as cleaned text in ReminderFileParameter
                        // rather than parsed into a date.
                        mapiCalendar.ReminderFileParameter = RemoveHTMLTags(calendarInfo.OPFCalendarEventCopyReminderTime);
                    }
                    if (!(string.IsNullOrEmpty(calendarInfo.OPFCalendarEventCopySummary)) == true)
                    {
                        mapiCalendar.Subject = RemoveHTMLTags(calendarInfo.OPFCalendarEventCopySummary);
                    }
                    if (!(string.IsNullOrEmpty(calendarInfo.OPFCalendarEventGetHasReminder)) == true)
                    {
                        // Only the exact cleaned text "True" turns the reminder on; "true", "1" or
                        // any other value turns it off. An absent element leaves whatever the ICS
                        // step or the default provided.
                        if (RemoveHTMLTags(calendarInfo.OPFCalendarEventGetHasReminder) == "True")
                        {
                            mapiCalendar.ReminderSet = true;
                        }
                        else
                        {
                            mapiCalendar.ReminderSet = false;
                        }
                    }
                    if (!(string.IsNullOrEmpty(calendarInfo.OPFCalendarEventCopyLocation)) == true)
                    {
                        mapiCalendar.Location = RemoveHTMLTags(calendarInfo.OPFCalendarEventCopyLocation);
                    }

                }
                catch { }
            }
            return mapiCalendar;

        }
        /// <summary>
        /// Fills a MapiContact field by field from ContactInfoData. Each of the four address lists
        /// is guarded by its own try. The plain assignments and the two date conversions below them
        /// are not guarded, so a malformed birthday or anniversary throws out of this method to the
        /// caller.
        /// </summary>
        public Aspose.Email.Mapi.MapiContact GetMapiContact(ContactInfoData contactInfo)
        {
            Aspose.Email.Mapi.MapiContact mapiContact = new MapiContact();
            if (contactInfo != null)
            {
                // JoinAddressNames works as the emptiness test. A single entry with neither name
                // nor address joins to "" and is skipped. Two such entries join to ";" and pass,
                // after which ToMailAddressCollection decides what is left to use.
                if (contactInfo.OPFContactCopyDefaultEmailAddress != null && !string.IsNullOrEmpty(JoinAddressNames(contactInfo.OPFContactCopyDefaultEmailAddress)) == true)
                {
                    try
                    {
                        // Only the first entry that survives ToMailAddressCollection is used;
                        // further addresses in the same list are not written to the contact.
                        Aspose.Email.MailAddressCollection mailAddreses = ToMailAddressCollection(contactInfo.OPFContactCopyDefaultEmailAddress);
                        if (mailAddreses != null && mailAddreses.Count > 0)
                        {
                            mapiContact.ElectronicAddresses.Email1.DisplayName = mailAddreses[0].DisplayName;
                            mapiContact.ElectronicAddresses.Email1.EmailAddress = mailAddreses[0].Address;
                        }
                    }
                    catch { }
                }
                // The default IM list is written into ElectronicAddresses.DefaultEmailAddress,
                // while the default email list fills Email1 and numbered lists 1 and 2 fill Email2
                // and Email3.
                if (contactInfo.OPFContactCopyDefaultIMAddress != null && !string.IsNullOrEmpty(JoinAddressNames(contactInfo.OPFContactCopyDefaultIMAddress)) == true)
                {
                    try
                    {
                        Aspose.Email.MailAddressCollection mailAddreses = ToMailAddressCollection(contactInfo.OPFContactCopyDefaultIMAddress);
                        if (mailAddreses != null && mailAddreses.Count > 0)
                        {
                            mapiContact.ElectronicAddresses.DefaultEmailAddress.DisplayName = mailAddreses[0].DisplayName;
                            mapiContact.ElectronicAddresses.DefaultEmailAddress.EmailAddress = mailAddreses[0].Address;
                        }
                    }
                    catch { }
                }
                // Like the blocks above, a failure while converting or writing this list is
                // swallowed and leaves Email2 untouched, while processing continues with the next
                // field.
                if (contactInfo.OPFContactCopyEmailAddressList1 != null && !string.IsNullOrEmpty(JoinAddressNames(contactInfo.OPFContactCopyEmailAddressList1)) == true)
                {
                    try
                    {
                        Aspose.Email.MailAddressCollection mailAddreses = ToMailAddressCollection(contactInfo.OPFContactCopyEmailAddressList1);

                        if (mailAddreses != null && mailAddreses.Count > 0)
                        {
                            mapiContact.ElectronicAddresses.Email2.DisplayName = mailAddreses[0].DisplayName;
                            mapiContact.ElectronicAddresses.Email2.EmailAddress = mailAddreses[0].Address;
                        }
                    }
                    catch { }
                }
                if (contactInfo.OPFContactCopyEmailAddressList2 != null && !string.IsNullOrEmpty(JoinAddressNames(contactInfo.OPFContactCopyEmailAddressList2)) == true)
                {
                    try
                    {
                        Aspose.Email.MailAddressCollection mailAddreses = ToMailAddressCollection(contactInfo.OPFContactCopyEmailAddressList2);

                        if (mailAddreses != null && mailAddreses.Count > 0)
                        {
                            mapiContact.ElectronicAddresses.Email3.DisplayName = mailAddreses[0].DisplayName;
                            mapiContact.ElectronicAddresses.Email3.EmailAddress = mailAddreses[0].Address;
                        }
                    }
                    catch { }
                }
                // This date conversion sits outside any try. The empty check keeps a missing value
                // away from ParseOlmDateTime, but a malformed string throws FormatException out of
                // GetMapiContact.
                if (!(string.IsNullOrEmpty(contactInfo.OPFContactCopyAnniversary)) == true)
                {
                    mapiContact.Events.WeddingAnniversary = ParseOlmDateTime(contactInfo.OPFContactCopyAnniversary);
                }
                if (!(string.IsNullOrEmpty(contactInfo.OPFContactCopyAssistantPhone)) == true)
                {
                    // Only the assistant phone and business fax pass through RemoveHTMLTags. Every
                    // other text field below is copied exactly as parsed, so entity text such as
                    // "&amp;" stays as written.
                    mapiContact.Telephones.AssistantTelephoneNumber = RemoveHTMLTags(contactInfo.OPFContactCopyAssistantPhone);
                }
                if (!(string.IsNullOrEmpty(contactInfo.OPFContactCopyBusinessFax)) == true)
                {
                    mapiContact.ElectronicAddresses.BusinessFax.FaxNumber = RemoveHTMLTags(contactInfo.OPFContactCopyBusinessFax);
                }
                if (!(string.IsNullOrEmpty(contactInfo.OPFContactCopyBusinessHomePage)) == true)
                {
                    mapiContact.PersonalInfo.BusinessHomePage = contactInfo.OPFContactCopyBusinessHomePage;
                }
                if (!(string.IsNullOrEmpty(contactInfo.OPFContactCopyBusinessPhone2)) == true)
                {
                    mapiContact.Telephones.Business2TelephoneNumber = contactInfo.OPFContactCopyBusinessPhone2;
                }
                if (!(string.IsNullOrEmpty(contactInfo.OPFContactCopyBirthday)) == true)
                {
                    // Same unguarded conversion as the anniversary: an empty birthday is skipped,
                    // a malformed one throws from here.
                    mapiContact.Events.Birthday = ParseOlmDateTime(contactInfo.OPFContactCopyBirthday);
                }
                if (!(string.IsNullOrEmpty(contactInfo.OPFContactCopyBusinessCity)) == true)
                {
                    mapiContact.PhysicalAddresses.WorkAddress.City = contactInfo.OPFContactCopyBusinessCity;
                }
                if (!(string.IsNullOrEmpty(contactInfo.OPFContactCopyBusinessCompany)) == true)
                {
                    mapiContact.ProfessionalInfo.CompanyName = contactInfo.OPFContactCopyBusinessCompany;
                }
                if (!(string.IsNullOrEmpty(contactInfo.OPFContactCopyBusinessPhone)) == true)
                {
                    mapiContact.Telephones.BusinessTelephoneNumber = contactInfo.OPFContactCopyBusinessPhone;
                }
                if (!(string.IsNullOrEmpty(contactInfo.OPFContactCopyCellPhone)) == true)
                {
                    mapiContact.Telephones.MobileTelephoneNumber = contactInfo.OPFContactCopyCellPhone;
                }
                if (!(string.IsNullOrEmpty(contactInfo.OPFContactCopyBusinessCountry)) == true)
                {
                    mapiContact.PhysicalAddresses.WorkAddress.Country = contactInfo.OPFContactCopyBusinessCountry;
                }
                if (!(string.IsNullOrEmpty(contactInfo.OPFContactCopyBusinessDepartment)) == true)
                {
                    mapiContact.ProfessionalInfo.DepartmentName = contactInfo.OPFContactCopyBusinessDepartment;
                }
                if (!(string.IsNullOrEmpty(contactInfo.OPFContactCopyBusinessOffice)) == true)
                {
                    mapiContact.ProfessionalInfo.OfficeLocation = contactInfo.OPFContactCopyBusinessOffice;
                }
                if (!(string.IsNullOrEmpty(contactInfo.OPFContactCopyBusinessState)) == true)
                {
                    mapiContact.PhysicalAddresses.WorkAddress.StateOrProvince = contactInfo.OPFContactCopyBusinessState;
                }
                if (!(string.IsNullOrEmpty(contactInfo.OPFContactCopyBusinessStreetAddress)) == true)
                {
                    mapiContact.PhysicalAddresses.WorkAddress.Street = contactInfo.OPFContactCopyBusinessStreetAddress;
                }
                if (!(string.IsNullOrEmpty(contactInfo.OPFContactCopyBusinessTitle)) == true)
                {
                    mapiContact.ProfessionalInfo.Title = contactInfo.OPFContactCopyBusinessTitle;
                }
                if (!(string.IsNullOrEmpty(contactInfo.OPFContactCopyBusinessZip)) == true)
                {
                    mapiContact.PhysicalAddresses.WorkAddress.PostalCode = contactInfo.OPFContactCopyBusinessZip;
                }
                if (!(string.IsNullOrEmpty(contactInfo.OPFContactCopyDisplayName)) == true)
                {
                    // Display, given, family and (below) middle names and nickname are copied
                    // verbatim from the parsed text.
                    mapiContact.NameInfo.DisplayName = contactInfo.OPFContactCopyDisplayName;
                }
                if (!(string.IsNullOrEmpty(contactInfo.OPFContactCopyFirstName)) == true)
                {
                    mapiContact.NameInfo.GivenName = contactInfo.OPFContactCopyFirstName;
                }
                if (!(string.IsNullOrEmpty(contactInfo.OPFContactCopyLastName)) == true)
                {
                    mapiContact.NameInfo.Surname = contactInfo.OPFContactCopyLastName;
                }
                if (!(string.IsNullOrEmpty(contactInfo.OPFContactCopyNotes)) == true)
                {
                    mapiContact.Body = contactInfo.OPFContactCopyNotes;
                }
                if (!(string.IsNullOrEmpty(contactInfo.OPFContactCopyNotesPlain)) == true)
                {
                    // Plain notes are applied after the formatted notes, so the plain version wins
                    // when both exist.
                    mapiContact.Body = contactInfo.OPFContactCopyNotesPlain;
                }
                if (!(string.IsNullOrEmpty(contactInfo.OPFContactCopyHomeCity)) == true)
                {
                    mapiContact.PhysicalAddresses.HomeAddress.City = contactInfo.OPFContactCopyHomeCity;
                }
                if (!(string.IsNullOrEmpty(contactInfo.OPFContactCopyHomeState)) == true)
                {
                    mapiContact.PhysicalAddresses.HomeAddress.StateOrProvince = contactInfo.OPFContactCopyHomeState;
                }
                if (!(string.IsNullOrEmpty(contactInfo.OPFContactCopyHomeStreetAddress)) == true)
                {
                    mapiContact.PhysicalAddresses.HomeAddress.Street = contactInfo.OPFContactCopyHomeStreetAddress;
                }
                if (!(string.IsNullOrEmpty(contactInfo.OPFContactCopyHomeZip)) == true)
                {
                    mapiContact.PhysicalAddresses.HomeAddress.PostalCode = contactInfo.OPFContactCopyHomeZip;
                }
                if (!(string.IsNullOrEmpty(contactInfo.OPFContactCopyChildren)) == true)
                {
                    // The whole children text, however many names it lists, is written into the
                    // first slot of Children without being split.
                    mapiContact.PersonalInfo.Children[0] = contactInfo.OPFContactCopyChildren;
                }
                if (!(string.IsNullOrEmpty(contactInfo.OPFContactCopyHomeFax)) == true)
                {
                    mapiContact.ElectronicAddresses.HomeFax.FaxNumber = contactInfo.OPFContactCopyHomeFax;
                }
                if (!(string.IsNullOrEmpty(contactInfo.OPFContactCopyHomePhone)) == true)
                {
                    mapiContact.Telephones.HomeTelephoneNumber = contactInfo.OPFContactCopyHomePhone;
                }
                if (!(string.IsNullOrEmpty(contactInfo.OPFContactCopyHomePhone2)) == true)
                {
                    mapiContact.Telephones.Home2TelephoneNumber = contactInfo.OPFContactCopyHomePhone2;
                }
                if (!(string.IsNullOrEmpty(contactInfo.OPFContactCopyHomeWebPage)) == true)
                {
                    mapiContact.PersonalInfo.PersonalHomePage = contactInfo.OPFContactCopyHomeWebPage;
                }
                if (!(string.IsNullOrEmpty(contactInfo.OPFContactCopyMiddleName)) == true)
                {
                    mapiContact.NameInfo.MiddleName = contactInfo.OPFContactCopyMiddleName;
                }
                if (!(string.IsNullOrEmpty(contactInfo.OPFContactCopyNickName)) == true)
                {
                    mapiContact.NameInfo.Nickname = contactInfo.OPFContactCopyNickName;
                }
                if (!(string.IsNullOrEmpty(contactInfo.OPFContactCopyOtherCity)) == true)
                {
                    mapiContact.PhysicalAddresses.OtherAddress.City = contactInfo.OPFContactCopyOtherCity;
                }
                if (!(string.IsNullOrEmpty(contactInfo.OPFContactCopyOtherCountry)) == true)
                {
                    mapiContact.PhysicalAddresses.OtherAddress.Country = contactInfo.OPFContactCopyOtherCountry;
                }
                if (!(string.IsNullOrEmpty(contactInfo.OPFContactCopyOtherFax)) == true)
                {
                    // The "other" fax and phone values land in PrimaryFax and
                    // CompanyMainTelephoneNumber, while the "other" address parts fill
                    // OtherAddress.
                    mapiContact.ElectronicAddresses.PrimaryFax.FaxNumber = contactInfo.OPFContactCopyOtherFax;
                }
                if (!(string.IsNullOrEmpty(contactInfo.OPFContactCopyOtherPhone)) == true)
                {
                    mapiContact.Telephones.CompanyMainTelephoneNumber = contactInfo.OPFContactCopyOtherPhone;
                }
                if (!(string.IsNullOrEmpty(contactInfo.OPFContactCopyOtherState)) == true)
                {
                    mapiContact.PhysicalAddresses.OtherAddress.StateOrProvince = contactInfo.OPFContactCopyOtherState;

                }
                if (!(string.IsNullOrEmpty(contactInfo.OPFContactCopyOtherStreetAddress)) == true)
                {
                    mapiContact.PhysicalAddresses.OtherAddress.Street = contactInfo.OPFContactCopyOtherStreetAddress;

                }
                if (!(string.IsNullOrEmpty(contactInfo.OPFContactCopyOtherZip)) == true)
                {
                    mapiContact.PhysicalAddresses.OtherAddress.PostalCode = contactInfo.OPFContactCopyOtherZip;

                }
                if (!(string.IsNullOrEmpty(contactInfo.OPFContactCopyPager)) == true)
                {
                    mapiContact.Telephones.PagerTelephoneNumber = contactInfo.OPFContactCopyPager;
                }
                if (!(string.IsNullOrEmpty(contactInfo.OPFContactCopyRadioPhone)) == true)
                {
                    mapiContact.Telephones.RadioTelephoneNumber = contactInfo.OPFContactCopyRadioPhone;
                }
                if (!(string.IsNullOrEmpty(contactInfo.OPFContactCopySetNameSuffix)) == true)
                {
                    mapiContact.NameInfo.Generation = contactInfo.OPFContactCopySetNameSuffix;
                }
                if (!(string.IsNullOrEmpty(contactInfo.OPFContactCopySpousesName)) == true)
                {
                    mapiContact.PersonalInfo.SpouseName = contactInfo.OPFContactCopySpousesName;
                }
                if (!(string.IsNullOrEmpty(contactInfo.OPFContactCopyTitle)) == true)
                {
                    // The contact's title text becomes the display-name prefix, just as the name
                    // suffix above becomes Generation.
                    mapiContact.NameInfo.DisplayNamePrefix = contactInfo.OPFContactCopyTitle;
                }

            }

            return mapiContact;

        }

        /// <summary>
        /// Writes a header-only MIME message (addresses, date, subject) to filepath so that Aspose
        /// can load it. Bodies and attachments are added afterwards by ConvertToMapiMessage. Every
        /// failure is swallowed and filepath is returned regardless, so the return value says
        /// nothing about whether the file was written.
        /// </summary>
        private string convertToEml(string filepath, List<OLMEmailAddress> from, List<OLMEmailAddress> to, List<OLMEmailAddress> BCC, List<OLMEmailAddress> CC, string SendOn, string subject)
        {

            try
            {
                GalreNor.Mime message = new GalreNor.Mime();
                GalreNor.MimeEntity entity = message.MainEntity;
                // Each header list is created empty before it is filled, so a null input list
                // still yields an empty header list.
                entity.From = new GalreNor.AddressList();
                if (from != null)
                {
                    try
                    {
                        // Null entries are skipped one by one, but a throw while adding any
                        // address abandons the rest of that particular list; the other three lists
                        // are still processed.
                        foreach (OLMEmailAddress fromAddress in from)
                        {
                            if (fromAddress != null)
                            {
                                entity.From.Add(new GalreNor.MailboxAddress(fromAddress.Name, fromAddress.Address));
                            }
                        }
                    }
                    catch { }
                }
                entity.To = new GalreNor.AddressList();
                if (to != null)
                {
                    try
                    {
                        foreach (OLMEmailAddress toAddress in to)
                        {
                            if (toAddress != null)
                            {
                                entity.To.Add(new GalreNor.MailboxAddress(toAddress.Name, toAddress.Address));
                            }
                        }
                    }
                    catch { }
                }
                entity.Bcc = new GalreNor.AddressList();
                if (BCC != null)
                {
                    try
                    {
                        foreach (OLMEmailAddress BCCAddress in BCC)
                        {
                            if (BCCAddress != null)
                            {
                                entity.Bcc.Add(new GalreNor.MailboxAddress(BCCAddress.Name, BCCAddress.Address));
                            }
                        }
                    }
                    catch { }
                }
                entity.Cc = new GalreNor.AddressList();
                if (CC != null)
                {
                    try
                    {
                        foreach (OLMEmailAddress CCAddress in CC)
                        {
                            if (CCAddress != null)
                            {
                                entity.Cc.Add(new GalreNor.MailboxAddress(CCAddress.Name, CCAddress.Address));
                            }
                        }
                    }
                    catch { }
                }
                // A null or empty date string leaves the Date header unset, and
                // ConvertToMapiMessage then copies whatever date the loaded message reports.
                if (SendOn != null && SendOn != "")
                {
                    try
                    {
                        // Parsed with the current culture and without the T replacement that
                        // ParseOlmDateTime performs; if parsing fails the Date header is simply
                        // not written.
                        entity.Date = DateTime.Parse(SendOn);
                    }
                    catch { }
                }
                if (subject != null)
                {
                    entity.Subject = subject;
                }
                // Writes to the fixed path chosen by the caller, replacing the intermediate file
                // from any previous conversion.
                message.ToFile(filepath);

            }
            catch
            { }


            return filepath;
        }

        /// <summary>
        /// Deletes a directory's files, optionally recurses into subfolders, then removes the
        /// directory. It returns false only when the directory is absent or an exception escapes
        /// the outer block. Single delete failures are ignored, so true does not mean the directory
        /// is gone. With recursively false and a subfolder present, the final delete fails silently
        /// and true is still returned.
        /// </summary>
        public static bool DeleteDirectoryTree(string rootPath, bool recursively)
        {
            try
            {
                // A missing directory is reported as false, which ConvertToMapiMessage ignores, so
                // the first conversion in a fresh base directory goes on normally.
                if (!Directory.Exists(rootPath))
                {
                    return false;
                }

                // Delete all files within the directory
                try
                {
                    // GetFiles lists only the top level of rootPath; files deeper down are reached
                    // only through the recursive branch below.
                    string[] fileNames = Directory.GetFiles(rootPath);

                    foreach (string fileName in fileNames)
                    {
                        try
                        {
                            File.Delete(fileName);
                        }
                        catch { }
                    }
                }
                catch { }

                // Iterate each directory within the target directory 
                // and call itself to get rid of files/directories buried in the structure.
                if (recursively)
                {
                    try
                    {

                        // Each nested folder is emptied and removed by the same method before the
                        // parent's own removal runs, so the tree is cleared bottom-up.
                        string[] nestedFolderNames = Directory.GetDirectories(rootPath);

                        foreach (string nestedFolderName in nestedFolderNames)
                        {
                            try
                            {
                                DeleteDirectoryTree(nestedFolderName, recursively);
                            }
                            catch { }
                        }
                    }
                    catch { }
                }

                // Finally, delete the folder itself.
                try
                {
                    // Directory.Delete without the recursive flag succeeds only on an empty
                    // directory, which is why the files and subfolders are handled first.
                    Directory.Delete(rootPath);
                }
                catch { }

            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Converts a parsed email into a MapiMessage in five steps: write headers to
        /// outputmsg.eml, load it as a MailMessage, copy in resolved attachments, choose the body,
        /// then convert and stamp class and times. messageInfo.MessageInfo must be non-null, since
        /// only the attachment loop has a catch. Because the file names under the base directory
        /// are fixed, calls sharing one base directory must not overlap.
        /// </summary>
        public MapiMessage ConvertToMapiMessage(OLMMessageInfo messageInfo)
        {
            MapiMessage mapiMessage = new MapiMessage();
            // Fixed name: every call overwrites the previous intermediate file, and the file stays
            // on disk after conversion.
            string _filepath = GetBaseDirectory() + "\\outputmsg.eml";
            // Only header data is passed on, and the received time (not the sent time) becomes the
            // Date header; bodies and attachments are applied to the loaded MailMessage
            // afterwards.
            convertToEml(_filepath, messageInfo.MessageInfo.FromEmailAddress, messageInfo.MessageInfo.ToEmailAddress, messageInfo.MessageInfo.BCCEmailAddress, messageInfo.MessageInfo.CcEmailAddress, messageInfo.MessageInfo.ReceivedTime, messageInfo.MessageInfo.Subject);
            // Load reads the file just written and throws to the caller if nothing exists at that
            // path.
            Aspose.Email.MailMessage msg = Aspose.Email.MailMessage.Load(_filepath);
            string _filepathAttachments = GetBaseDirectory() + "\\Attachments";
            // Clears an Attachments folder under the base directory before processing; the
            // attachment copies made below go directly into the base directory, not into that
            // folder.
            DeleteDirectoryTree(_filepathAttachments, true);
            // Messages with a null or empty attachment list go straight to the body selection.
            if (messageInfo.MessageInfo.EmailAttachments != null && messageInfo.MessageInfo.EmailAttachments.Count > 0)
            {
                int attachmenctcounter = 0;
                foreach (Attachments att in messageInfo.MessageInfo.EmailAttachments)
                {
                    attachmenctcounter++;
                    try
                    {
                        string _name = "";
                        string _md5 = "";
                        string attachmentPath = "";
                        // Attribute names are compared lower-cased, so "AttachName" and "MD5" both
                        // match; a missing attribute leaves its value as "".
                        foreach (NodeAttibute attribute in att.Attachment)
                        {
                            if (attribute.Name.ToLower() == "attachname")
                            {
                                _name = attribute.Value;
                            }
                            else if (attribute.Name.ToLower() == "md5")
                            {
                                _md5 = RemoveHTMLTags(attribute.Value);
                            }
                        }
                        // FindExtractedAttachment returns the base directory itself when no entry
                        // matches. The File.Exists check below is false for a directory, so that
                        // attachment is skipped without an error.
                        attachmentPath = FindExtractedAttachment(_name, _md5, GetFileInfos());
                        if (System.IO.File.Exists(attachmentPath) == true)
                        {
                            // The copy is named after the last segment of the attachment name,
                            // e.g. "docs\report.pdf" becomes baseDirectory\report.pdf. Two
                            // attachments with the same file name target the same path, and the
                            // later copy overwrites the earlier file.
                            string _newfilepath = GetBaseDirectory() + "\\" + Path.GetFileName(_name);
                            // CopyFileContents returns the target path even when copying fails, so
                            // the second File.Exists test decides whether the attachment is added.
                            _newfilepath = CopyFileContents(attachmentPath, _newfilepath);
                            if (System.IO.File.Exists(_newfilepath) == true)
                            {
                                msg.Attachments.Add(new Aspose.Email.Attachment(_newfilepath, _name));
                            }
                        }
                    }
                    catch (Exception exp)
                    {
                        // A failure for one attachment shows the exception text in a modal message
                        // box, which blocks until dismissed, and the loop then continues with the
                        // next attachment.
                        System.Windows.Forms.MessageBox.Show(exp.Message);
                    }
                }
            }
            // HasHTML had tabs and CRLF pairs stripped during parsing, so a pretty-printed "True"
            // still matches here; any other value, including null, falls through to the text
            // branches.
            if (messageInfo.MessageInfo.HasHTML == "True")
            {
                // HTMLBody goes through RemoveHTMLTags, which keeps the markup but decodes
                // entities such as "&lt;", so encoded angle brackets in the source become literal
                // ones inside the HTML.
                msg.HtmlBody = RemoveHTMLTags(messageInfo.MessageInfo.HTMLBody);
            }
            //RTF body 
            else if (messageInfo.MessageInfo.HasRichText == "True")
            {
                // Rich-text messages get the same handling as plain ones: TextBody, cleaned,
                // becomes the plain Body.
                msg.Body = RemoveHTMLTags(messageInfo.MessageInfo.TextBody);
            }

            else
            {
                msg.Body = RemoveHTMLTags(messageInfo.MessageInfo.TextBody);
            }
            mapiMessage = Aspose.Email.Mapi.MapiMessage.FromMailMessage(msg);

            // The standard note message class is set explicitly after conversion. Delivery and
            // submit times both take the MailMessage date, which comes from the received-time
            // header when that header was written.
            mapiMessage.MessageClass = "IPM.Note";
            mapiMessage.DeliveryTime = msg.Date;
            mapiMessage.ClientSubmitTime = msg.Date;

            return mapiMessage;
        }

        /// <summary>
        /// Creates _path when absent; Directory.CreateDirectory also creates any missing parent
        /// folders along the way.
        /// </summary>
        private void CreateFolder(string _path)
        {
            bool exists = System.IO.Directory.Exists(_path);
            if (!exists)
            {
                System.IO.Directory.CreateDirectory(_path);
            }

        }

        /// <summary>
        /// Copies a file by reading it fully into memory and writing it out with one call, creating
        /// or truncating the target. Every error is swallowed and the target path is returned
        /// either way, so callers use File.Exists to learn the outcome.
        /// </summary>
        public string CopyFileContents(string from, string to)
        {
            try
            {
                using (FileStream SourceStream = new FileStream(from, FileMode.Open, FileAccess.Read))
                {
                    try
                    {
                        // The buffer is sized to the whole source length, so memory use during a
                        // copy equals the file size.
                        byte[] buffer = new byte[SourceStream.Length];
                        int totalBytes = (int)SourceStream.Length;
                        int bytesRead = 0;
                        // Read may return fewer bytes than requested, so the offset advances and
                        // the remainder shrinks until all bytes arrive or Read returns 0. Example:
                        // a 10-byte file read as 6 then 4 ends with bytesRead 10 and totalBytes 0.
                        while (totalBytes > 0)
                        {
                            
                            int n = SourceStream.Read(buffer, bytesRead, totalBytes);
                            if (n == 0)
                                break;
                            bytesRead += n;
                            totalBytes -= n;
                        }
                        totalBytes = buffer.Length;
                        // FileMode.Create replaces any existing file at the destination, so the
                        // last copy to a given name wins.
                        using (FileStream DestinationStream = new FileStream(to, FileMode.Create,
                          FileAccess.Write))
                        {
                            DestinationStream.Write(buffer, 0, totalBytes);
                        }
                    }
                    catch { }
                }
            }
            catch { }
            return to;
        }

        
        /// <summary>
        /// Maps an attachment's md5 attribute to an extracted file by comparing it with each
        /// entry's FullFilePath after both lose backslashes and the literal "[content]". The first
        /// matching entry is extracted into the base directory unless a file is already there, and
        /// that path is returned. With no match, a null list or an extraction error, the base
        /// directory itself is returned.
        /// </summary>
        public string FindExtractedAttachment(string attachmentName, string md5value, List<OLMFileInfo> filelist)
        {
            // The result starts as the base directory and is extended only after a successful
            // match and extraction, which is how a miss is signalled to callers.
            string _fullfilepath = GetBaseDirectory();
            try
            {
                foreach (OLMFileInfo _file in filelist)
                {
                    // Example of the comparison: an entry path "Data\x\y[content]" and an md5
                    // value "Dataxy" both reduce to "Dataxy" and therefore match.
                    if (_file.FullFilePath.Replace("\\", "").Replace("[content]", "") == md5value.Replace("\\", "").Replace("[content]", ""))
                    {
                        try
                        {
                            // A directory occupying the target name is removed so the file can be
                            // written there. Directory.Delete without the recursive flag throws if
                            // that directory has content, and the catch then returns the base
                            // directory.
                            if (System.IO.Directory.Exists(_fullfilepath + "\\" +_file.entry.FileName) == true)
                            {
                                System.IO.Directory.Delete(_fullfilepath + "\\" + _file.entry.FileName);
                            }
                            // An already present file is reused, so repeated lookups for the same
                            // entry in one base directory extract it only once.
                            if (System.IO.File.Exists(_fullfilepath + "\\" + _file.entry.FileName) == false)
                            {
                                // Extraction by entry name writes beneath the base directory, and
                                // the path built next assumes the file lands at
                                // baseDirectory\FileName.
                                extractor.ExtractFiles(GetBaseDirectory(), new string[] { _file.entry.FileName });
                            }
                            // The path is extended only after extraction succeeded or the file
                            // already existed; if ExtractFiles throws, the catch breaks out with
                            // the base directory still as the result.
                            _fullfilepath = _fullfilepath + "\\" + _file.entry.FileName;
                            break;
                        }
                        catch (Exception)
                        {
                            break;
                        }

                    }
                }

            }
            catch (Exception)
            {


            }

            return _fullfilepath;
        }

        /// <summary>
        /// Static, so one instance is shared by every OlmExtractor; ParseOlmDateTime assigns its
        /// LongTimePattern on each call.
        /// </summary>
        static DateTimeFormatInfo CurrentDateTime = new DateTimeFormatInfo();

        /// <summary>
        /// Converts an OLM timestamp by replacing every "T" with a space and handing the result to
        /// DateTime.Parse. A value shaped like yyyy-MM-ddTHH:mm:ss becomes yyyy-MM-dd HH:mm:ss
        /// before parsing. Null or empty input returns the current local time instead of failing,
        /// and unparsable text throws FormatException to the caller.
        /// </summary>
        public DateTime ParseOlmDateTime(string dateTimeString)
        {
            if (!string.IsNullOrEmpty(dateTimeString))
            {
                // Every capital T in the string is replaced, not only the date-time separator.
                dateTimeString = dateTimeString.Replace("T", " ");
                CurrentDateTime.LongTimePattern = "HH:mm:ss";
                // No format provider is passed, so day and month order follow the current thread
                // culture.
                return DateTime.Parse(dateTimeString);
            }
            else
            {
                // The build methods in this class check for empty strings before calling, so they
                // never receive this current-time value for a missing date.
                return DateTime.Now;
            }
        }

        /// <summary>
        /// Collects one Attachments object per direct child named exactly "Attachment", each
        /// holding that element's attributes as name/value pairs. Other children are ignored, and
        /// no attribute is interpreted here.
        /// </summary>
        public List<Attachments> ParseAttachments(XElement root)
        {
            List<Attachments> _allattachments = new List<Attachments>();
            foreach (var item in root.Elements())
            {

                string nodename = item.Name.ToString();
                if (nodename == "Attachment")
                {
                    List<NodeAttibute> _attributelist = ParseAttributes(item);
                    Attachments att = new Attachments();
                    att.Attachment = _attributelist;
                    _allattachments.Add(att);
                }
            }
            return _allattachments;
        }

        /// <summary>
        /// Copies every attribute of the element in document order, keeping only the local name so
        /// that a namespace prefix does not affect later comparisons such as the one against
        /// "attachname".
        /// </summary>
        public List<NodeAttibute> ParseAttributes(XElement root)
        {
            List<NodeAttibute> _attributelist = new List<NodeAttibute>();
            foreach (XAttribute item in root.Attributes())
            {
                NodeAttibute nodeAttibute = new NodeAttibute();
                nodeAttibute.Name = item.Name.LocalName;
                nodeAttibute.Value = item.Value;
                _attributelist.Add(nodeAttibute);
            }
            return _attributelist;
        }

        /// <summary>
        /// Builds one OLMEmailAddress for each child named EmailAddress, IMAddress or ReplyTo, in
        /// document order. Each such child adds an entry even when none of its attributes match,
        /// leaving that entry's fields at their defaults. Children with other names are skipped.
        /// </summary>
        public List<OLMEmailAddress> ParseEmailAddresses(XElement root)
        {
            List<OLMEmailAddress> _emaillist = new List<OLMEmailAddress>();
            foreach (var item in root.Elements())
            {
                string nodename = item.Name.ToString();
                // Element names are compared through Name.ToString(), which includes any namespace
                // in braces, so a namespaced element would not match these plain names.
                if (nodename == "EmailAddress")
                {
                    List<NodeAttibute> _attributelist = ParseAttributes(item);
                    OLMEmailAddress _email = new OLMEmailAddress();
                    foreach (NodeAttibute node in _attributelist)
                    {
                        if (node.Name == "OPFContactEmailAddressType")
                        {
                            _email.type = node.Value;
                        }
                        else if (node.Name == "OPFContactEmailAddress")
                        {
                            _email.Address = node.Value;
                        }
                        else if (node.Name == "OPFContactEmailDisplayName")
                        {
                            _email.Name = node.Value;
                        }
                    }
                    _emaillist.Add(_email);
                }
                else if (nodename == "IMAddress")
                {
                    List<NodeAttibute> _attributelist = ParseAttributes(item);
                    OLMEmailAddress _email = new OLMEmailAddress();
                    foreach (NodeAttibute node in _attributelist)
                    {
                        if (node.Name == "OPFContactEmailAddressType")
                        {
                            _email.type = node.Value;
                        }
                        else if (node.Name == "OPFContactEmailAddress")
                        {
                            _email.Address = node.Value;
                        }
                        else if (node.Name == "OPFContactEmailDisplayName")
                        {
                            _email.Name = node.Value;
                        }
                    }
                    _emaillist.Add(_email);
                }
                else if (nodename == "ReplyTo")
                {
                    List<NodeAttibute> _attributelist = ParseAttributes(item);
                    OLMEmailAddress _email = new OLMEmailAddress();
                    foreach (NodeAttibute node in _attributelist)
                    {
                        // For ReplyTo the OPFReplyToName attribute is stored in type and
                        // OPFReplyToDisplayName in Name.
                        if (node.Name == "OPFReplyToName")
                        {
                            _email.type = node.Value;
                        }
                        else if (node.Name == "OPFReplyToEmail")
                        {
                            _email.Address = node.Value;
                        }
                        else if (node.Name == "OPFReplyToDisplayName")
                        {
                            _email.Name = node.Value;
                        }
                    }
                    _emaillist.Add(_email);
                }
            }
            return _emaillist;
        }

        /// <summary>
        /// Copies each recognised child of an email node into EmailInfoData, keyed by exact element
        /// name; unknown names are ignored and a repeated name keeps the last value. Address and
        /// attachment lists are set only when their element has child elements, so an empty list
        /// element leaves the field at its default.
        /// </summary>
        public EmailInfoData ParseEmailInfo(XElement root)
        {
            EmailInfoData _emailInfo = new EmailInfoData();
            foreach (var item in root.Elements())
            {
                string nodename = item.Name.ToString();
                #region all email attributes
                // s holds the element's full text, including text of nested elements, and is read
                // only by the HTML flag case; the rich-text case reloads it from item.Value
                // itself.
                string s = item.Value;
                switch (nodename)
                {
                    case ("OPFMessageCopyAttachmentList"):
                        {
                            if (item.HasElements)
                            {
                                // Attachment entries keep raw attribute pairs; names and md5
                                // values are interpreted later by the load and conversion methods.
                                _emailInfo.EmailAttachments = ParseAttachments(item);
                            }
                            break;
                        }
                    case ("OPFMessageCopyBody"):
                        {
                            // Bodies are stored raw; cleanup through RemoveHTMLTags happens in
                            // ConvertToMapiMessage.
                            _emailInfo.TextBody = item.Value;
                            break;
                        }
                    case ("OPFMessageCopyFromEmailAddress"):
                        {
                            if (item.HasElements)
                            {
                                _emailInfo.FromEmailAddress = ParseEmailAddresses(item);
                            }
                            break;
                        }
                    case ("OPFMessageCopyFlagStatus"):
                        {
                            _emailInfo.FlagStatus = item.Value;
                            break;
                        }
                    case ("OPFMessageCopyHTMLBody"):
                        {
                            _emailInfo.HTMLBody = item.Value;
                            break;
                        }
                    case ("OPFMessageCopyModDate"):
                        {
                            _emailInfo.ModDate = item.Value;
                            break;
                        }
                    case ("OPFMessageCopyReceivedTime"):
                        {
                            _emailInfo.ReceivedTime = item.Value;
                            break;
                        }
                    case ("OPFMessageCopySentTime"):
                        {
                            _emailInfo.SentTime = item.Value;
                            break;
                        }
                    case ("OPFMessageCopyCompletedDateTime"):
                        {
                            _emailInfo.CompletedDateTime = item.Value;
                            break;
                        }
                    case ("OPFMessageCopyDueDateTime"):
                        {
                            _emailInfo.DueDateTime = item.Value;
                            break;
                        }
                    case ("OPFMessageCopyStartDateTime"):
                        {
                            _emailInfo.StartDateTime = item.Value;
                            break;
                        }
                    case ("OPFMessageCopyReminderDateTime"):
                        {
                            _emailInfo.ReminderDateTime = item.Value;
                            break;
                        }
                    case ("OPFMessageCopyReceivedRepresentingName"):
                        {
                            _emailInfo.ReceivedRepresentingName = item.Value;
                            break;
                        }
                    case ("OPFMessageCopySubject"):
                        {
                            _emailInfo.Subject = item.Value;
                            break;
                        }
                    case ("OPFMessageCopyThreadTopic"):
                        {
                            _emailInfo.Topic = item.Value;
                            break;
                        }
                    case ("OPFMessageCopyCCEmailAddress"):
                        {
                            if (item.HasElements)
                            {
                                _emailInfo.CcEmailAddress = ParseEmailAddresses(item);
                            }
                            break;
                        }
                    case ("OPFMessageCopyToEmailAddress"):
                        {
                            if (item.HasElements)
                            {
                                _emailInfo.ToEmailAddress = ParseEmailAddresses(item);
                            }
                            break;
                        }
                    case ("OPFMessageCopyBCCEmailAddress"):
                        {
                            if (item.HasElements)
                            {
                                _emailInfo.BCCEmailAddress = ParseEmailAddresses(item);
                            }
                            break;
                        }
                    case ("OPFMessageCopyReplyToList"):
                        {
                            if (item.HasElements)
                            {
                                _emailInfo.ReplyToAddresses = ParseEmailAddresses(item);
                            }
                            break;
                        }
                    case ("OPFMessageCopySenderAddress"):
                        {
                            if (item.HasElements)
                            {
                                _emailInfo.SenderAddress = ParseEmailAddresses(item);
                            }
                            break;
                        }
                    case ("OPFMessageCopyCalendarAcceptStatus"):
                        {
                            _emailInfo.CalendarAcceptStatus = item.Value;
                            break;
                        }
                    case ("OPFMessageCopyReplyTo"):
                        {
                            _emailInfo.ReplyTo = item.Value;
                            break;
                        }

                    case ("OPFMessageGetHasHTML"):
                        {
                            // Whitespace from pretty-printed XML is stripped so the flag compares
                            // equal to "True", e.g. CRLF, tab, "True", CRLF becomes "True". A lone
                            // LF is not removed by these replacements.
                            s = s.Replace("\t", "");
                            s = s.Replace("\r\n", "");
                            _emailInfo.HasHTML = s;
                            break;
                        }
                    case ("OPFMessageGetHasRichText"):
                        {
                            // The rich-text flag gets the same tab and CRLF stripping as the HTML
                            // flag, after reloading s from the element text.
                            s = item.Value;
                            s = s.Replace("\t", "");
                            s = s.Replace("\r\n", "");
                            _emailInfo.HasRichText = s;
                            break;
                        }
                    case ("OPFMessageGetIsRead"):
                        {
                            _emailInfo.IsRead = item.Value;
                            break;
                        }
                    case ("OPFMessageGetMapiMessageEncoding"):
                        {
                            _emailInfo.Encoding = item.Value;
                            break;
                        }
                    case ("OPFMessageGetPriority"):
                        {
                            _emailInfo.Priority = item.Value;
                            break;
                        }
                    case ("OPFMessageGetWasSent"):
                        {
                            _emailInfo.WasSent = item.Value;
                            break;
                        }
                    case ("OPFMessageIsCalendarMessage"):
                        {
                            _emailInfo.IsCalendarMessage = item.Value;
                            break;
                        }
                    case ("OPFMessageIsMeeting"):
                        {
                            _emailInfo.IsMeeting = item.Value;
                            break;
                        }
                    case ("OPFMessageIsOutgoing"):
                        {
                            _emailInfo.IsOutgoing = item.Value;
                            break;
                        }
                    case ("OPFMessageIsOutgoingMeetingResponse"):
                        {
                            _emailInfo.IsOutgoingMeetingResponse = item.Value;
                            break;
                        }
                }
                #endregion

            }
            return _emailInfo;

        }

        /// <summary>
        /// Copies contact elements into ContactInfoData. Address-list elements go through
        /// ParseEmailAddresses only when they have child elements. Each scalar element is stored as
        /// its text, with "" turned into null so that consumers can treat null and empty alike. A
        /// missing element leaves its field at the default, and a repeated element keeps the last
        /// value.
        /// </summary>
        public ContactInfoData ParseContactInfo(XElement root)
        {
            ContactInfoData _contactInfo = new ContactInfoData();
            foreach (var item in root.Elements())
            {
                #region all contact attributes
                string nodename = item.Name.ToString();
                switch (nodename)
                {
                    // The default email and IM lists parsed here feed Email1 and
                    // DefaultEmailAddress in GetMapiContact.
                    case "OPFContactCopyDefaultEmailAddress":
                        {
                            if (item.HasElements)
                            {
                                _contactInfo.OPFContactCopyDefaultEmailAddress = ParseEmailAddresses(item);
                            }
                            break;
                        }
                    case "OPFContactCopyDefaultIMAddress":
                        {
                            if (item.HasElements)
                            {
                                _contactInfo.OPFContactCopyDefaultIMAddress = ParseEmailAddresses(item);
                            }
                            break;
                        }
                    case "OPFContactCopyEmailAddressList":
                        {
                            if (item.HasElements)
                            {
                                _contactInfo.OPFContactCopyEmailAddressList = ParseEmailAddresses(item);
                            }
                            break;
                        }
                    case "OPFContactCopyEmailAddressList1":
                        {
                            if (item.HasElements)
                            {
                                _contactInfo.OPFContactCopyEmailAddressList1 = ParseEmailAddresses(item);
                            }
                            break;
                        }
                    case "OPFContactCopyEmailAddressList2":
                        {
                            if (item.HasElements)
                            {
                                _contactInfo.OPFContactCopyEmailAddressList2 = ParseEmailAddresses(item);
                            }
                            break;
                        }
                    case "OPFContactCopyIMAddressList":
                        {
                            if (item.HasElements)
                            {
                                _contactInfo.OPFContactCopyIMAddressList = ParseEmailAddresses(item);
                            }
                            break;
                        }
                    case "OPFContactCopyDueDateTime":
                        {
                            // An empty text becomes null; the same two-step pattern repeats for
                            // every scalar contact field below.
                            _contactInfo.OPFContactCopyDueDateTime = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyDueDateTime))
                            {
                                _contactInfo.OPFContactCopyDueDateTime = null;
                            }
                            break;
                        }
                    case "OPFContactCopyStartDateTime":
                        {
                            _contactInfo.OPFContactCopyStartDateTime = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyStartDateTime))
                            {
                                _contactInfo.OPFContactCopyStartDateTime = null;
                            }
                            break;
                        }
                    case "OPFContactCopyAnniversary":
                        {
                            _contactInfo.OPFContactCopyAnniversary = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyAnniversary))
                            {
                                _contactInfo.OPFContactCopyAnniversary = null;
                            }
                            break;
                        }
                    case "OPFContactCopyAssistantPhone":
                        {
                            _contactInfo.OPFContactCopyAssistantPhone = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyAssistantPhone))
                            {
                                _contactInfo.OPFContactCopyAssistantPhone = null;
                            }
                            break;
                        }
                    case "OPFContactCopyAstrologySign":
                        {
                            _contactInfo.OPFContactCopyAstrologySign = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyAstrologySign))
                            {
                                _contactInfo.OPFContactCopyAstrologySign = null;
                            }
                            break;
                        }
                    case "OPFContactCopyBloodType":
                        {
                            _contactInfo.OPFContactCopyBloodType = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyBloodType))
                            {
                                _contactInfo.OPFContactCopyBloodType = null;
                            }
                            break;
                        }
                    case "OPFContactCopyBusinessFax":
                        {
                            _contactInfo.OPFContactCopyBusinessFax = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyBusinessFax))
                            {
                                _contactInfo.OPFContactCopyBusinessFax = null;
                            }
                            break;
                        }
                    case "OPFContactCopyBusinessHomePage":
                        {
                            _contactInfo.OPFContactCopyBusinessHomePage = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyBusinessHomePage))
                            {
                                _contactInfo.OPFContactCopyBusinessHomePage = null;
                            }
                            break;
                        }
                    case "OPFContactCopyBusinessPhone2":
                        {
                            _contactInfo.OPFContactCopyBusinessPhone2 = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyBusinessPhone2))
                            {
                                _contactInfo.OPFContactCopyBusinessPhone2 = null;
                            }
                            break;
                        }
                    case "OPFContactCanDelete":
                        {
                            _contactInfo.OPFContactCanDelete = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCanDelete))
                            {
                                _contactInfo.OPFContactCanDelete = null;
                            }
                            break;
                        }
                    case "OPFContactCanEdit":
                        {
                            _contactInfo.OPFContactCanEdit = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCanEdit))
                            {
                                _contactInfo.OPFContactCanEdit = null;
                            }
                            break;
                        }
                    case "OPFContactCopyAge":
                        {
                            _contactInfo.OPFContactCopyAge = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyAge))
                            {
                                _contactInfo.OPFContactCopyAge = null;
                            }
                            break;
                        }
                    case "OPFContactCopyBirthday":
                        {
                            _contactInfo.OPFContactCopyBirthday = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyBirthday))
                            {
                                _contactInfo.OPFContactCopyBirthday = null;
                            }
                            break;
                        }
                    case "OPFContactCopyBusinessCity":
                        {
                            _contactInfo.OPFContactCopyBusinessCity = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyBusinessCity))
                            {
                                _contactInfo.OPFContactCopyBusinessCity = null;
                            }
                            break;
                        }
                    case "OPFContactCopyBusinessCompany":
                        {
                            _contactInfo.OPFContactCopyBusinessCompany = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyBusinessCompany))
                            {
                                _contactInfo.OPFContactCopyBusinessCompany = null;
                            }
                            break;
                        }
                    case "OPFContactCopyBusinessPhone":
                        {
                            _contactInfo.OPFContactCopyBusinessPhone = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyBusinessPhone))
                            {
                                _contactInfo.OPFContactCopyBusinessPhone = null;
                            }
                            break;
                        }
                    case "OPFContactCopyCellPhone":
                        {
                            _contactInfo.OPFContactCopyCellPhone = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyCellPhone))
                            {
                                _contactInfo.OPFContactCopyCellPhone = null;
                            }
                            break;
                        }
                    case "OPFContactCopyBusinessCountry":
                        {
                            _contactInfo.OPFContactCopyBusinessCountry = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyBusinessCountry))
                            {
                                _contactInfo.OPFContactCopyBusinessCountry = null;
                            }
                            break;
                        }
                    case "OPFContactCopyBusinessDepartment":
                        {
                            _contactInfo.OPFContactCopyBusinessDepartment = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyBusinessDepartment))
                            {
                                _contactInfo.OPFContactCopyBusinessDepartment = null;
                            }
                            break;
                        }
                    case "OPFContactCopyBusinessOffice":
                        {
                            _contactInfo.OPFContactCopyBusinessOffice = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyBusinessOffice))
                            {
                                _contactInfo.OPFContactCopyBusinessOffice = null;
                            }
                            break;
                        }
                    case "OPFContactCopyBusinessState":
                        {
                            _contactInfo.OPFContactCopyBusinessState = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyBusinessState))
                            {
                                _contactInfo.OPFContactCopyBusinessState = null;
                            }
                            break;
                        }
                    case "OPFContactCopyBusinessStreetAddress":
                        {
                            _contactInfo.OPFContactCopyBusinessStreetAddress = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyBusinessStreetAddress))
                            {
                                _contactInfo.OPFContactCopyBusinessStreetAddress = null;
                            }
                            break;
                        }
                    case "OPFContactCopyBusinessTitle":
                        {
                            _contactInfo.OPFContactCopyBusinessTitle = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyBusinessTitle))
                            {
                                _contactInfo.OPFContactCopyBusinessTitle = null;
                            }
                            break;
                        }
                    case "OPFContactCopyBusinessZip":
                        {
                            _contactInfo.OPFContactCopyBusinessZip = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyBusinessZip))
                            {
                                _contactInfo.OPFContactCopyBusinessZip = null;
                            }
                            break;
                        }
                    case "OPFContactCopyContactImage":
                        {
                            _contactInfo.OPFContactCopyContactImage = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyContactImage))
                            {
                                _contactInfo.OPFContactCopyContactImage = null;
                            }
                            break;
                        }
                    case "OPFContactCopyDisplayName":
                        {
                            _contactInfo.OPFContactCopyDisplayName = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyDisplayName))
                            {
                                _contactInfo.OPFContactCopyDisplayName = null;
                            }
                            break;
                        }
                    case "OPFContactCopyFirstName":
                        {
                            _contactInfo.OPFContactCopyFirstName = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyFirstName))
                            {
                                _contactInfo.OPFContactCopyFirstName = null;
                            }
                            break;
                        }
                    case "OPFContactCopyLastName":
                        {
                            _contactInfo.OPFContactCopyLastName = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyLastName))
                            {
                                _contactInfo.OPFContactCopyLastName = null;
                            }
                            break;
                        }
                    case "OPFContactCopyModDate":
                        {
                            _contactInfo.OPFContactCopyModDate = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyModDate))
                            {
                                _contactInfo.OPFContactCopyModDate = null;
                            }
                            break;
                        }
                    case "OPFContactCopyNotes":
                        {
                            _contactInfo.OPFContactCopyNotes = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyNotes))
                            {
                                _contactInfo.OPFContactCopyNotes = null;
                            }
                            break;
                        }
                    case "OPFContactCopyNotesPlain":
                        {
                            _contactInfo.OPFContactCopyNotesPlain = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyNotesPlain))
                            {
                                _contactInfo.OPFContactCopyNotesPlain = null;
                            }
                            break;
                        }
                    case "OPFContactGetFlagStatus":
                        {
                            _contactInfo.OPFContactGetFlagStatus = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactGetFlagStatus))
                            {
                                _contactInfo.OPFContactGetFlagStatus = null;
                            }
                            break;
                        }
                    case "OPFContactIsJapaneseContact":
                        {
                            _contactInfo.OPFContactIsJapaneseContact = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactIsJapaneseContact))
                            {
                                _contactInfo.OPFContactIsJapaneseContact = null;
                            }
                            break;
                        }
                    case "OPFContactType":
                        {
                            _contactInfo.OPFContactType = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactType))
                            {
                                _contactInfo.OPFContactType = null;
                            }
                            break;
                        }
                    case "OPFContactCopyHomeCity":
                        {
                            _contactInfo.OPFContactCopyHomeCity = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyHomeCity))
                            {
                                _contactInfo.OPFContactCopyHomeCity = null;
                            }
                            break;
                        }
                    case "OPFContactCopyHomeCountry":
                        {
                            _contactInfo.OPFContactCopyHomeCountry = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyHomeCountry))
                            {
                                _contactInfo.OPFContactCopyHomeCountry = null;
                            }
                            break;
                        }
                    case "OPFContactCopyHomeState":
                        {
                            _contactInfo.OPFContactCopyHomeState = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyHomeState))
                            {
                                _contactInfo.OPFContactCopyHomeState = null;
                            }
                            break;
                        }
                    case "OPFContactCopyHomeStreetAddress":
                        {
                            _contactInfo.OPFContactCopyHomeStreetAddress = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyHomeStreetAddress))
                            {
                                _contactInfo.OPFContactCopyHomeStreetAddress = null;
                            }
                            break;
                        }
                    case "OPFContactCopyHomeZip":
                        {
                            _contactInfo.OPFContactCopyHomeZip = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyHomeZip))
                            {
                                _contactInfo.OPFContactCopyHomeZip = null;
                            }
                            break;
                        }
                    case "OPFContactCopyChildren":
                        {
                            _contactInfo.OPFContactCopyChildren = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyChildren))
                            {
                                _contactInfo.OPFContactCopyChildren = null;
                            }
                            break;
                        }
                    case "OPFContactCopyCustom1Data":
                        {
                            _contactInfo.OPFContactCopyCustom1Data = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyCustom1Data))
                            {
                                _contactInfo.OPFContactCopyCustom1Data = null;
                            }
                            break;
                        }
                    case "OPFContactCopyCustom2Data":
                        {
                            _contactInfo.OPFContactCopyCustom2Data = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyCustom2Data))
                            {
                                _contactInfo.OPFContactCopyCustom2Data = null;
                            }
                            break;
                        }
                    case "OPFContactCopyCustom3Data":
                        {
                            _contactInfo.OPFContactCopyCustom3Data = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyCustom3Data))
                            {
                                _contactInfo.OPFContactCopyCustom3Data = null;
                            }

                            break;
                        }
                    case "OPFContactCopyCustom4Data":
                        {
                            _contactInfo.OPFContactCopyCustom4Data = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyCustom4Data))
                            {
                                _contactInfo.OPFContactCopyCustom4Data = null;
                            }
                            break;
                        }
                    case "OPFContactCopyCustom5Data":
                        {
                            _contactInfo.OPFContactCopyCustom5Data = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyCustom5Data))
                            {
                                _contactInfo.OPFContactCopyCustom5Data = null;
                            }
                            break;
                        }
                    case "OPFContactCopyCustomDate1":
                        {
                            _contactInfo.OPFContactCopyCustomDate1 = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyCustomDate1))
                            {
                                _contactInfo.OPFContactCopyCustomDate1 = null;
                            }
                            break;
                        }
                    case "OPFContactCopyCustomDate2":
                        {
                            _contactInfo.OPFContactCopyCustomDate2 = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyCustomDate2))
                            {
                                _contactInfo.OPFContactCopyCustomDate2 = null;
                            }
                            break;
                        }
                    case "OPFContactCopyCustomDate3":
                        {
                            _contactInfo.OPFContactCopyCustomDate3 = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyCustomDate3))
                            {
                                _contactInfo.OPFContactCopyCustomDate3 = null;
                            }
                            break;
                        }
                    case "OPFContactCopyCustomPhone1":
                        {
                            _contactInfo.OPFContactCopyCustomPhone1 = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyCustomPhone1))
                            {
                                _contactInfo.OPFContactCopyCustomPhone1 = null;
                            }
                            break;
                        }
                    case "OPFContactCopyCustomPhone2":
                        {
                            _contactInfo.OPFContactCopyCustomPhone2 = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyCustomPhone2))
                            {
                                _contactInfo.OPFContactCopyCustomPhone2 = null;
                            }
                            break;
                        }
                    case "OPFContactCopyCustomPhone3":
                        {
                            _contactInfo.OPFContactCopyCustomPhone3 = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyCustomPhone3))
                            {
                                _contactInfo.OPFContactCopyCustomPhone3 = null;
                            }
                            break;
                        }
                    case "OPFContactCopyCustomPhone4":
                        {
                            _contactInfo.OPFContactCopyCustomPhone4 = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyCustomPhone4))
                            {
                                _contactInfo.OPFContactCopyCustomPhone4 = null;
                            }
                            break;
                        }
                    case "OPFContactCopyFuriganaChildrensNames":
                        {
                            _contactInfo.OPFContactCopyFuriganaChildrensNames = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyFuriganaChildrensNames))
                            {
                                _contactInfo.OPFContactCopyFuriganaChildrensNames = null;
                            }
                            break;
                        }
                    case "OPFContactCopyHomeFax":
                        {
                            _contactInfo.OPFContactCopyHomeFax = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyHomeFax))
                            {
                                _contactInfo.OPFContactCopyHomeFax = null;
                            }
                            break;
                        }
                    case "OPFContactCopyHomePhone":
                        {
                            _contactInfo.OPFContactCopyHomePhone = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyHomePhone))
                            {
                                _contactInfo.OPFContactCopyHomePhone = null;
                            }
                            break;
                        }
                    case "OPFContactCopyHomePhone2":
                        {
                            _contactInfo.OPFContactCopyHomePhone2 = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyHomePhone2))
                            {
                                _contactInfo.OPFContactCopyHomePhone2 = null;
                            }
                            break;
                        }
                    case "OPFContactCopyHomeWebPage":
                        {
                            _contactInfo.OPFContactCopyHomeWebPage = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyHomeWebPage))
                            {
                                _contactInfo.OPFContactCopyHomeWebPage = null;
                            }
                            break;
                        }
                    case "OPFContactCopyInterests":
                        {
                            _contactInfo.OPFContactCopyInterests = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyInterests))
                            {
                                _contactInfo.OPFContactCopyInterests = null;
                            }
                            break;
                        }
                    case "OPFContactCopyMiddleName":
                        {
                            _contactInfo.OPFContactCopyMiddleName = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyMiddleName))
                            {
                                _contactInfo.OPFContactCopyMiddleName = null;
                            }
                            break;
                        }
                    case "OPFContactCopyNickName":
                        {
                            _contactInfo.OPFContactCopyNickName = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyNickName))
                            {
                                _contactInfo.OPFContactCopyNickName = null;
                            }
                            break;
                        }
                    case "OPFContactCopyOtherCity":
                        {
                            _contactInfo.OPFContactCopyOtherCity = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyOtherCity))
                            {
                                _contactInfo.OPFContactCopyOtherCity = null;
                            }
                            break;
                        }
                    case "OPFContactCopyOtherCountry":
                        {
                            _contactInfo.OPFContactCopyOtherCountry = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyOtherCountry))
                            {
                                _contactInfo.OPFContactCopyOtherCountry = null;
                            }
                            break;
                        }
                    case "OPFContactCopyOtherFax":
                        {
                            _contactInfo.OPFContactCopyOtherFax = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyOtherFax))
                            {
                                _contactInfo.OPFContactCopyOtherFax = null;
                            }
                            break;
                        }
                    case "OPFContactCopyOtherPhone":
                        {
                            _contactInfo.OPFContactCopyOtherPhone = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyOtherPhone))
                            {
                                _contactInfo.OPFContactCopyOtherPhone = null;
                            }
                            break;
                        }
                    case "OPFContactCopyOtherState":
                        {
                            _contactInfo.OPFContactCopyOtherState = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyOtherState))
                            {
                                _contactInfo.OPFContactCopyOtherState = null;
                            }
                            break;
                        }
                    case "OPFContactCopyOtherStreetAddress":
                        {
                            _contactInfo.OPFContactCopyOtherStreetAddress = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyOtherStreetAddress))
                            {
                                _contactInfo.OPFContactCopyOtherStreetAddress = null;
                            }
                            break;
                        }
                    case "OPFContactCopyOtherZip":
                        {
                            _contactInfo.OPFContactCopyOtherZip = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyOtherZip))
                            {
                                _contactInfo.OPFContactCopyOtherZip = null;
                            }
                            break;
                        }
                    case "OPFContactCopyPager":
                        {
                            _contactInfo.OPFContactCopyPager = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyPager))
                            {
                                _contactInfo.OPFContactCopyPager = null;
                            }
                            break;
                        }
                    case "OPFContactCopyRadioPhone":
                        {
                            _contactInfo.OPFContactCopyRadioPhone = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyRadioPhone))
                            {
                                _contactInfo.OPFContactCopyRadioPhone = null;
                            }
                            break;
                        }
                    case "OPFContactCopySetNameSuffix":
                        {
                            _contactInfo.OPFContactCopySetNameSuffix = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopySetNameSuffix))
                            {
                                _contactInfo.OPFContactCopySetNameSuffix = null;
                            }
                            break;
                        }
                    case "OPFContactCopySpousesName":
                        {
                            _contactInfo.OPFContactCopySpousesName = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopySpousesName))
                            {
                                _contactInfo.OPFContactCopySpousesName = null;
                            }
                            break;
                        }
                    case "OPFContactCopyTitle":
                        {
                            _contactInfo.OPFContactCopyTitle = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCopyTitle))
                            {
                                _contactInfo.OPFContactCopyTitle = null;
                            }
                            break;
                        }
                    case "OPFContactCustomData5":
                        {
                            _contactInfo.OPFContactCustomData5 = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCustomData5))
                            {
                                _contactInfo.OPFContactCustomData5 = null;
                            }
                            break;
                        }
                    case "OPFContactCustomData6":
                        {
                            _contactInfo.OPFContactCustomData6 = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCustomData6))
                            {
                                _contactInfo.OPFContactCustomData6 = null;
                            }
                            break;
                        }
                    case "OPFContactCustomData7":
                        {
                            _contactInfo.OPFContactCustomData7 = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCustomData7))
                            {
                                _contactInfo.OPFContactCustomData7 = null;
                            }
                            break;
                        }
                    case "OPFContactCustomData8":
                        {
                            _contactInfo.OPFContactCustomData8 = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactCustomData8))
                            {
                                _contactInfo.OPFContactCustomData8 = null;
                            }
                            break;
                        }
                    case "OPFContactMainPhone":
                        {
                            _contactInfo.OPFContactMainPhone = item.Value;
                            if (string.IsNullOrEmpty(_contactInfo.OPFContactMainPhone))
                            {
                                _contactInfo.OPFContactMainPhone = null;
                            }
                            break;
                        }
                }
            }
            #endregion
            return _contactInfo;
        }


        /// <summary>
        /// Follows the contact parser's pattern for appointment elements: the attendee list goes
        /// through ParseEmailAddresses when it has children, and scalars are stored as text with ""
        /// turned into null.
        /// </summary>
        public AppointmentInfoData ParseAppointmentInfo(XElement root)
        {
            AppointmentInfoData _appointmentInfo = new AppointmentInfoData();
            foreach (var item in root.Elements())
            {
                string nodename = item.Name.ToString();
                #region all appointment attributes
                switch (nodename)
                {
                    // This element name is matched only to be ignored; it ends up treated like any
                    // unlisted name.
                    case ("OPFContact_GetFileAsMapping"):
                        {
                            break;
                        }
                    case ("OPFCalendarEventCopyAttendeeList"):
                        {
                            if (item.HasElements)
                            {
                                // Attendees keep whatever EmailAddress, IMAddress or ReplyTo
                                // children the list holds; GetMapiCalendar adds each of them as a
                                // To recipient.
                                _appointmentInfo.OPFCalendarEventCopyAttendeeList = ParseEmailAddresses(item);
                            }
                            break;
                        }
                    case ("OPFCalendarEventCopyOrganizer"):
                        {
                            _appointmentInfo.OPFCalendarEventCopyOrganizer = item.Value;
                            if (string.IsNullOrEmpty(_appointmentInfo.OPFCalendarEventCopyOrganizer))
                            {
                                _appointmentInfo.OPFCalendarEventCopyOrganizer = null;
                            }
                            break;
                        }
                    case ("OPFCalendarEventCopyDescription"):
                        {
                            _appointmentInfo.OPFCalendarEventCopyDescription = item.Value;
                            if (string.IsNullOrEmpty(_appointmentInfo.OPFCalendarEventCopyDescription))
                            {
                                _appointmentInfo.OPFCalendarEventCopyDescription = null;
                            }
                            break;
                        }
                    case ("OPFCalendarEventCopyDescriptionPlain"):
                        {
                            _appointmentInfo.OPFCalendarEventCopyDescriptionPlain = item.Value;
                            if (string.IsNullOrEmpty(_appointmentInfo.OPFCalendarEventCopyDescriptionPlain))
                            {
                                _appointmentInfo.OPFCalendarEventCopyDescriptionPlain = null;
                            }
                            break;
                        }
                    case ("InvitationsHaveBeenSent"):
                        {
                            _appointmentInfo.InvitationsHaveBeenSent = item.Value;
                            if (string.IsNullOrEmpty(_appointmentInfo.InvitationsHaveBeenSent))
                            {
                                _appointmentInfo.InvitationsHaveBeenSent = null;
                            }
                            break;
                        }
                    case ("OPFCalendarEventAllowNewTimeProposal"):
                        {
                            _appointmentInfo.OPFCalendarEventAllowNewTimeProposal = item.Value;
                            if (string.IsNullOrEmpty(_appointmentInfo.OPFCalendarEventAllowNewTimeProposal))
                            {
                                _appointmentInfo.OPFCalendarEventAllowNewTimeProposal = null;
                            }
                            break;
                        }
                    case ("OPFCalendarEventCopyDismissTime"):
                        {
                            _appointmentInfo.OPFCalendarEventCopyDismissTime = item.Value;
                            if (string.IsNullOrEmpty(_appointmentInfo.OPFCalendarEventCopyDismissTime))
                            {
                                _appointmentInfo.OPFCalendarEventCopyDismissTime = null;
                            }
                            break;
                        }
                    case ("OPFCalendarEventCopyEndTime"):
                        {
                            _appointmentInfo.OPFCalendarEventCopyEndTime = item.Value;
                            if (string.IsNullOrEmpty(_appointmentInfo.OPFCalendarEventCopyEndTime))
                            {
                                _appointmentInfo.OPFCalendarEventCopyEndTime = null;
                            }
                            break;
                        }
                    case ("OPFCalendarEventCopyEndTimeZone"):
                        {
                            _appointmentInfo.OPFCalendarEventCopyEndTimeZone = item.Value;
                            if (string.IsNullOrEmpty(_appointmentInfo.OPFCalendarEventCopyEndTimeZone))
                            {
                                _appointmentInfo.OPFCalendarEventCopyEndTimeZone = null;
                            }
                            break;
                        }
                    case ("OPFCalendarEventCopyFreeBusyStatus"):
                        {
                            _appointmentInfo.OPFCalendarEventCopyFreeBusyStatus = item.Value;
                            if (string.IsNullOrEmpty(_appointmentInfo.OPFCalendarEventCopyFreeBusyStatus))
                            {
                                _appointmentInfo.OPFCalendarEventCopyFreeBusyStatus = null;
                            }
                            break;
                        }
                    case ("OPFCalendarEventCopyModDate"):
                        {
                            _appointmentInfo.OPFCalendarEventCopyModDate = item.Value;
                            if (string.IsNullOrEmpty(_appointmentInfo.OPFCalendarEventCopyModDate))
                            {
                                _appointmentInfo.OPFCalendarEventCopyModDate = null;
                            }
                            break;
                        }
                    case ("OPFCalendarEventCopyReminderDelta"):
                        {
                            _appointmentInfo.OPFCalendarEventCopyReminderDelta = item.Value;
                            if (string.IsNullOrEmpty(_appointmentInfo.OPFCalendarEventCopyReminderDelta))
                            {
                                _appointmentInfo.OPFCalendarEventCopyReminderDelta = null;
                            }
                            break;
                        }
                    case ("OPFCalendarEventCopyStartTime"):
                        {
                            _appointmentInfo.OPFCalendarEventCopyStartTime = item.Value;
                            if (string.IsNullOrEmpty(_appointmentInfo.OPFCalendarEventCopyStartTime))
                            {
                                _appointmentInfo.OPFCalendarEventCopyStartTime = null;
                            }
                            break;
                        }
                    case ("OPFCalendarEventCopyReminderTime"):
                        {
                            _appointmentInfo.OPFCalendarEventCopyReminderTime = item.Value;
                            if (string.IsNullOrEmpty(_appointmentInfo.OPFCalendarEventCopyReminderTime))
                            {
                                _appointmentInfo.OPFCalendarEventCopyReminderTime = null;
                            }
                            break;
                        }
                    case ("OPFCalendarEventCopySummary"):
                        {
                            _appointmentInfo.OPFCalendarEventCopySummary = item.Value;
                            if (string.IsNullOrEmpty(_appointmentInfo.OPFCalendarEventCopySummary))
                            {
                                _appointmentInfo.OPFCalendarEventCopySummary = null;
                            }
                            break;
                        }
                    case ("OPFCalendarEventCopyTravelTime"):
                        {
                            _appointmentInfo.OPFCalendarEventCopyTravelTime = item.Value;
                            if (string.IsNullOrEmpty(_appointmentInfo.OPFCalendarEventCopyTravelTime))
                            {
                                _appointmentInfo.OPFCalendarEventCopyTravelTime = null;
                            }
                            break;
                        }
                    case ("OPFCalendarEventCopyUUID"):
                        {
                            _appointmentInfo.OPFCalendarEventCopyUUID = item.Value;
                            if (string.IsNullOrEmpty(_appointmentInfo.OPFCalendarEventCopyUUID))
                            {
                                _appointmentInfo.OPFCalendarEventCopyUUID = null;
                            }
                            break;
                        }
                    case ("OPFCalendarEventGetAcceptStatus"):
                        {
                            _appointmentInfo.OPFCalendarEventGetAcceptStatus = item.Value;
                            if (string.IsNullOrEmpty(_appointmentInfo.OPFCalendarEventGetAcceptStatus))
                            {
                                _appointmentInfo.OPFCalendarEventGetAcceptStatus = null;
                            }
                            break;
                        }
                    case ("OPFCalendarEventGetEndTimeZoneSetToDefault"):
                        {
                            _appointmentInfo.OPFCalendarEventGetEndTimeZoneSetToDefault = item.Value;
                            if (string.IsNullOrEmpty(_appointmentInfo.OPFCalendarEventGetEndTimeZoneSetToDefault))
                            {
                                _appointmentInfo.OPFCalendarEventGetEndTimeZoneSetToDefault = null;
                            }
                            break;
                        }
                    case ("OPFCalendarEventGetHasReminder"):
                        {
                            _appointmentInfo.OPFCalendarEventGetHasReminder = item.Value;
                            if (string.IsNullOrEmpty(_appointmentInfo.OPFCalendarEventGetHasReminder))
                            {
                                _appointmentInfo.OPFCalendarEventGetHasReminder = null;
                            }
                            break;
                        }
                    case ("OPFCalendarEventGetIsAllDayEvent"):
                        {
                            _appointmentInfo.OPFCalendarEventGetIsAllDayEvent = item.Value;
                            if (string.IsNullOrEmpty(_appointmentInfo.OPFCalendarEventGetIsAllDayEvent))
                            {
                                _appointmentInfo.OPFCalendarEventGetIsAllDayEvent = null;
                            }
                            break;
                        }
                    case ("OPFCalendarEventGetIsPrivate"):
                        {
                            _appointmentInfo.OPFCalendarEventGetIsPrivate = item.Value;
                            if (string.IsNullOrEmpty(_appointmentInfo.OPFCalendarEventGetIsPrivate))
                            {
                                _appointmentInfo.OPFCalendarEventGetIsPrivate = null;
                            }
                            break;
                        }
                    case ("OPFCalendarEventGetStartTimeZoneICSData"):
                        {
                            // The ICS text stored here is what GetMapiCalendar encodes as ASCII
                            // and loads as an appointment before applying the other fields.
                            _appointmentInfo.OPFCalendarEventGetStartTimeZoneICSData = item.Value;
                            if (string.IsNullOrEmpty(_appointmentInfo.OPFCalendarEventGetStartTimeZoneICSData))
                            {
                                _appointmentInfo.OPFCalendarEventGetStartTimeZoneICSData = null;
                            }
                            break;
                        }
                    case ("OPFCalendarEventGetStartTimeZoneSetToDefault"):
                        {
                            _appointmentInfo.OPFCalendarEventGetStartTimeZoneSetToDefault = item.Value;
                            if (string.IsNullOrEmpty(_appointmentInfo.OPFCalendarEventGetStartTimeZoneSetToDefault))
                            {
                                _appointmentInfo.OPFCalendarEventGetStartTimeZoneSetToDefault = null;
                            }
                            break;
                        }
                    case ("OPFCalendarEventIsRecurring"):
                        {
                            _appointmentInfo.OPFCalendarEventIsRecurring = item.Value;
                            if (string.IsNullOrEmpty(_appointmentInfo.OPFCalendarEventIsRecurring))
                            {
                                _appointmentInfo.OPFCalendarEventIsRecurring = null;
                            }
                            break;
                        }
                    case ("OPFCalendarEventSetIsOwner"):
                        {
                            _appointmentInfo.OPFCalendarEventSetIsOwner = item.Value;
                            if (string.IsNullOrEmpty(_appointmentInfo.OPFCalendarEventSetIsOwner))
                            {
                                _appointmentInfo.OPFCalendarEventSetIsOwner = null;
                            }
                            break;
                        }
                    case ("OPFCalendarEventCopyLocation"):
                        {
                            _appointmentInfo.OPFCalendarEventCopyLocation = item.Value;
                            if (string.IsNullOrEmpty(_appointmentInfo.OPFCalendarEventCopyLocation))
                            {
                                _appointmentInfo.OPFCalendarEventCopyLocation = null;
                            }
                            break;
                        }
                    case ("OPFCalendarEventCopyStartTimeZone"):
                        {
                            _appointmentInfo.OPFCalendarEventCopyStartTimeZone = item.Value;
                            if (string.IsNullOrEmpty(_appointmentInfo.OPFCalendarEventCopyStartTimeZone))
                            {
                                _appointmentInfo.OPFCalendarEventCopyStartTimeZone = null;
                            }
                            break;
                        }
                    case ("OPFCalendarEventCopyOriginalReminderTime"):
                        {
                            _appointmentInfo.OPFCalendarEventCopyOriginalReminderTime = item.Value;
                            if (string.IsNullOrEmpty(_appointmentInfo.OPFCalendarEventCopyOriginalReminderTime))
                            {
                                _appointmentInfo.OPFCalendarEventCopyOriginalReminderTime = null;
                            }
                            break;
                        }
                    case ("OPFCalendarEventCopyRecurrence"):
                        {
                            _appointmentInfo.OPFCalendarEventCopyRecurrence = item.Value;
                            if (string.IsNullOrEmpty(_appointmentInfo.OPFCalendarEventCopyRecurrence))
                            {
                                _appointmentInfo.OPFCalendarEventCopyRecurrence = null;
                            }
                            break;
                        }
                }
            }
            #endregion
            return _appointmentInfo;
        }

        /// <summary>
        /// Copies the eight recognised task elements into TaskInfoData as text, with "" turned into
        /// null; BuildMapiTask parses the date strings later.
        /// </summary>
        public TaskInfoData ParseTaskInfo(XElement root)
        {
            TaskInfoData _taskInfo = new TaskInfoData();
            foreach (var item in root.Elements())
            {
                string nodename = item.Name.ToString();
                #region all task attributes
                switch (nodename)
                {
                    case ("OPFTaskCopyReminderTime"):
                        {
                            // The reminder time later sets both the reminder and the start date of
                            // the built task.
                            _taskInfo.OPFTaskCopyReminderTime = item.Value;
                            if (string.IsNullOrEmpty(_taskInfo.OPFTaskCopyReminderTime))
                            {
                                _taskInfo.OPFTaskCopyReminderTime = null;
                            }
                            break;
                        }
                    case ("OPFTaskCopyCompletedDateTime"):
                        {
                            _taskInfo.OPFTaskCopyCompletedDateTime = item.Value;
                            if (string.IsNullOrEmpty(_taskInfo.OPFTaskCopyCompletedDateTime))
                            {
                                _taskInfo.OPFTaskCopyCompletedDateTime = null;
                            }
                            break;
                        }
                    case ("OPFTaskCopyModDate"):
                        {
                            _taskInfo.OPFTaskCopyModDate = item.Value;
                            if (string.IsNullOrEmpty(_taskInfo.OPFTaskCopyModDate))
                            {
                                _taskInfo.OPFTaskCopyModDate = null;
                            }
                            break;
                        }
                    case ("OPFTaskCopyName"):
                        {
                            _taskInfo.OPFTaskCopyName = item.Value;
                            if (string.IsNullOrEmpty(_taskInfo.OPFTaskCopyName))
                            {
                                _taskInfo.OPFTaskCopyName = null;
                            }
                            break;
                        }
                    case ("OPFTaskCopyNote"):
                        {
                            _taskInfo.OPFTaskCopyNote = item.Value;
                            if (string.IsNullOrEmpty(_taskInfo.OPFTaskCopyNote))
                            {
                                _taskInfo.OPFTaskCopyNote = null;
                            }
                            break;
                        }
                    case ("OPFTaskCopyNotePlain"):
                        {
                            _taskInfo.OPFTaskCopyNotePlain = item.Value;
                            if (string.IsNullOrEmpty(_taskInfo.OPFTaskCopyNotePlain))
                            {
                                _taskInfo.OPFTaskCopyNotePlain = null;
                            }
                            break;
                        }
                    case ("OPFTaskGetPriority"):
                        {
                            _taskInfo.OPFTaskGetPriority = item.Value;
                            if (string.IsNullOrEmpty(_taskInfo.OPFTaskGetPriority))
                            {
                                _taskInfo.OPFTaskGetPriority = null;
                            }
                            break;
                        }
                    case ("OPFTaskCopyDueDateTime"):
                        {
                            _taskInfo.OPFTaskCopyDueDateTime = item.Value;
                            if (string.IsNullOrEmpty(_taskInfo.OPFTaskCopyDueDateTime))
                            {
                                _taskInfo.OPFTaskCopyDueDateTime = null;
                            }
                            break;
                        }
                }
            }
            #endregion
            return _taskInfo;
        }


        /// <summary>
        /// Copies the four note elements as text with "" turned into null; BuildMapiNote reads the
        /// title and text from the result.
        /// </summary>
        public NoteInfoData ParseNoteInfo(XElement root)
        {
            NoteInfoData _noteInfo = new NoteInfoData();
            foreach (var item in root.Elements())
            {
                string nodename = item.Name.ToString();
                #region all note attributes
                switch (nodename)
                {
                    case ("OPFNoteCopyCreationDate"):
                        {
                            _noteInfo.OPFNoteCopyCreationDate = item.Value;
                            if (string.IsNullOrEmpty(_noteInfo.OPFNoteCopyCreationDate))
                            {
                                _noteInfo.OPFNoteCopyCreationDate = null;
                            }
                            break;
                        }
                    case ("OPFNoteCopyModDate"):
                        {
                            _noteInfo.OPFNoteCopyModDate = item.Value;
                            if (string.IsNullOrEmpty(_noteInfo.OPFNoteCopyModDate))
                            {
                                _noteInfo.OPFNoteCopyModDate = null;
                            }
                            break;
                        }
                    case ("OPFNoteCopyText"):
                        {
                            _noteInfo.OPFNoteCopyText = item.Value;
                            if (string.IsNullOrEmpty(_noteInfo.OPFNoteCopyText))
                            {
                                _noteInfo.OPFNoteCopyText = null;
                            }
                            break;
                        }
                    case ("OPFNoteCopyTitle"):
                        {
                            _noteInfo.OPFNoteCopyTitle = item.Value;
                            if (string.IsNullOrEmpty(_noteInfo.OPFNoteCopyTitle))
                            {
                                _noteInfo.OPFNoteCopyTitle = null;
                            }
                            break;
                        }
                }
            }
            #endregion
            return _noteInfo;
        }


        /// <summary>
        /// Joins a list into "Name(Address)" pieces separated by semicolons. For example {Name "N",
        /// Address "A"} gives "N(A)", {Address "A"} gives "A(A)" and {Name "N"} gives "N". A null
        /// list returns "", and every entry must be non-null.
        /// </summary>
        public string JoinAddressNames(List<OLMEmailAddress> addresslist)
        {
            string address = "";
            List<string> emailList = new List<string>();
            if (addresslist != null)
            {
                foreach (OLMEmailAddress item in addresslist)
                {
                    string _emailaddress = "";
                    // The name is preferred for the first part; the address, when present, is
                    // appended in parentheses.
                    if (string.IsNullOrEmpty(item.Name) == false)
                    {
                        _emailaddress = _emailaddress + item.Name;
                    }
                    else if (string.IsNullOrEmpty(item.Address) == false)
                    {
                        _emailaddress = _emailaddress + item.Address;

                    }
                    if (string.IsNullOrEmpty(item.Address) == false)
                    {
                        _emailaddress = _emailaddress + "(" + item.Address + ")";
                    }
                    emailList.Add(_emailaddress);
                }
                // Entries with neither name nor address still add an empty piece, so two of them
                // produce ";".
                address = String.Join(";", emailList.ToArray());

            }
            return address;
        }

        /// <summary>
        /// Rewrites a fixed set of sequences rather than parsing markup. It normalises line breaks,
        /// turns tabs into spaces, drops "&lt;li&gt;", turns "&lt;/li&gt;" into CRLF and decodes
        /// six entities. Any other tag passes through unchanged, and null or empty input returns ""
        /// so callers can assign the result directly.
        /// </summary>
        public string RemoveHTMLTags(string returntext)
        {
            if (!string.IsNullOrEmpty(returntext))
            {
                // Line endings are first funnelled through "<br />" and then back to CRLF, which
                // also converts a lone CR and any literal "<br />". For example "a", CR, "b<br
                // />c" becomes "a", CRLF, "b", CRLF, "c", while a lone LF is left as it is.
                returntext = returntext.Replace("\r\n", "<br />");
                returntext = returntext.Replace("\r", "<br />");
                returntext = returntext.Replace("\t", " ");
                returntext = returntext.Replace("<br />", "\r\n");
                returntext = returntext.Replace("<li>", "");
                returntext = returntext.Replace("</li>", "\r\n");
                returntext = returntext.Replace("&quot;", "\"");
                // Because "&amp;" is decoded before "&lt;" and "&gt;", the text "&amp;lt;" ends up
                // as "<".
                returntext = returntext.Replace("&amp;", "&");
                returntext = returntext.Replace("&lt;", "<");
                returntext = returntext.Replace("&gt;", ">");
                // "&#crlf;" is decoded to CRLF alongside the standard entities.
                returntext = returntext.Replace("&#crlf;", "\r\n");
                returntext = returntext.Replace("&nbsp;", " ");
            }
            else
            {
                returntext = "";
            }
            return returntext;
        }
        /// <summary>
        /// Builds an Aspose MailAddressCollection, using "" for a missing name or address. An entry
        /// whose MailAddress construction or Add throws is skipped silently, so index 0 of the
        /// result is the first accepted entry rather than necessarily the first in the list. A null
        /// list gives an empty collection.
        /// </summary>
        public MailAddressCollection ToMailAddressCollection(List<OLMEmailAddress> addresslist)
        {
            MailAddressCollection address = new MailAddressCollection();
            if (addresslist != null)
            {
                foreach (OLMEmailAddress obj in addresslist)
                {
                    try
                    {
                        string _displayName = "";
                        string _emailaddress = "";
                        if (string.IsNullOrEmpty(obj.Name) == false)
                        {
                            _displayName = obj.Name;
                        }
                        if (string.IsNullOrEmpty(obj.Address) == false)
                        {
                            _emailaddress = obj.Address;
                        }
                        // MailAddress receives the address first and the display name second; an
                        // empty address string is passed through and left to the constructor to
                        // accept or reject.
                        Aspose.Email.MailAddress item = new MailAddress(_emailaddress, _displayName);
                        address.Add(item);
                    }
                    catch { }
                }
            }
            return address;
        }

        /// <summary>
        /// Deletes a directory tree without catching anything. Only the top directory's attributes
        /// are reset to Normal, each file is deleted, subfolders are handled by recursion, and
        /// Delete(true) removes the rest. Any exception, such as from a read-only file, propagates
        /// to the caller partway through and leaves the tree partly removed.
        /// </summary>
        public void ForceDeleteDirectory(DirectoryInfo target_dir)
        {
            // Set all attributes to normal
            target_dir.Attributes = FileAttributes.Normal;

            // Get all files
            FileInfo[] files = target_dir.GetFiles();
            foreach (FileInfo file in files)
            {
                file.Delete();
            }

            // Get all folders
            DirectoryInfo[] dirs = target_dir.GetDirectories();
            foreach (DirectoryInfo dir in dirs)
            {
                // Just recursively call this method
                ForceDeleteDirectory(dir);
            }

            target_dir.Delete(true);
        }
        /// <summary>
        /// Extracts a batch of archive entries into baseDirectory\TEMPFILES with one call,
        /// selecting them by index. The folder is created first, and extraction errors are
        /// swallowed. A null list throws before the try is reached.
        /// </summary>
        public void ExtractArchiveEntries(List<ArchiveFileInfo> messagestoextract)
        {
            String destFilePath = GetBaseDirectory() + "\\" + "TEMPFILES";
            // CreateDirectory does nothing when the folder already exists, so it can run on every
            // call without a check.
            System.IO.Directory.CreateDirectory(destFilePath);
            List<int> _intlist = new List<int>();

            foreach (ArchiveFileInfo Item in messagestoextract)
            {
                // Only each entry's Index is used; names in the list play no part in selecting
                // what is extracted.
                _intlist.Add(Item.Index);
            }
            try
            {
                extractor.ExtractFiles(destFilePath, _intlist.ToArray());
            }
            catch { }
        }
        /// <summary>
        /// Loads one item XML from the archive into OLMMessageInfo, locating the extracted file by
        /// the caller-supplied name rather than the entry's own FileName. A null name skips loading
        /// and returns a fresh OLMMessageInfo. After parsing, each email attachment gets FullPath
        /// and attachmentName set, which extracts the attachment files into the base directory as a
        /// side effect.
        /// </summary>
        public OLMMessageInfo LoadMessageFromArchiveFile(ArchiveFileInfo _messagestoextract, string _thisfilename)
        {
            OLMMessageInfo messageInfo = new OLMMessageInfo();
            string input;
            if (_thisfilename != null)
            {
                try
                {
                    // This is the same TEMPFILES folder ExtractArchiveEntries fills, so items
                    // extracted there beforehand are found without extracting again when the names
                    // agree.
                    String destFilePath = GetBaseDirectory() + "\\" + "TEMPFILES";
                    System.IO.Directory.CreateDirectory(destFilePath);
                    string newfilename = destFilePath + "\\" + _thisfilename;
                    // The extracted file acts as a cache: if it is already present, extraction is
                    // skipped and the existing copy, possibly sanitised by an earlier load, is
                    // read.
                    if (System.IO.File.Exists(newfilename) == false)
                    {
                        try
                        {
                            extractor.ExtractFiles(destFilePath, _messagestoextract.Index);
                        }
                        catch { }
                    }
                    // Checked again because extraction failures above are swallowed; if the file
                    // is still absent nothing is parsed and the fresh result flows on to
                    // attachment resolution.
                    if (System.IO.File.Exists(newfilename) == true)
                    {
                        // The reader is closed before WriteAllText opens the same path for
                        // writing, since an open reader would block that write.
                        StreamReader sr = new StreamReader(newfilename);
                        input = sr.ReadToEnd();
                        // Sanitising must happen before XmlReader sees the text, because control
                        // characters such as U+0001 are not allowed in XML 1.0 and would make
                        // XDocument.Load throw.
                        input = SanitizeXmlText(input);
                        sr.Close();
                        // The cleaned text replaces the extracted file, so a later load of the
                        // same entry reads the sanitised version.
                        System.IO.File.WriteAllText(newfilename, input);
                        XmlReader reader = XmlReader.Create(new StringReader(input));
                        XDocument recieve = XDocument.Load(reader);
                        messageInfo = ParseOlmMessage(recieve.Root);
                    }
                }
                catch (Exception exp)
                {
                    // A failure while reading or parsing shows a modal message box and leaves
                    // messageInfo as the fresh object created above.
                    System.Windows.Forms.MessageBox.Show(exp.Message);
                }
            }
            int attcounter = 0;
            try
            {
                // Any exception from this enumeration, including one from an item that carries no
                // email data, is absorbed by the outer empty catch and the result is returned as
                // parsed.
                foreach (Attachments att in messageInfo.MessageInfo.EmailAttachments)
                {
                    attcounter++;
                    try
                    {
                        string name = "";
                        string md = "";
                        foreach (NodeAttibute attribute in att.Attachment)
                        {
                            if (attribute.Name.ToLower() == "attachname")
                            {
                                name = attribute.Value;
                            }
                            else if (attribute.Name.ToLower() == "md5")
                            {
                                md = RemoveHTMLTags(attribute.Value);
                            }
                        }
                        // Resolving the path here extracts each matched attachment immediately, so
                        // a later ConvertToMapiMessage finds the file already on disk and skips
                        // extraction.
                        att.FullPath = FindExtractedAttachment(name, md, GetFileInfos());
                        att.attachmentName = name;
                    }
                    catch (Exception exp)
                    {
                        System.Windows.Forms.MessageBox.Show(exp.Message);
                    }

                }
            }
            catch { }
            return messageInfo;
        }

        /// <summary>
        /// Runs the same load, sanitise, parse and attachment-resolution sequence as
        /// LoadMessageFromArchiveFile, but takes the temp file name from the entry's own FileName.
        /// It has no null-name shortcut, and a null entry is caught by the surrounding try and
        /// reported in a message box.
        /// </summary>
        public OLMMessageInfo LoadMessageFromArchive(ArchiveFileInfo _messagestoextract)
        {
            OLMMessageInfo messageInfo = new OLMMessageInfo();
            string input, thisfilename;
            try
            {
                thisfilename = _messagestoextract.FileName;
                String destFilePath = GetBaseDirectory() + "\\" + "TEMPFILES";
                System.IO.Directory.CreateDirectory(destFilePath);
                // For an entry name containing folders, such as "A\B.xml", the lookup path becomes
                // TEMPFILES\A\B.xml.
                string newfilename = destFilePath + "\\" + thisfilename;
                if (System.IO.File.Exists(newfilename) == false)
                {
                    try
                    {
                        extractor.ExtractFiles(destFilePath, _messagestoextract.Index);
                    }
                    catch { }
                }
                if (System.IO.File.Exists(newfilename) == true)
                {
                    StreamReader sr = new StreamReader(newfilename);
                    input = sr.ReadToEnd();
                    input = SanitizeXmlText(input);
                    sr.Close();

                    System.IO.File.WriteAllText(newfilename, input);
                    XmlReader reader = XmlReader.Create(new StringReader(input));
                    XDocument recieve = XDocument.Load(reader);
                    messageInfo = ParseOlmMessage(recieve.Root);

                }
            }
            catch (Exception exp)
            {
                System.Windows.Forms.MessageBox.Show(exp.Message);
            }

            int attcounter = 0;
            try
            {
                foreach (Attachments att in messageInfo.MessageInfo.EmailAttachments)
                {
                    attcounter++;
                    try
                    {
                        string name = "";
                        string md = "";
                        foreach (NodeAttibute attribute in att.Attachment)
                        {
                            if (attribute.Name.ToLower() == "attachname")
                            {
                                name = attribute.Value;
                            }
                            else if (attribute.Name.ToLower() == "md5")
                            {
                                md = RemoveHTMLTags(attribute.Value);
                            }
                        }
                        // Same resolution as the sibling loader: the first entry whose reduced
                        // path equals the reduced md5 value is extracted into the base directory.
                        att.FullPath = FindExtractedAttachment(name, md, GetFileInfos());
                        att.attachmentName = name;
                    }
                    catch (Exception exp)
                    {
                        System.Windows.Forms.MessageBox.Show(exp.Message);
                    }

                }
            }
            catch { }
            return messageInfo;
        }

        /// <summary>
        /// Walks the root's children and dispatches by exact name. An email child fills the single
        /// MessageInfo, while contact, appointment, task and note children each append to their own
        /// list. messagetype records the kind of the last recognised child, even one without
        /// sub-elements. Unknown children print "Case 4" to the console and are otherwise ignored.
        /// </summary>
        public OLMMessageInfo ParseOlmMessage(XElement root)
        {
            OLMMessageInfo messageInfo = new OLMMessageInfo();
            // The lists are filled while children are visited and are attached to the result only
            // after the loop, so all four end up assigned, possibly empty.
            List<ContactInfoData> _cilist = new List<ContactInfoData>();
            List<AppointmentInfoData> _ailist = new List<AppointmentInfoData>();
            List<TaskInfoData> _tilist = new List<TaskInfoData>();
            List<NoteInfoData> _nilist = new List<NoteInfoData>();
            foreach (var item in root.Elements())
            {
                string nodename = item.Name.ToString();
                switch (nodename)
                {
                    case "email":
                        {
                            messageInfo.messagetype = "mail";
                            if (item.HasElements)
                            {
                                // A second email child would replace the first, since MessageInfo
                                // holds only one email.
                                messageInfo.MessageInfo = ParseEmailInfo(item);

                            }
                            break;
                        }
                    case "contact":
                        {
                            messageInfo.messagetype = "Contacts";
                            if (item.HasElements)
                            {
                                // Each contact, appointment, task or note child that has
                                // sub-elements adds one entry, so one XML file can yield several
                                // items of a kind.
                                _cilist.Add(ParseContactInfo(item));
                            }
                            break;
                        }
                    case "appointment":
                        {
                            messageInfo.messagetype = "Calendar";
                            if (item.HasElements)
                            {
                                _ailist.Add(ParseAppointmentInfo(item));
                            }
                            break;
                        }
                    case "task":
                        {
                            messageInfo.messagetype = "Tasks";
                            if (item.HasElements)
                            {
                                _tilist.Add(ParseTaskInfo(item));
                            }
                            break;
                        }
                    case "note":
                        {
                            messageInfo.messagetype = "Notes";
                            if (item.HasElements)
                            {
                                _nilist.Add(ParseNoteInfo(item));
                            }
                            break;
                        }
                    default:
                        Console.WriteLine("Case 4");
                        break;
                }
            }
            messageInfo.ContactInfo = _cilist;
            messageInfo.appointmentList = _ailist;
            messageInfo.taskList = _tilist;
            messageInfo.noteList = _nilist;
            return messageInfo;

        }



        /// <summary>
        /// Prepares raw item text for XML parsing. Four escaped forms written as "&amp;-%" plus an
        /// entity name are turned back into the standard entities, and control characters U+0000 to
        /// U+0008, tab and U+0010 are replaced by spaces. Other control characters stay as they
        /// are, and the input must not be null.
        /// </summary>
        public String SanitizeXmlText(string returntext)
        {
            returntext = returntext.Replace("&-%lt;", "&lt;");
            returntext = returntext.Replace("&-%gt;", "&gt;");
            returntext = returntext.Replace("&-%quot;", "&quot;");
            returntext = returntext.Replace("&-%amp;", "&amp;");
            // Replacing with a space rather than deleting keeps the text length and every
            // character position unchanged.
            returntext = returntext.Replace('\0', ' ');
            returntext = returntext.Replace('\u0001', ' ');
            returntext = returntext.Replace('\u0002', ' ');
            returntext = returntext.Replace('\u0003', ' ');
            returntext = returntext.Replace('\u0004', ' ');
            returntext = returntext.Replace('\u0005', ' ');
            returntext = returntext.Replace('\u0006', ' ');
            returntext = returntext.Replace('\u0007', ' ');
            returntext = returntext.Replace('\u0008', ' ');
            // Tabs become spaces as well, so tab characters inside element values are flattened
            // along with the indentation.
            returntext = returntext.Replace('\t', ' ');
            returntext = returntext.Replace('\u0010', ' ');
            returntext = returntext.Replace("\0", String.Empty);

            return returntext;
        }

    }

}
