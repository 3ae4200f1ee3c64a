/*
 * Lists the items of one OLM archive folder in the message list on a background worker, and shows
 * the selected item in the preview pane. OnFolderSelected matches the chosen tree node to a folder
 * path, then starts a BackgroundWorker whose DoWork handler is ImportMessages. ImportMessages
 * reads each XML entry of that folder through olmReader and builds a clsMessageHeader for each
 * mail, contact, appointment, task or note, adding it to MessageList and MessageHeaders on the UI
 * thread. OnMessageSelected dispatches on the header's szTYPE: mail is reloaded and rendered by
 * ShowMessage, notes by ExportNote, and other kinds go to their report methods. olmReader,
 * ExtractFolder, CancelRequested and SelectedFolderPath are state shared across these methods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using System.Xml.Schema;
using System.Xml.Linq;
using SevenZip;
using System.Text;
using Aspose.Email.Outlook;
using System.Management;
using Vartika;
using Aspose.Email.Mime;
using Olm;

namespace GalreNor
{
   public partial class Form1 : Form
   {
       // Dataload progresss
       private void ImportMessages(object sender, DoWorkEventArgs e)
       {
           // Disable the tree and clear the message list
           if (folderTree.InvokeRequired)
               folderTree.Invoke((MethodInvoker)delegate
               {
                   // This runs through Invoke because ImportMessages is a DoWork handler off the
                   // UI thread. The tree is disabled while rows are added, and the list is emptied
                   // before new rows arrive.
                   folderTree.Enabled = false;
                   MessageList.ClearObjects();
               });
           else
           {
               // When already on the UI thread, InvokeRequired is false, and the same two steps
               // run directly.
               folderTree.Enabled = false;
               MessageList.ClearObjects();
           }

           // Create new list of Meassage headers
           try { MessageHeaders = new List<clsMessageHeader>(); }
           catch (Exception ex) { }

           // Clear temp directory
           string str = ExtractFolder + "\\Global";
           // Deletes the Global subfolder of ExtractFolder before the new entries are loaded. Any
           // failure during the delete is swallowed, so the import carries on with whatever is
           // left there.
           if (Directory.Exists(str))
           {
               try
               {
                   DirectoryInfo directoryInfo = new DirectoryInfo(str);
                   olmReader.ForceDeleteDirectory(directoryInfo);
               }
               catch { }
           }

           // Get the file list
           var fileList = GetArchiveFiles(SelectedFolderPath);

           // Set base directory
           olmReader.SetBaseDirectory(ExtractFolder);


           // Set column headers
           if (folderTree.InvokeRequired)
               folderTree.Invoke((MethodInvoker)delegate
               {
                   // Captions are reset to the mail defaults before the scan. Each contact,
                   // calendar, task or note entry met below overwrites them, so the last non-mail
                   // kind found decides the final captions. If no such entry is found, they stay
                   // as mail.
                   FromColumn.Text = "From";
                   SubjectColumn.Text = "Subject";
                   DateColumn.Text = "Date";
               });
           else
           {
               FromColumn.Text = "From";
               SubjectColumn.Text = "Subject";
               DateColumn.Text = "Date";
           }

           // Cleared here so that a cancel from an earlier run does not end this scan at once. The
           // flag is checked before each entry, so a cancel stops between entries and the rows
           // already added stay in the list.
           CancelRequested = false;

           // Scan each element
           foreach (var entry in fileList)
           {
               if (CancelRequested)
                   break;

               // Each entry from GetArchiveFiles (only .xml files of the selected folder) is
               // parsed into an object whose messagetype picks one branch below. A type other than
               // the five checked adds no row.
               var obj = olmReader.LoadMessageFromArchiveFile(entry, entry.FileName);

               // Check it is of email type
               if (obj.messagetype == "mail")
               {
                   // Advanced Treeview - continuous loading
                   clsMessageHeader objHeader = new clsMessageHeader();
                   // A mail header keeps the archive entry itself, so ShowMessage can reload the
                   // full message later. Here only the three column strings and the attachment and
                   // read flags are computed.
                   objHeader.cPath = entry.FileName;
                   objHeader.entry = entry;
                   objHeader.Att = false;
                   // Att is true only when the attachment list exists and holds at least one item.
                   // ShowMessage skips attachment extraction when it is false.
                   if (obj.MessageInfo.EmailAttachments != null && obj.MessageInfo.EmailAttachments.Count > 0)
                   {
                       objHeader.Att = true;
                   }
                   objHeader.isRead = true;
                   // Only the exact string "No" marks the message unread. Any other value,
                   // including null or "no", leaves isRead true.
                   if (obj.MessageInfo.IsRead == "No")
                   {
                       objHeader.isRead = false;
                   }
                   objHeader.szTYPE = obj.messagetype;
                   objHeader.szFrom = olmReader.JoinAddressNames(obj.MessageInfo.FromEmailAddress);
                   objHeader.szSubject = olmReader.RemoveHTMLTags(obj.MessageInfo.Subject);
                   // The parsed received time is stored as text, using DateTime's default string
                   // form for the current culture.
                   objHeader.szDate = olmReader.ParseOlmDateTime(obj.MessageInfo.ReceivedTime).ToString();

                   // On a worker thread, the list control, MessageHeaders and the progress form
                   // are touched only inside Invoke. This runs each add on the UI thread, one at a
                   // time, so List<T> is never written from two threads.
                   if (folderTree.InvokeRequired)
                       folderTree.Invoke((MethodInvoker)delegate
                       {
                           MessageList.AddObject(objHeader);
                           MessageHeaders.Add(objHeader);
                           // The progress form shows the latest row's Subject column as a running
                           // status; for contacts this is the last name, for appointments the
                           // location.
                           progressForm.prStatus = objHeader.szSubject;
                       });
                   else
                   {
                       MessageList.AddObject(objHeader);
                       MessageHeaders.Add(objHeader);
                       progressForm.prStatus = objHeader.szSubject;
                   }
               }

               // Check it is of contact type
               else if (obj.messagetype == "Contacts")
               {
                   // A Contacts entry relabels the three columns, because the same header fields
                   // are reused for contact data.
                   if (folderTree.InvokeRequired)
                       folderTree.Invoke((MethodInvoker)delegate
                       {
                           FromColumn.Text = "FirstName";
                           SubjectColumn.Text = "LastName";
                           DateColumn.Text = "Email Address";
                       });
                   else
                   {
                       FromColumn.Text = "FirstName";
                       SubjectColumn.Text = "LastName";
                       DateColumn.Text = "Email Address";
                   }
                   // One Contacts entry can carry several contacts, and each becomes its own row.
                   // From holds the first name, Subject the last name and Date the default email
                   // address.
                   if (obj.ContactInfo != null)
                   {
                       foreach (var contactData in obj.ContactInfo)
                       {
                           // A new header is built per contact because the list and MessageHeaders
                           // store references. Reusing one object would add the same row
                           // repeatedly.
                           clsMessageHeader objHeader = new clsMessageHeader();
                           objHeader.Att = false;
                           objHeader.szTYPE = obj.messagetype;
                           objHeader.szFrom = olmReader.RemoveHTMLTags(contactData.OPFContactCopyFirstName);
                           objHeader.szSubject = olmReader.RemoveHTMLTags(contactData.OPFContactCopyLastName);
                           objHeader.szDate = olmReader.JoinAddressNames(contactData.OPFContactCopyDefaultEmailAddress);
                           // The raw contact record is kept on the header, so selecting the row
                           // can build its view without reloading the archive entry.
                           objHeader.contactInfoData = contactData;
                           if (folderTree.InvokeRequired)
                               folderTree.Invoke((MethodInvoker)delegate
                               {

                                   MessageList.AddObject(objHeader);
                                   MessageHeaders.Add(objHeader);
                                   progressForm.prStatus = objHeader.szSubject;
                               });
                           else
                           {
                               MessageList.AddObject(objHeader);
                               MessageHeaders.Add(objHeader);
                               progressForm.prStatus = objHeader.szSubject;
                           }
                       }
                   }
               }

               // Check it is of event type
               else if (obj.messagetype == "Calendar")
               {
                   if (folderTree.InvokeRequired)
                       folderTree.Invoke((MethodInvoker)delegate
                       {
                           FromColumn.Text = "Owner";
                           SubjectColumn.Text = "Location";
                           DateColumn.Text = "Date";
                       });
                   else
                   {
                       FromColumn.Text = "Owner";
                       SubjectColumn.Text = "Location";
                       DateColumn.Text = "Date";
                   }
                   // Appointments follow the same pattern. Owner gets OPFCalendarEventSetIsOwner,
                   // Location gets the location, and Date gets the modification date string as
                   // stored, not passed through ParseOlmDateTime.
                   if (obj.appointmentList != null)
                   {
                       foreach (var appointmentData in obj.appointmentList)
                       {
                           clsMessageHeader objHeader = new clsMessageHeader();
                           objHeader.Att = false;
                           objHeader.szTYPE = obj.messagetype;
                           objHeader.szFrom = olmReader.RemoveHTMLTags(appointmentData.OPFCalendarEventSetIsOwner);
                           objHeader.szSubject = olmReader.RemoveHTMLTags(appointmentData.OPFCalendarEventCopyLocation);
                           objHeader.szDate = olmReader.RemoveHTMLTags(appointmentData.OPFCalendarEventCopyModDate);
                           objHeader.appointmentInfoData = appointmentData;
                           if (folderTree.InvokeRequired)
                               folderTree.Invoke((MethodInvoker)delegate
                               {

                                   MessageList.AddObject(objHeader);
                                   MessageHeaders.Add(objHeader);
                                   progressForm.prStatus = objHeader.szSubject;
                               });
                           else
                           {
                               MessageList.AddObject(objHeader);
                               MessageHeaders.Add(objHeader);
                               progressForm.prStatus = objHeader.szSubject;
                           }
                       }
                   }
               }

               //Check it is Task
               else if (obj.messagetype == "Tasks")
               {
                   if (folderTree.InvokeRequired)
                       folderTree.Invoke((MethodInvoker)delegate
                       {
                           FromColumn.Text = "Task Name";
                           SubjectColumn.Text = "Description";
                           DateColumn.Text = "Date";
                       });
                   else
                   {
                       FromColumn.Text = "Task Name";
                       SubjectColumn.Text = "Description";
                       DateColumn.Text = "Date";
                   }
                   // Each task becomes a row with the name under Task Name, the note under
                   // Description and the due date string under Date. taskInfoData holds the full
                   // record.
                   if (obj.taskList != null)
                   {
                       foreach (var taskData in obj.taskList)
                       {
                           clsMessageHeader objHeader = new clsMessageHeader();
                           objHeader.Att = false;
                           objHeader.szTYPE = obj.messagetype;
                           objHeader.szFrom = olmReader.RemoveHTMLTags(taskData.OPFTaskCopyName);
                           objHeader.szSubject = olmReader.RemoveHTMLTags(taskData.OPFTaskCopyNote);
                           objHeader.szDate = olmReader.RemoveHTMLTags(taskData.OPFTaskCopyDueDateTime);
                           objHeader.taskInfoData = taskData;
                           if (folderTree.InvokeRequired)
                               folderTree.Invoke((MethodInvoker)delegate
                               {

                                   MessageList.AddObject(objHeader);
                                   MessageHeaders.Add(objHeader);
                                   progressForm.prStatus = objHeader.szSubject;
                               });
                           else
                           {
                               MessageList.AddObject(objHeader);
                               MessageHeaders.Add(objHeader);
                               progressForm.prStatus = objHeader.szSubject;
                           }
                       }
                   }
               }
               // Check it is Notes
               else if (obj.messagetype == "Notes")
               {
                   if (folderTree.InvokeRequired)
                       folderTree.Invoke((MethodInvoker)delegate
                       {
                           FromColumn.Text = "Creation Date";
                           SubjectColumn.Text = "Title";
                           DateColumn.Text = "Date";
                       });
                   else
                   {
                       FromColumn.Text = "Creation Date";
                       SubjectColumn.Text = "Title";
                       DateColumn.Text = "Date";
                   }
                   // Each note becomes a row with the creation date in the first column, the title
                   // in the second and the modification date in the third. ExportNote later reads
                   // the stored noteInfoData.
                   if (obj.noteList != null)
                   {
                       foreach (var noteData in obj.noteList)
                       {
                           clsMessageHeader objHeader = new clsMessageHeader();
                           objHeader.Att = false;
                           objHeader.szTYPE = obj.messagetype;
                           objHeader.szFrom = olmReader.RemoveHTMLTags(noteData.OPFNoteCopyCreationDate);
                           objHeader.szSubject = olmReader.RemoveHTMLTags(noteData.OPFNoteCopyTitle);
                           objHeader.szDate = olmReader.RemoveHTMLTags(noteData.OPFNoteCopyModDate);
                           objHeader.noteInfoData = noteData;
                           if (folderTree.InvokeRequired)
                               folderTree.Invoke((MethodInvoker)delegate
                               {

                                   MessageList.AddObject(objHeader);
                                   MessageHeaders.Add(objHeader);
                                   progressForm.prStatus = objHeader.szSubject;
                               });
                           else
                           {
                               MessageList.AddObject(objHeader);
                               MessageHeaders.Add(objHeader);
                               progressForm.prStatus = objHeader.szSubject;
                           }
                       }
                   }
               }
               // Drops the reference to the parsed entry before the next one is loaded.
               obj = null;
           }
           // Show loading true
           if (folderTree.InvokeRequired)
               folderTree.Invoke((MethodInvoker)delegate
               {
                   // Re-enables the tree and expands every node after the loop ends, whether all
                   // entries were read or CancelRequested stopped it early.
                   folderTree.Enabled = true; 
                   folderTree.ExpandAll();
               });
           else
           {
               folderTree.Enabled = true;
               folderTree.ExpandAll();
           }
       }
       /// <summary>
       /// Validation callback that writes to the console only. A warning and an error are both
       /// printed with the event's message, and nothing is thrown.
       /// </summary>
       private static void ReportValidationMessage(object o, ValidationEventArgs e)
       {
           if (e.Severity == XmlSeverityType.Warning)
               Console.WriteLine("\tWarning: Matching schema not found.  No validation occurred." + e.Message);
           else
               Console.WriteLine("\tValidation error: " + e.Message);
       }

       /// <summary>
       /// Same body as ReportValidationMessage: warnings and errors are written to the console
       /// only.
       /// </summary>
       private static void ReportXmlValidation(object o, ValidationEventArgs e)
       {
           if (e.Severity == XmlSeverityType.Warning)
               Console.WriteLine("\tWarning: Matching schema not found.  No validation occurred." + e.Message);
           else
               Console.WriteLine("\tValidation error: " + e.Message);
       }
       /// <summary>
       /// Wraps the parsed attributes of each OPFFileProxyWrapper child in an Attachments object.
       /// Children with any other element name are skipped.
       /// </summary>
       private void ReadAttachments(XElement attachmentList)
       {
           var attachmentData = new List<Attachments>();
           foreach (XElement messageFile in attachmentList.Elements())
           {
               string name = messageFile.Name.ToString();
               if (name == "OPFFileProxyWrapper")
               {
                   List<NodeAttibute> emailElementValueAttributes = olmReader.ParseAttributes(messageFile);
                   var objAttach = new Attachments();
                   objAttach.Attachment = emailElementValueAttributes;
                   attachmentData.Add(objAttach);
               }
           }
       }
       /// <summary>
       /// Keeps entries of olmfileInfo whose FolderPath equals folderPath exactly (case-sensitive)
       /// and whose FileName ends in .xml in any case. For example, "Inbox\msg1.XML" is kept and
       /// "Inbox\img.png" is not. Order follows olmfileInfo, and no match gives an empty list.
       /// </summary>
       private List<ArchiveFileInfo> GetArchiveFiles(string folderPath)
       {
           var ls = new List<ArchiveFileInfo>();
           foreach (OLMFileInfo info in olmfileInfo)
           {
               if (folderPath == info.FolderPath)
               {
                   if (info.FileName.ToLower().EndsWith(".xml"))
                   {
                       ls.Add(info.entry);
                   }
               }
           }
           return ls;
       }
       private void OnFolderSelected(object sender, TreeViewEventArgs e)
       {
           try
           {
               // Selections are ignored until IsTreeReady is true, so no load starts before then.
               if (IsTreeReady == false)
               {
                   return;
               }
               // olmReader gets the file infos, folder infos and extractor on every selection,
               // before any load that relies on them.
               olmReader.SetFileInfos(olmfileInfo);
               olmReader.SetFolderInfos(olmfolderInfo);
               olmReader.SetArchiveExtractor(ArchiveExtractor);
               try
               {
                   CancelRequested = false;
                   TreeNode objSelectedNode = folderTree.SelectedNode;
                   string selectedNodePath = "";
                   SelectedFolderPath = "";
                   // FullPath joins node texts with the tree's separator. The root prefix is
                   // removed so the rest can be compared with folder tree paths; for example, root
                   // "R" and node "R\Inbox\Sub" give "Inbox\Sub".
                   selectedNodePath = objSelectedNode.FullPath;
                   selectedNodePath = selectedNodePath.Replace(RootFolderPath + "\\", "");
                   if (selectedNodePath != "")
                   {
                       // Both sides drop the Archive, Recovered_Items and Purges segments, then
                       // every backslash, and are compared as plain strings. For example,
                       // "Archive\Inbox\Sub" and "Inbox\Sub" both become "InboxSub". Folders under
                       // Server Connection Folders are never chosen, and when several folders
                       // match, the last one in olmfolderInfo wins.
                       foreach (OLMFolderInfo info in olmfolderInfo)
                       {
                           string trimOLMPath = info.FolderTreePath;
                           // remove code to get given path by user 
                           trimOLMPath = trimOLMPath.Replace("Archive\\", "");
                           trimOLMPath = trimOLMPath.Replace("Recovered_Items\\", "");
                           trimOLMPath = trimOLMPath.Replace("Purges\\", "");
                           trimOLMPath = trimOLMPath.Replace("\\", "");
                           selectedNodePath = selectedNodePath.Replace("Archive\\", "");
                           selectedNodePath = selectedNodePath.Replace("Recovered_Items\\", "");
                           selectedNodePath = selectedNodePath.Replace("Purges\\", "");
                           selectedNodePath = selectedNodePath.Replace("\\", "");
                           if (selectedNodePath == trimOLMPath)
                           {
                               if (!info.FolderPath.Contains("Server Connection Folders\\"))
                               {
                                   SelectedFolderPath = info.FolderPath;
                               }
                           }
                       }
                   }
                   // If no folder matched, SelectedFolderPath stays empty and nothing is loaded.
                   if (SelectedFolderPath != "")
                   {
                       // A new worker is created for each selection, with ImportMessages as its
                       // work and OnLoadCompleted and OnProgressChanged as its handlers. Because
                       // the worker is new, IsBusy is false at the check below.
                       ImportWorker = new BackgroundWorker();
                       ImportWorker.WorkerReportsProgress = true;
                       ImportWorker.WorkerSupportsCancellation = true;
                       ImportWorker.DoWork += ImportMessages;
                       ImportWorker.RunWorkerCompleted += OnLoadCompleted;
                       ImportWorker.ProgressChanged += OnProgressChanged;
                       if (!ImportWorker.IsBusy)
                       {
                           // The progress form is shown before the worker starts, so
                           // ImportMessages can set prStatus from the first entry. Its Canceled
                           // event is wired to OnFormClosing.
                           progressForm = new AlertForm();
                           progressForm.StartPosition = FormStartPosition.CenterScreen;
                           progressForm.Canceled += OnFormClosing;
                           progressForm.Show();
                           ImportWorker.RunWorkerAsync();
                       }
                   }
               }
               catch { throw; }
           }
           catch (Exception ex)
           {
               // Any exception in the selection handling, including those rethrown by the inner
               // block, is shown in a message box instead of leaving the tree event.
               MessageBox.Show(ex.Message);
           }
       }

       

       /// <summary>
       /// Reloads the full mail from the archive entry stored in the header, fills the header
       /// labels, copies attachments into ExtractFolder and writes the body to a file that
       /// BodyBrowser then opens. For a non-mail entry, only the attachment list is cleared.
       /// </summary>
       private void ShowMessage(clsMessageHeader h)
       {
           var fname = h.entry;
           // File infos are handed to olmReader again before the load, as OnFolderSelected does.
           olmReader.SetFileInfos(olmfileInfo);
           OLMMessageInfo obj = olmReader.LoadMessageFromArchiveFile(fname, fname.FileName);
           // Cleared first, so attachments of the previously shown message do not stay listed.
           AttachmentList.Items.Clear();
           if (obj.messagetype == "mail")
           {
               FromLabel.Text = olmReader.JoinAddressNames(obj.MessageInfo.FromEmailAddress);
               SubjectLabel.Text = olmReader.RemoveHTMLTags(obj.MessageInfo.Subject);
               ToLabel.Text = olmReader.JoinAddressNames(obj.MessageInfo.ToEmailAddress);
               CcLabel.Text = olmReader.JoinAddressNames(obj.MessageInfo.CcEmailAddress);
               DateLabel.Text = olmReader.ParseOlmDateTime(obj.MessageInfo.ReceivedTime).ToString();

               // Relies on the Att flag computed during import rather than checking the reloaded
               // message first.
               if (h.Att)
               {
                   try
                   {
                       if (obj.MessageInfo.EmailAttachments.Count > 0)
                       {
                           // Loop for all attachemts
                           foreach (var attachElement in obj.MessageInfo.EmailAttachments)
                           {
                               // If no filename attribute is present, fileName stays empty and the
                               // target path becomes ExtractFolder followed by a backslash.
                               string fileName = string.Empty;
                               string attSize = string.Empty;
                               // Each attachment is a list of name/value attributes. Names are
                               // compared case-insensitively, and a later duplicate overwrites an
                               // earlier value.
                               foreach (var item in attachElement.Attachment)
                               {
                                   if (item.Name.ToLower() == "filename")
                                   {
                                       fileName = item.Value;
                                   }
                                   else if (item.Name.ToLower() == "size")
                                   {
                                       attSize = olmReader.RemoveHTMLTags(item.Value);
                                   }
                               }

                               #region Preparing Attachments



                               // Prepare extraction path
                               string msgPath = ExtractFolder + "\\" + fileName;

                               // Write attachment
                               msgPath = olmReader.CopyFileContents(attachElement.FullPath, msgPath);

                               #endregion

                               #region Adding it to list view
                               // Adding item by col
                               if (folderTree.InvokeRequired)
                                   folderTree.Invoke((MethodInvoker)delegate
                                   {
                                       // Add an icon to the listview
                                       AttachmentList.Items.Add(fileName, FileIcons.AddFileIcon(msgPath));
                                   });
                               else
                               {
                                   // The icon is built from the path returned by CopyFileContents,
                                   // so it matches the file actually written, not just the path
                                   // first composed.
                                   AttachmentList.Items.Add(fileName, FileIcons.AddFileIcon(msgPath));
                               }
                               #endregion
                           }
                       }
                   }
                   catch (Exception e)
                   {
                       // The catch wraps the whole loop, so one failing attachment skips the rest.
                       // The body below is still written and shown.
                       MessageBox.Show(e.Message);
                   }
               }
               string filePath;
               StreamWriter sw;
               // HTML takes precedence over rich text. The rich-text and plain branches both write
               // TextBody to test.txt, so they produce the same file.
               if (obj.MessageInfo.HasHTML == "Yes")
               {
                   // Set path
                   filePath = ExtractFolder + "\\test.html";
                   // Opened with append false, so each shown message replaces test.html in
                   // ExtractFolder. Encoding.UTF8 writes a byte order mark, while the text
                   // branches use StreamWriter's default UTF-8 without one.
                   sw = new StreamWriter(filePath, false, System.Text.Encoding.UTF8);
                   // Write reducted html content
                   sw.Write(olmReader.RemoveHTMLTags(obj.MessageInfo.HTMLBody));
                   // Closing flushes the content to disk before the browser is pointed at the
                   // file.
                   sw.Close();

                   // If file exist, then only redirect web browser
                   if (File.Exists(filePath))
                   {
                       // An absolute local path becomes a file URI, which the browser loads.
                       BodyBrowser.Url = new Uri(filePath);
                   }
               }
               else if (obj.MessageInfo.HasRichText == "Yes")
               {
                   // Same file name as the plain branch, so the latest text body overwrites it.
                   filePath = ExtractFolder + "\\test.txt";

                   // Text Content
                   sw = new StreamWriter(filePath);

                   // Redact the text body to remove special characters and write it to file
                   sw.Write(olmReader.RemoveHTMLTags(obj.MessageInfo.TextBody));
                   sw.Close();

                   // If file exist, then only redirect web browser
                   if (File.Exists(filePath))
                   {
                       // If file exist, Redirect
                       BodyBrowser.Url = new Uri(filePath);
                   }

               }
               else
               {
                   // Fallback for a body that is neither HTML nor rich text. TextBody passes
                   // through RemoveHTMLTags like the other branches.
                   filePath = ExtractFolder + "\\test.txt";

                   // Text Content
                   sw = new StreamWriter(filePath);
                   sw.Write(olmReader.RemoveHTMLTags(obj.MessageInfo.TextBody));
                   sw.Close();
                   if (File.Exists(filePath))
                   {
                       BodyBrowser.Url = new Uri(filePath);
                   }
               }
           }
       }
       /// <summary>
       /// Shows the selected row according to the kind recorded during import.
       /// </summary>
       private void OnMessageSelected(object sender, EventArgs e)
       {
           // SelectedObject is null when no single row is selected; nothing is changed then.
           object p = MessageList.SelectedObject;
           if (p == null)
               return;
           clsMessageHeader header = (clsMessageHeader)p;
           // szTYPE holds the messagetype string copied in ImportMessages, so the same five
           // literals decide the view. Any other value does nothing.
           if (header.szTYPE == "mail")
           {
               ShowMessage(header);
           }
           else if (header.szTYPE == "Contacts")
           {
               ExportContactReport(header);
           }
           else if (header.szTYPE == "Calendar")
           {
               WriteAppointmentReport(header);
           }
           else if (header.szTYPE == "Tasks")
           {
               WriteTaskReport(header);
           }
           else if (header.szTYPE == "Notes")
           {
               ExportNote(header);
           }
       }

       /// <summary>
       /// Builds an HTML fragment from the note's creation date, title and body, writes it to
       /// test.html (the same file used for HTML mail) and shows it. Each field is skipped when
       /// null or empty. With no noteData, nothing is written and the browser keeps its page.
       /// </summary>
       private void ExportNote(clsMessageHeader header)
       {
           NoteInfoData noteData = header.noteInfoData;
           System.Text.StringBuilder str = new System.Text.StringBuilder();
           string con = "";
           if (noteData != null)
           {
               if (noteData.OPFNoteCopyCreationDate != null)
               {
                   con = "Creation Date : ";
                   if (!string.IsNullOrEmpty(noteData.OPFNoteCopyCreationDate))
                   {
                       // HtmlEncode makes the text show literally instead of being parsed as
                       // markup. For example, a title "A<B" is written as "Title : A&lt;B<br/>".
                       con = con + System.Net.WebUtility.HtmlEncode(noteData.OPFNoteCopyCreationDate);
                       con = con + "<br/>";
                       str.Append(con);
                       str.AppendLine();
                   }

               }
               if (noteData.OPFNoteCopyTitle != null)
               {
                   con = "Title : ";
                   if (!string.IsNullOrEmpty(noteData.OPFNoteCopyTitle))
                   {
                       con = con + System.Net.WebUtility.HtmlEncode(noteData.OPFNoteCopyTitle);
                       con = con + "<br/>";
                       str.Append(con);
                       str.AppendLine();
                   }
               }
               if (noteData.OPFNoteCopyText != null)
               {
                   con = "Body : ";
                   if (!string.IsNullOrEmpty(noteData.OPFNoteCopyText))
                   {
                       con = con + System.Net.WebUtility.HtmlEncode(noteData.OPFNoteCopyText);
                       con = con + "<br/>";
                       str.Append(con);
                       str.AppendLine();
                   }
               }
               // Overwrites test.html with StreamWriter's default UTF-8 encoding, replacing
               // whatever mail or note was shown before.
               string filePath = ExtractFolder + "\\test.html";
               StreamWriter sw = new StreamWriter(filePath);
               sw.Write(str.ToString());
               sw.Close();
               // The browser is redirected only when the file is found after the write.
               if (System.IO.File.Exists(filePath))
               {
                   BodyBrowser.Url = new Uri(filePath);
               }

           }
       }
   }
}
