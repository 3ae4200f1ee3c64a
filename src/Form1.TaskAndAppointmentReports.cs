/*
 * Both methods turn a message's task or appointment details into a small HTML table and show it in
 * the form's BodyBrowser preview. Each reads one data object from the clsMessageHeader it is given
 * and adds a label/value row for each field that holds text, HTML-encoding the value. It then
 * writes the table to TempPreviewData.html under ExtractFolder and points BodyBrowser at that
 * file. The two methods write to the same file path, so the later call replaces the earlier
 * preview. If the message has no data object of the matching kind, neither method writes anything
 * and the browser keeps its current page.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Security.Principal;
using System.Management;
using Vartika;
using System.Security.Cryptography;

namespace GalreNor
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        #region Preview Task Message Information
        /// <summary>
        /// Builds the task preview from clsMessage.taskInfoData, with up to seven rows in a fixed
        /// order: reminder time, completed time, name, note, plain note, due time and priority.
        /// Fields that are null or empty produce no row. When taskInfoData is null, the method
        /// returns without touching the file or the browser.
        /// </summary>
        private void WriteTaskReport(clsMessageHeader clsMessage)
        {
            /// preview the task message here
            TaskInfoData taskInfo = clsMessage.taskInfoData;
            // The opening tag is placed in the builder now, but the closing tag is added only
            // inside the non-null branch, so the builder is written out only when taskInfo exists.
            StringBuilder htmldata = new StringBuilder("<table>");
            // This one string is reused by every field block, and each block starts by assigning
            // it, so a label built for a skipped field never carries into the next row.
            string htmlrow = "";

            // Every row, the file write and the navigation depend on this check, so a message
            // without task data leaves the preview as it was.
            if (taskInfo != null)
            {
                if (taskInfo.OPFTaskCopyReminderTime != null)
                {
                    // The label cell takes 15% of the table width and the value cell takes 85%,
                    // and every row in both methods uses the same layout.
                    htmlrow = "<tr><td width='15%' aligh='left'>" +
                                "<b>Copy TASKCOPY_ReminderTime :- </b></td><td width='85%'>";

                    // The outer null test and this empty test together mean a row is appended only
                    // when the field has at least one character. With an empty string the label is
                    // built but then discarded.
                    if (!string.IsNullOrEmpty(taskInfo.OPFTaskCopyReminderTime))
                    {
                        // Encoding makes markup in the stored text show as literal characters, so
                        // for example "a<b" is written as "a&lt;b" and does not open a tag in the
                        // preview.
                        htmlrow += WebUtility.HtmlEncode(taskInfo.OPFTaskCopyReminderTime);
                        htmlrow += "</td></tr>";
                        htmldata.Append(htmlrow);
                        // The newline only splits the rows onto separate lines in the saved file
                        // and has no effect on how the table renders.
                        htmldata.AppendLine();
                    }
                }

                if (taskInfo.OPFTaskCopyCompletedDateTime != null)
                {
                    htmlrow = "<tr><td width='15%' aligh='left'>" +
                               "<b>Copy TASKCOPY_CompletedDateTime :- </b></td><td width='85%'>";

                    if (!string.IsNullOrEmpty(taskInfo.OPFTaskCopyCompletedDateTime))
                    {
                        htmlrow += WebUtility.HtmlEncode(taskInfo.OPFTaskCopyCompletedDateTime);
                        htmlrow += "</td></tr>";
                        htmldata.Append(htmlrow);
                        htmldata.AppendLine();
                    }
                }

                // Like every field here, the name is shown as the raw stored string with no
                // trimming or reformatting.
                if (taskInfo.OPFTaskCopyName != null)
                {
                    htmlrow = "<tr><td width='15%' aligh='left'>" +
                                "<b>Copy TASKCOPY_Name:- </b></td><td width='85%'>";

                    if (!string.IsNullOrEmpty(taskInfo.OPFTaskCopyName))
                    {
                        htmlrow += WebUtility.HtmlEncode(taskInfo.OPFTaskCopyName);
                        htmlrow += "</td></tr>";
                        htmldata.Append(htmlrow);
                        htmldata.AppendLine();
                    }
                }

                if (taskInfo.OPFTaskCopyNote != null)
                {
                    htmlrow = "<tr><td width='15%' aligh='left'>" +
                                "<b>Copy TASKCOPY_Note :- </b></td><td width='85%'>";

                    if (!string.IsNullOrEmpty(taskInfo.OPFTaskCopyNote))
                    {
                        htmlrow += WebUtility.HtmlEncode(taskInfo.OPFTaskCopyNote);
                        htmlrow += "</td></tr>";
                        htmldata.Append(htmlrow);
                        htmldata.AppendLine();
                    }
                }

                // The plain note gets its own row, separate from the note row above, so when both
                // fields hold text the preview lists both.
                if (taskInfo.OPFTaskCopyNotePlain != null)
                {
                    htmlrow = "<tr><td width='15%' aligh='left'>" +
                                "<b>Copy TASKCOPY_Notaplain :- </b></td><td width='85%'>";

                    if (!string.IsNullOrEmpty(taskInfo.OPFTaskCopyNotePlain))
                    {
                        htmlrow += WebUtility.HtmlEncode(taskInfo.OPFTaskCopyNotePlain);
                        htmlrow += "</td></tr>";
                        htmldata.Append(htmlrow);
                        htmldata.AppendLine();
                    }
                }

                if (taskInfo.OPFTaskCopyDueDateTime != null)
                {
                    htmlrow = "<tr><td width='15%' aligh='left'>" +
                                "<b>Copy TASKCOPY_DueDateTime :- </b></td><td width='85%'>";

                    if (!string.IsNullOrEmpty(taskInfo.OPFTaskCopyDueDateTime))
                    {
                        htmlrow += WebUtility.HtmlEncode(taskInfo.OPFTaskCopyDueDateTime);
                        htmlrow += "</td></tr>";
                        htmldata.Append(htmlrow);
                        htmldata.AppendLine();
                    }
                }

                // The priority row shows whatever string the property returns, and no mapping or
                // lookup happens here.
                if (taskInfo.OPFTaskGetPriority != null)
                {
                    htmlrow = "<tr><td width='15%' aligh='left'>" +
                                "<b>Compute TASKCOPY_Priority :- </b></td><td width='85%'>";

                    if (!string.IsNullOrEmpty(taskInfo.OPFTaskGetPriority))
                    {
                        htmlrow += WebUtility.HtmlEncode(taskInfo.OPFTaskGetPriority);
                        htmlrow += "</td></tr>";
                        htmldata.Append(htmlrow);
                        htmldata.AppendLine();
                    }
                }

                // If no field produced a row, the file contains only an empty table and the
                // browser shows a blank page rather than the previous preview.
                htmldata.Append("</table>");
                // show the data in the preview mode
                string path = ExtractFolder + "\\TempPreviewData.html";
                // StreamWriter creates the file or overwrites an existing one. Because this same
                // path is used by WriteAppointmentReport, the appointment preview and the task
                // preview replace each other.
                StreamWriter sw = new StreamWriter(path);
                sw.Write(htmldata.ToString());
                // Closing the writer flushes the buffered text to disk before the browser is
                // pointed at the file, so the browser reads the complete table.
                sw.Close();

                if (File.Exists(path))
                {
                    // Uri(string) accepts only an absolute path, which it turns into a file: URI,
                    // so ExtractFolder has to hold an absolute folder for this line to succeed.
                    BodyBrowser.Url = new Uri(path);
                }
            }
        }
        #endregion

        #region Preview Appointment Information
        /// <summary>
        /// Builds the appointment preview from clsMessage.appointmentInfoData in the same way as
        /// WriteTaskReport. It emits up to twelve rows in a fixed order, each shown only when its
        /// field holds text, and writes to the same preview file.
        /// </summary>
        private void WriteAppointmentReport(clsMessageHeader clsMessage)
        {
            /// preview the appointment information
            AppointmentInfoData appointmentInfo = clsMessage.appointmentInfoData;
            // As in the task report, the closing tag is added only on the non-null path.
            StringBuilder htmldata = new StringBuilder("<table>");
            string htmlrow = "";

            // When appointmentInfoData is null, the method leaves both the preview file and
            // BodyBrowser unchanged.
            if (appointmentInfo != null)
            {
                // The invitations flag is shown as its stored string and is not turned into a
                // yes/no value.
                if (appointmentInfo.InvitationsHaveBeenSent != null)
                {
                    htmlrow = "<tr><td width='15%' aligh='left'>" +
                                "<b>Copy CALENDAREVENT_InvitationsHaveBeenSent :- </b></td><td width='85%'>";

                    // A row is added only for non-empty text. An empty value leaves the freshly
                    // built label in htmlrow, and the next block overwrites it.
                    if (!string.IsNullOrEmpty(appointmentInfo.InvitationsHaveBeenSent))
                    {
                        htmlrow += WebUtility.HtmlEncode(appointmentInfo.InvitationsHaveBeenSent);
                        htmlrow += "</td></tr>";
                        htmldata.Append(htmlrow);
                        htmldata.AppendLine();
                    }
                }

                if (appointmentInfo.OPFCalendarEventAllowNewTimeProposal != null)
                {
                    htmlrow = "<tr><td width='15%' aligh='left'>" +
                               "<b>Copy CALENDAREVENT_AllowNewTimeProposal :- </b></td><td width='85%'>";

                    if (!string.IsNullOrEmpty(appointmentInfo.OPFCalendarEventAllowNewTimeProposal))
                    {
                        htmlrow += WebUtility.HtmlEncode(appointmentInfo.OPFCalendarEventAllowNewTimeProposal);
                        htmlrow += "</td></tr>";
                        htmldata.Append(htmlrow);
                        htmldata.AppendLine();
                    }
                }

                // Unlike the other rows, this label has no ":-" separator after the field name.
                if (appointmentInfo.OPFCalendarEventCopyDismissTime != null)
                {
                    htmlrow = "<tr><td width='15%' aligh='left'>" +
                                "<b>Copy CALENDAREVENT_CopyDismissTime</b></td><td width='85%'>";

                    if (!string.IsNullOrEmpty(appointmentInfo.OPFCalendarEventCopyDismissTime))
                    {
                        htmlrow += WebUtility.HtmlEncode(appointmentInfo.OPFCalendarEventCopyDismissTime);
                        htmlrow += "</td></tr>";
                        htmldata.Append(htmlrow);
                        htmldata.AppendLine();
                    }
                }

                // The end time and the end time zone each get their own row, so when both have
                // text they appear on consecutive lines.
                if (appointmentInfo.OPFCalendarEventCopyEndTime != null)
                {
                    htmlrow = "<tr><td width='15%' aligh='left'>" +
                                "<b>Copy CALENDAREVENT_CopyEndTime:- </b></td><td width='85%'>";

                    if (!string.IsNullOrEmpty(appointmentInfo.OPFCalendarEventCopyEndTime))
                    {
                        htmlrow += WebUtility.HtmlEncode(appointmentInfo.OPFCalendarEventCopyEndTime);
                        htmlrow += "</td></tr>";
                        htmldata.Append(htmlrow);
                        htmldata.AppendLine();
                    }
                }

                if (appointmentInfo.OPFCalendarEventCopyEndTimeZone != null)
                {
                    htmlrow = "<tr><td width='15%' aligh='left'>" +
                                "<b>Copy CALENDAREVENT_CopyEndTimeZone :- </b></td><td width='85%'>";

                    if (!string.IsNullOrEmpty(appointmentInfo.OPFCalendarEventCopyEndTimeZone))
                    {
                        htmlrow += WebUtility.HtmlEncode(appointmentInfo.OPFCalendarEventCopyEndTimeZone);
                        htmlrow += "</td></tr>";
                        htmldata.Append(htmlrow);
                        htmldata.AppendLine();
                    }
                }

                if (appointmentInfo.OPFCalendarEventCopyFreeBusyStatus != null)
                {
                    htmlrow = "<tr><td width='15%' aligh='left'>" +
                                "<b>Copy CALENDAREVENT_CopyFreeBusyStatus :- </b></td><td width='85%'>";

                    if (!string.IsNullOrEmpty(appointmentInfo.OPFCalendarEventCopyFreeBusyStatus))
                    {
                        htmlrow += WebUtility.HtmlEncode(appointmentInfo.OPFCalendarEventCopyFreeBusyStatus);
                        htmlrow += "</td></tr>";
                        htmldata.Append(htmlrow);
                        htmldata.AppendLine();
                    }
                }

                if (appointmentInfo.OPFCalendarEventCopyModDate != null)
                {
                    htmlrow = "<tr><td width='15%' aligh='left'>" +
                                "<b>Copy CALENDAREVENT_CopyModDate :- </b></td><td width='85%'>";

                    if (!string.IsNullOrEmpty(appointmentInfo.OPFCalendarEventCopyModDate))
                    {
                        htmlrow += WebUtility.HtmlEncode(appointmentInfo.OPFCalendarEventCopyModDate);
                        htmlrow += "</td></tr>";
                        htmldata.Append(htmlrow);
                        htmldata.AppendLine();
                    }
                }

                // The reminder delta is shown exactly as stored, with no unit conversion, next to
                // the absolute reminder time that comes two rows later.
                if (appointmentInfo.OPFCalendarEventCopyReminderDelta != null)
                {
                    htmlrow = "<tr><td width='15%' aligh='left'>" +
                                "<b>Copy CALENDAREVENT_CopyReminderDelta :- </b></td><td width='85%'>";

                    if (!string.IsNullOrEmpty(appointmentInfo.OPFCalendarEventCopyReminderDelta))
                    {
                        htmlrow += WebUtility.HtmlEncode(appointmentInfo.OPFCalendarEventCopyReminderDelta);
                        htmlrow += "</td></tr>";
                        htmldata.Append(htmlrow);
                        htmldata.AppendLine();
                    }
                }

                if (appointmentInfo.OPFCalendarEventCopyStartTime != null)
                {
                    htmlrow = "<tr><td width='15%' aligh='left'>" +
                                "<b>Copy CALENDAREVENT_CopyStartTime :- </b></td><td width='85%'>";

                    if (!string.IsNullOrEmpty(appointmentInfo.OPFCalendarEventCopyStartTime))
                    {
                        htmlrow += WebUtility.HtmlEncode(appointmentInfo.OPFCalendarEventCopyStartTime);
                        htmlrow += "</td></tr>";
                        htmldata.Append(htmlrow);
                        htmldata.AppendLine();
                    }
                }

                // The reminder time row uses the same label text as the task report's first row.
                // The value comes from the appointment data.
                if (appointmentInfo.OPFCalendarEventCopyReminderTime != null)
                {
                    htmlrow = "<tr><td width='15%' aligh='left'>" +
                                "<b>Copy TASKCOPY_ReminderTime :- </b></td><td width='85%'>";

                    if (!string.IsNullOrEmpty(appointmentInfo.OPFCalendarEventCopyReminderTime))
                    {
                        htmlrow += WebUtility.HtmlEncode(appointmentInfo.OPFCalendarEventCopyReminderTime);
                        htmlrow += "</td></tr>";
                        htmldata.Append(htmlrow);
                        htmldata.AppendLine();
                    }
                }

                if (appointmentInfo.OPFCalendarEventCopySummary != null)
                {
                    htmlrow = "<tr><td width='15%' aligh='left'>" +
                                "<b>Copy CALENDAREVENT_OPFCalendarEventCopySummary :- </b></td><td width='85%'>";

                    if (!string.IsNullOrEmpty(appointmentInfo.OPFCalendarEventCopySummary))
                    {
                        htmlrow += WebUtility.HtmlEncode(appointmentInfo.OPFCalendarEventCopySummary);
                        htmlrow += "</td></tr>";
                        htmldata.Append(htmlrow);
                        htmldata.AppendLine();
                    }
                }

                // Travel time, like every value here, goes through HtmlEncode, so angle brackets
                // and ampersands in it show as text.
                if (appointmentInfo.OPFCalendarEventCopyTravelTime != null)
                {
                    htmlrow = "<tr><td width='15%' aligh='left'>" +
                                "<b>Copy CALENDAREVENT_OPFCalendarEventCopyTravelTime :- </b></td><td width='85%'>";

                    if (!string.IsNullOrEmpty(appointmentInfo.OPFCalendarEventCopyTravelTime))
                    {
                        htmlrow += WebUtility.HtmlEncode(appointmentInfo.OPFCalendarEventCopyTravelTime);
                        htmlrow += "</td></tr>";
                        htmldata.Append(htmlrow);
                        htmldata.AppendLine();
                    }
                }

                // This is always the last row when its value is non-empty, because the blocks run
                // in a fixed sequence and rows are appended in that order.
                if (appointmentInfo.OPFCalendarEventGetAcceptStatus != null)
                {
                    htmlrow = "<tr><td width='15%' aligh='left'>" +
                                "<b>Compute CALENDAREVENT_AcceptStatus :- </b></td><td width='85%'>";

                    if (!string.IsNullOrEmpty(appointmentInfo.OPFCalendarEventGetAcceptStatus))
                    {
                        htmlrow += WebUtility.HtmlEncode(appointmentInfo.OPFCalendarEventGetAcceptStatus);
                        htmlrow += "</td></tr>";
                        htmldata.Append(htmlrow);
                        htmldata.AppendLine();
                    }
                }

                // When every field was null or empty, the saved page is an empty table and the
                // preview goes blank.
                htmldata.Append("</table>");
                // show the data in the preview mode
                string path = ExtractFolder + "\\TempPreviewData.html";
                // This overwrites the file the task report writes, so whichever method ran last
                // decides what the preview shows.
                StreamWriter sw = new StreamWriter(path);
                sw.Write(htmldata.ToString());
                sw.Close();

                // The browser is pointed at the file only when it is on disk at this point.
                if (File.Exists(path))
                {
                    // Setting Url makes BodyBrowser load the file through a file: URI built from
                    // the absolute path.
                    BodyBrowser.Url = new Uri(path);
                }
            }
        }
        #endregion
    }
}
