/*
 * Plain data holders for what is read out of an OLM archive: the folders and files found in it,
 * each tied to its SevenZip ArchiveFileInfo entry, and the parsed mail, calendar and task data of
 * its items. None has a constructor or any logic, so every list and string stays null until a
 * reader fills it, and a consumer must check before use. Dates and yes/no flags are kept as raw
 * text, while clsMessageHeader gathers a few typed summary fields for one item.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using SevenZip;

namespace GalreNor
{
    public class OLMFolderInfo
    {
        public string FolderPath;
        public string FolderTreePath;
        public ArchiveFileInfo entry;
        /// <summary>
        /// The WinForms node that shows this folder. Nothing here keeps it in step with FolderPath
        /// or FolderTreePath, so the code that builds the tree must set both.
        /// </summary>
        public TreeNode TreeNode;
    }

    public class OLMFileInfo
    {
        public string FullFilePath;
        public string FileName;
        public string FolderPath;
        public ArchiveFileInfo entry;
    }

    public class clsFolderList
    {
    }

    public class OLMMessageInfo
    {
        public string messagetype;
        public EmailInfoData MessageInfo;
        public List<ContactInfoData> ContactInfo;
        public List<AppointmentInfoData> appointmentList;
        public List<TaskInfoData> taskList;
        public List<NoteInfoData> noteList;
    }

    public class NodeAttibute
    {
        public string Name;
        public string Value;
    }

    public class Attachments
    {
        /// <summary>
        /// Each attachment's attributes as Name/Value pairs, kept in the order they were added. A
        /// List does no key checks, so the same Name may appear twice.
        /// </summary>
        public List<NodeAttibute> Attachment;
        public string FullPath;
        public string attachmentName;
    }

    public class OLMEmailAddress
    {
        /// <summary>
        /// Free text with no check on its value.
        /// </summary>
        public string type;
        public string Address;
        public string Name;
    }

    public class EmailInfoData
    {
        public List<Attachments> EmailAttachments;
        /// <summary>
        /// TextUtils.SafeStr formats any of these lists for display. It accepts a null list, skips
        /// null entries, and uses just the name or just the address when only one is set. For
        /// example, a name of "Ann" with no address gives "Ann".
        /// </summary>
        public List<OLMEmailAddress> FromEmailAddress;
        public List<OLMEmailAddress> ToEmailAddress;
        public List<OLMEmailAddress> CcEmailAddress;
        public List<OLMEmailAddress> BCCEmailAddress;
        public List<OLMEmailAddress> ReplyToAddresses;
        public List<OLMEmailAddress> SenderAddress;
        public string TextBody;
        public string HTMLBody;
        public string FlagStatus;
        /// <summary>
        /// The date fields stay as the source text and are never parsed here, so their format and
        /// time zone are whatever the archive held. Sorting them as strings does not sort them by
        /// time.
        /// </summary>
        public string ModDate;
        public string ReceivedTime;
        public string SentTime;
        public string CompletedDateTime;
        public string DueDateTime;
        public string StartDateTime;
        public string ReminderDateTime;
        public string ReceivedRepresentingName;
        public string Subject;
        public string Topic;
        public string CalendarAcceptStatus;
        public string ReplyTo;
        /// <summary>
        /// These flags are strings, not bool, unlike clsMessageHeader.isRead. The reader decides
        /// which text counts as true.
        /// </summary>
        public string HasHTML;
        public string HasRichText;
        public string IsRead;
        public string Encoding;
        public string Priority;
        public string WasSent;
        public string IsCalendarMessage;
        public string IsMeeting;
        public string IsOutgoing;
        public string IsOutgoingMeetingResponse;
    }

    public class AppointmentInfoData
    {
        /// <summary>
        /// Attendees use the mail address type, so SafeStr can format them the same way.
        /// </summary>
        public List<OLMEmailAddress> OPFCalendarEventCopyAttendeeList;
        public string InvitationsHaveBeenSent;
        public string OPFCalendarEventAllowNewTimeProposal;
        public string OPFCalendarEventCopyDescription;
        public string OPFCalendarEventCopyDescriptionPlain;
        public string OPFCalendarEventCopyDismissTime;
        public string OPFCalendarEventCopyEndTime;
        public string OPFCalendarEventCopyEndTimeZone;
        public string OPFCalendarEventCopyFreeBusyStatus;
        public string OPFCalendarEventCopyLocation;
        public string OPFCalendarEventCopyModDate;
        public string OPFCalendarEventCopyOrganizer;
        public string OPFCalendarEventCopyOriginalReminderTime;
        public string OPFCalendarEventCopyRecurrence;
        public string OPFCalendarEventCopyReminderDelta;
        public string OPFCalendarEventCopyReminderTime;
        public string OPFCalendarEventCopyStartTime;
        public string OPFCalendarEventCopyStartTimeZone;
        public string OPFCalendarEventCopySummary;
        public string OPFCalendarEventCopyTravelTime;
        public string OPFCalendarEventCopyUUID;
        public string OPFCalendarEventGetAcceptStatus;
        public string OPFCalendarEventGetEndTimeZoneSetToDefault;
        public string OPFCalendarEventGetHasReminder;
        public string OPFCalendarEventGetIsAllDayEvent;
        public string OPFCalendarEventGetIsPrivate;
        public string OPFCalendarEventGetStartTimeZoneICSData;
        public string OPFCalendarEventGetStartTimeZoneSetToDefault;
        public string OPFCalendarEventIsRecurring;
        public string OPFCalendarEventSetIsOwner;
    }

    public class TaskInfoData
    {
        public string OPFTaskCopyCompletedDateTime;
        public string OPFTaskCopyDueDateTime;
        public string OPFTaskCopyModDate;
        public string OPFTaskCopyName;
        public string OPFTaskCopyNote;
        public string OPFTaskCopyNotePlain;
        public string OPFTaskCopyReminderTime;
        public string OPFTaskGetPriority;
    }

    public class clsMessageHeader
    {
        public int Serial;
        public string cPath;
        public ArchiveFileInfo entry;
        /// <summary>
        /// Typed summary flags. Unlike the string flags in EmailInfoData, they default to false
        /// when never set.
        /// </summary>
        public bool Att;
        public bool isRead;
        public string szTYPE;
        public string szFrom;
        public string szSubject;
        public string szDate;
        /// <summary>
        /// Each of these four stays null unless set. Nothing here links them to szTYPE, so a
        /// consumer must check the one it reads.
        /// </summary>
        public ContactInfoData contactInfoData;
        public AppointmentInfoData appointmentInfoData;
        public TaskInfoData taskInfoData;
        public NoteInfoData noteInfoData;

        /// <summary>
        /// Read-only views of the sz fields. WinForms data binding reads properties, not fields, so
        /// only these three are visible to a bound control.
        /// </summary>
        public string From { get { return szFrom; } }
        public string Subject { get { return szSubject; } }
        public string Date { get { return szDate; } }
    }
}
