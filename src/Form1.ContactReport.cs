/*
 * Builds a plain-text contact report from one message item's contact data, writes it to a file
 * named contact.html in ExtractFolder, and points BodyBrowser at that file. ExportContactReport is
 * the only method shown. For each contact property that has a value, it looks up a label from
 * DataMigrationApp.Resource, using the property name as the key, and appends the label and the
 * value. Each piece is HTML-encoded and collected in a StringBuilder in the fixed order of the
 * blocks below. The file is written and closed before BodyBrowser is given its address, so the
 * browser reads a finished file.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;

namespace GalreNor
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Produces the report for itemData in three stages: collect the field lines, write them to
		/// disk, then show the file. Each field adds at most one entry, in the order the blocks
		/// appear, so moving a block moves its line in the report. The first six fields are skipped
		/// when they are null or when TextUtils.SafeStr makes them empty. Every later field is
		/// skipped only when it is null. The method returns nothing, and its only visible effects
		/// are the file on disk and the BodyBrowser address.
		/// </summary>
		private void ExportContactReport(clsMessageHeader itemData)
		{
                // If itemData itself is null, this member access throws NullReferenceException
                // before anything is written. Only a null contactInfoData is handled quietly, by
                // the guard below.
                ContactInfoData contact = itemData.contactInfoData;

                // Collects every field entry in memory, so the file is opened and written in one
                // step at the end rather than once per field.
                StringBuilder report = new StringBuilder();
                // Scratch text for one entry at a time. Each block assigns it fresh from the
                // resource label before adding to it, so nothing carries over between fields, and
                // the initial empty value is never used.
                string columnName = "";

                // When the item has no contact data, no file is written and BodyBrowser is left
                // alone, so whatever it showed before stays on screen and any earlier contact.html
                // is not touched.
                if (contact != null) {

                    // The first six fields use a two-step filter: the property must be non-null,
                    // and TextUtils.SafeStr of it must be non-empty. A value that SafeStr turns
                    // into an empty string adds nothing, not even its label.
                    if (contact.OPFContactCopyDefaultEmailAddress != null) {
                        // The resource key is the property name spelled exactly the same. Renaming
                        // the property without renaming its resource entry would leave this label
                        // looking up a key that may not exist.
                        columnName = DataMigrationApp.Resource("OPFContactCopyDefaultEmailAddress");
                        // SafeStr is called twice on the same property, once for this test and
                        // once for the text that is appended. Both calls must agree for the check
                        // to describe what is printed.
                        if (!string.IsNullOrEmpty(TextUtils.SafeStr(contact.OPFContactCopyDefaultEmailAddress))) {
                            // The SafeStr result is appended, not the raw property. For these six
                            // fields the printed text is whatever SafeStr makes of the value.
                            columnName += TextUtils.SafeStr(contact.OPFContactCopyDefaultEmailAddress);
                            // The line break becomes part of the text that is encoded, and
                            // AppendLine below adds Environment.NewLine after it. For example,
                            // label "Email: " with value "a@b" gives "Email: a@b\n", followed by
                            // "\r\n" on Windows.
                            columnName += "\n";
                            // Encoding runs after the label and value are joined. The resource
                            // label is therefore encoded together with the value, and each piece
                            // is encoded exactly once before it enters the report.
                            columnName = TextUtils.HtmlEncode(columnName);

                            report.Append(columnName);
                            report.AppendLine();
                        }
                    }
                    // Uses the same SafeStr-based filter as the default email entry. A non-null IM
                    // address that SafeStr reduces to an empty string is left out of the report
                    // completely.
                    if (contact.OPFContactCopyDefaultIMAddress != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyDefaultIMAddress");
                        if (!string.IsNullOrEmpty(TextUtils.SafeStr(contact.OPFContactCopyDefaultIMAddress))) {
                            columnName += TextUtils.SafeStr(contact.OPFContactCopyDefaultIMAddress);
                            columnName += "\n";
                            columnName = TextUtils.HtmlEncode(columnName);

                            report.Append(columnName);
                            report.AppendLine();
                        }
                    }
                    // The whole list property goes through SafeStr as one value and becomes a
                    // single entry under one label. It does not produce one line per address.
                    if (contact.OPFContactCopyEmailAddressList != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyEmailAddressList");
                        if (!string.IsNullOrEmpty(TextUtils.SafeStr(contact.OPFContactCopyEmailAddressList))) {
                            columnName += TextUtils.SafeStr(contact.OPFContactCopyEmailAddressList);
                            columnName += "\n";
                            columnName = TextUtils.HtmlEncode(columnName);

                            report.Append(columnName);
                            report.AppendLine();
                        }
                    }
                    // Numbered list properties have their own resource keys. When the base list,
                    // List1 and List2 all have content, three separate list entries appear one
                    // after another.
                    if (contact.OPFContactCopyEmailAddressList1 != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyEmailAddressList1");
                        if (!string.IsNullOrEmpty(TextUtils.SafeStr(contact.OPFContactCopyEmailAddressList1))) {
                            columnName += TextUtils.SafeStr(contact.OPFContactCopyEmailAddressList1);
                            columnName += "\n";
                            columnName = TextUtils.HtmlEncode(columnName);

                            report.Append(columnName);
                            report.AppendLine();
                        }
                    }
                    if (contact.OPFContactCopyEmailAddressList2 != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyEmailAddressList2");
                        if (!string.IsNullOrEmpty(TextUtils.SafeStr(contact.OPFContactCopyEmailAddressList2))) {
                            columnName += TextUtils.SafeStr(contact.OPFContactCopyEmailAddressList2);
                            columnName += "\n";
                            columnName = TextUtils.HtmlEncode(columnName);

                            report.Append(columnName);
                            report.AppendLine();
                        }
                    }
                    // This is the last field with the SafeStr emptiness test. Every block after
                    // this one checks only for null.
                    if (contact.OPFContactCopyIMAddressList != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyIMAddressList");
                        if (!string.IsNullOrEmpty(TextUtils.SafeStr(contact.OPFContactCopyIMAddressList))) {
                            columnName += TextUtils.SafeStr(contact.OPFContactCopyIMAddressList);
                            columnName += "\n";
                            columnName = TextUtils.HtmlEncode(columnName);

                            report.Append(columnName);
                            report.AppendLine();
                        }
                    }
                    // From here on, an empty but non-null value still produces an entry containing
                    // only the label and the line breaks. The value is concatenated as it is,
                    // without going through SafeStr.
                    if (contact.OPFContactCopyDueDateTime != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyDueDateTime");
                        // String concatenation uses the value's ToString() text. If the property
                        // is not a string, the printed form, such as a date layout, is that type's
                        // default.
                        columnName += contact.OPFContactCopyDueDateTime;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    // The start time is written after the due time only because of block order.
                    // The report does not sort entries by date or by label.
                    if (contact.OPFContactCopyStartDateTime != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyStartDateTime");
                        columnName += contact.OPFContactCopyStartDateTime;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    // Follows the same null-only rule. A value such as an anniversary is printed
                    // in whatever text form concatenation gives it.
                    if (contact.OPFContactCopyAnniversary != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyAnniversary");
                        columnName += contact.OPFContactCopyAnniversary;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    // The assistant phone entry comes before business fields such as fax and home
                    // page. Phone numbers are not grouped together in the report.
                    if (contact.OPFContactCopyAssistantPhone != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyAssistantPhone");
                        columnName += contact.OPFContactCopyAssistantPhone;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    if (contact.OPFContactCopyAstrologySign != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyAstrologySign");
                        columnName += contact.OPFContactCopyAstrologySign;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    if (contact.OPFContactCopyBloodType != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyBloodType");
                        columnName += contact.OPFContactCopyBloodType;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    // Business fields do not all sit together. Fax, home page and second phone
                    // come here, and Age and Birthday break the group before city and company
                    // continue.
                    if (contact.OPFContactCopyBusinessFax != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyBusinessFax");
                        columnName += contact.OPFContactCopyBusinessFax;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    if (contact.OPFContactCopyBusinessHomePage != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyBusinessHomePage");
                        columnName += contact.OPFContactCopyBusinessHomePage;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    // The second business phone is printed before the main business phone further
                    // down, again only because of block order.
                    if (contact.OPFContactCopyBusinessPhone2 != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyBusinessPhone2");
                        columnName += contact.OPFContactCopyBusinessPhone2;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    // Age sits between business entries. Moving it next to Birthday or elsewhere
                    // means moving the whole block.
                    if (contact.OPFContactCopyAge != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyAge");
                        columnName += contact.OPFContactCopyAge;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    if (contact.OPFContactCopyBirthday != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyBirthday");
                        columnName += contact.OPFContactCopyBirthday;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    // The business address is split across city, company, country, department,
                    // office, state, street, title and zip. Each one is a separate entry in that
                    // order, not a single address line.
                    if (contact.OPFContactCopyBusinessCity != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyBusinessCity");
                        columnName += contact.OPFContactCopyBusinessCity;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    if (contact.OPFContactCopyBusinessCompany != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyBusinessCompany");
                        columnName += contact.OPFContactCopyBusinessCompany;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    // The business phone and cell phone come after company and before country, so
                    // phone and address entries are mixed in this part of the report.
                    if (contact.OPFContactCopyBusinessPhone != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyBusinessPhone");
                        columnName += contact.OPFContactCopyBusinessPhone;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    if (contact.OPFContactCopyCellPhone != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyCellPhone");
                        columnName += contact.OPFContactCopyCellPhone;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    if (contact.OPFContactCopyBusinessCountry != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyBusinessCountry");
                        columnName += contact.OPFContactCopyBusinessCountry;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    if (contact.OPFContactCopyBusinessDepartment != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyBusinessDepartment");
                        columnName += contact.OPFContactCopyBusinessDepartment;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    if (contact.OPFContactCopyBusinessOffice != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyBusinessOffice");
                        columnName += contact.OPFContactCopyBusinessOffice;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    if (contact.OPFContactCopyBusinessState != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyBusinessState");
                        columnName += contact.OPFContactCopyBusinessState;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    // Any line breaks inside a multi-line street value pass through encoding along
                    // with the entry's own trailing "\n". The value is not split into separate
                    // entries.
                    if (contact.OPFContactCopyBusinessStreetAddress != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyBusinessStreetAddress");
                        columnName += contact.OPFContactCopyBusinessStreetAddress;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    if (contact.OPFContactCopyBusinessTitle != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyBusinessTitle");
                        columnName += contact.OPFContactCopyBusinessTitle;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    // Zip closes the business address run, and name fields follow.
                    if (contact.OPFContactCopyBusinessZip != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyBusinessZip");
                        columnName += contact.OPFContactCopyBusinessZip;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    // The display name and the separate first and last names can all appear, so
                    // the same name text may be shown more than once.
                    if (contact.OPFContactCopyDisplayName != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyDisplayName");
                        columnName += contact.OPFContactCopyDisplayName;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    if (contact.OPFContactCopyFirstName != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyFirstName");
                        columnName += contact.OPFContactCopyFirstName;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    // The middle name is not printed here between first and last. It appears much
                    // later, before the nickname, because of where its block sits.
                    if (contact.OPFContactCopyLastName != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyLastName");
                        columnName += contact.OPFContactCopyLastName;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    // Modification date follows the same rule: any non-null value is shown in its
                    // default text form.
                    if (contact.OPFContactCopyModDate != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyModDate");
                        columnName += contact.OPFContactCopyModDate;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    // Notes and NotesPlain are independent. When both are set, both entries are
                    // written, so the note text can appear twice in different forms.
                    if (contact.OPFContactCopyNotes != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyNotes");
                        columnName += contact.OPFContactCopyNotes;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    // A plain-text notes value is still encoded like every other entry. No field
                    // here is written to the report without going through HtmlEncode.
                    if (contact.OPFContactCopyNotesPlain != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyNotesPlain");
                        columnName += contact.OPFContactCopyNotesPlain;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    // This key and the next one lack the "Copy" part of the other names. The
                    // resource key still has to match the property name exactly for the label
                    // lookup.
                    if (contact.OPFContactGetFlagStatus != null) {
                        columnName = DataMigrationApp.Resource("OPFContactGetFlagStatus");
                        columnName += contact.OPFContactGetFlagStatus;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    // The contact type is printed through concatenation. A non-string type shows
                    // as its ToString() text.
                    if (contact.OPFContactType != null) {
                        columnName = DataMigrationApp.Resource("OPFContactType");
                        columnName += contact.OPFContactType;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    // The home address runs city, country, state, street, zip. This is not the
                    // order used for the business address, which puts state before street and zip.
                    if (contact.OPFContactCopyHomeCity != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyHomeCity");
                        columnName += contact.OPFContactCopyHomeCity;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    if (contact.OPFContactCopyHomeCountry != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyHomeCountry");
                        columnName += contact.OPFContactCopyHomeCountry;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    if (contact.OPFContactCopyHomeState != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyHomeState");
                        columnName += contact.OPFContactCopyHomeState;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    if (contact.OPFContactCopyHomeStreetAddress != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyHomeStreetAddress");
                        columnName += contact.OPFContactCopyHomeStreetAddress;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    if (contact.OPFContactCopyHomeZip != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyHomeZip");
                        columnName += contact.OPFContactCopyHomeZip;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    // Children comes right after the home address and before the custom data
                    // fields, only because of block order.
                    if (contact.OPFContactCopyChildren != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyChildren");
                        columnName += contact.OPFContactCopyChildren;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    // The numbered custom data entries here are separate properties from the
                    // CustomData5 to CustomData8 entries near the end. Custom5Data and CustomData5
                    // can therefore both appear, each under its own label.
                    if (contact.OPFContactCopyCustom1Data != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyCustom1Data");
                        columnName += contact.OPFContactCopyCustom1Data;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    if (contact.OPFContactCopyCustom2Data != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyCustom2Data");
                        columnName += contact.OPFContactCopyCustom2Data;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    if (contact.OPFContactCopyCustom3Data != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyCustom3Data");
                        columnName += contact.OPFContactCopyCustom3Data;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    if (contact.OPFContactCopyCustom4Data != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyCustom4Data");
                        columnName += contact.OPFContactCopyCustom4Data;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    if (contact.OPFContactCopyCustom5Data != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyCustom5Data");
                        columnName += contact.OPFContactCopyCustom5Data;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    // Each of the three custom dates has its own resource key and entry. An empty
                    // string in any of them still prints its label.
                    if (contact.OPFContactCopyCustomDate1 != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyCustomDate1");
                        columnName += contact.OPFContactCopyCustomDate1;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    if (contact.OPFContactCopyCustomDate2 != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyCustomDate2");
                        columnName += contact.OPFContactCopyCustomDate2;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    if (contact.OPFContactCopyCustomDate3 != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyCustomDate3");
                        columnName += contact.OPFContactCopyCustomDate3;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    // The four custom phone fields follow one another, each shown only when not
                    // null.
                    if (contact.OPFContactCopyCustomPhone1 != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyCustomPhone1");
                        columnName += contact.OPFContactCopyCustomPhone1;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    if (contact.OPFContactCopyCustomPhone2 != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyCustomPhone2");
                        columnName += contact.OPFContactCopyCustomPhone2;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    if (contact.OPFContactCopyCustomPhone3 != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyCustomPhone3");
                        columnName += contact.OPFContactCopyCustomPhone3;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    if (contact.OPFContactCopyCustomPhone4 != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyCustomPhone4");
                        columnName += contact.OPFContactCopyCustomPhone4;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    // Furigana children's names are printed apart from the Children entry above.
                    // Both can appear.
                    if (contact.OPFContactCopyFuriganaChildrensNames != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyFuriganaChildrensNames");
                        columnName += contact.OPFContactCopyFuriganaChildrensNames;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    // Home fax and the two home phones come after the custom fields, not next to
                    // the home address entries.
                    if (contact.OPFContactCopyHomeFax != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyHomeFax");
                        columnName += contact.OPFContactCopyHomeFax;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    if (contact.OPFContactCopyHomePhone != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyHomePhone");
                        columnName += contact.OPFContactCopyHomePhone;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    if (contact.OPFContactCopyHomePhone2 != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyHomePhone2");
                        columnName += contact.OPFContactCopyHomePhone2;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    // Home web page text is encoded with its label like any other value. No link
                    // markup is added around it.
                    if (contact.OPFContactCopyHomeWebPage != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyHomeWebPage");
                        columnName += contact.OPFContactCopyHomeWebPage;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    if (contact.OPFContactCopyInterests != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyInterests");
                        columnName += contact.OPFContactCopyInterests;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    // The middle name appears here, well after first and last names. Readers of
                    // the report see the parts of the name in separate places.
                    if (contact.OPFContactCopyMiddleName != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyMiddleName");
                        columnName += contact.OPFContactCopyMiddleName;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    if (contact.OPFContactCopyNickName != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyNickName");
                        columnName += contact.OPFContactCopyNickName;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    // The "other" address uses the order city, country, fax, phone, state, street,
                    // zip, so fax and phone fall inside the address entries.
                    if (contact.OPFContactCopyOtherCity != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyOtherCity");
                        columnName += contact.OPFContactCopyOtherCity;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    if (contact.OPFContactCopyOtherCountry != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyOtherCountry");
                        columnName += contact.OPFContactCopyOtherCountry;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    if (contact.OPFContactCopyOtherFax != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyOtherFax");
                        columnName += contact.OPFContactCopyOtherFax;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    if (contact.OPFContactCopyOtherPhone != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyOtherPhone");
                        columnName += contact.OPFContactCopyOtherPhone;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    if (contact.OPFContactCopyOtherState != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyOtherState");
                        columnName += contact.OPFContactCopyOtherState;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    if (contact.OPFContactCopyOtherStreetAddress != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyOtherStreetAddress");
                        columnName += contact.OPFContactCopyOtherStreetAddress;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    if (contact.OPFContactCopyOtherZip != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyOtherZip");
                        columnName += contact.OPFContactCopyOtherZip;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    // Pager and radio phone are printed after the other address rather than with
                    // the other phone entries.
                    if (contact.OPFContactCopyPager != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyPager");
                        columnName += contact.OPFContactCopyPager;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    if (contact.OPFContactCopyRadioPhone != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyRadioPhone");
                        columnName += contact.OPFContactCopyRadioPhone;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    // The name suffix entry is printed near the end, apart from the other name
                    // parts.
                    if (contact.OPFContactCopySetNameSuffix != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopySetNameSuffix");
                        columnName += contact.OPFContactCopySetNameSuffix;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    // Spouse's name follows the suffix, and the title follows it. Each is shown
                    // only when not null.
                    if (contact.OPFContactCopySpousesName != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopySpousesName");
                        columnName += contact.OPFContactCopySpousesName;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    if (contact.OPFContactCopyTitle != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCopyTitle");
                        columnName += contact.OPFContactCopyTitle;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    // These four properties lack the "Copy" part of the name. They are printed
                    // after every Custom1Data to Custom5Data entry.
                    if (contact.OPFContactCustomData5 != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCustomData5");
                        columnName += contact.OPFContactCustomData5;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    if (contact.OPFContactCustomData6 != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCustomData6");
                        columnName += contact.OPFContactCustomData6;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    if (contact.OPFContactCustomData7 != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCustomData7");
                        columnName += contact.OPFContactCustomData7;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    if (contact.OPFContactCustomData8 != null) {
                        columnName = DataMigrationApp.Resource("OPFContactCustomData8");
                        columnName += contact.OPFContactCustomData8;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }
                    // Main phone is the last entry in the report, so anything added after this
                    // block would appear below it.
                    if (contact.OPFContactMainPhone != null) {
                        columnName = DataMigrationApp.Resource("OPFContactMainPhone");
                        columnName += contact.OPFContactMainPhone;
                        columnName += "\n";
                        columnName = TextUtils.HtmlEncode(columnName);

                        report.Append(columnName);
                        report.AppendLine();
                    }

                    // Every export uses the same file name in ExtractFolder, so each call replaces
                    // the previous report. The Uri built later needs this to be an absolute path,
                    // because the Uri constructor throws on a relative one.
                    string tempHtmlFile = ExtractFolder + "\\contact.html";
                    // This StreamWriter constructor creates the file, or truncates an existing
                    // one, and writes UTF-8 by default.
                    StreamWriter htmlFile = new StreamWriter(tempHtmlFile);

                    // The whole report is written in one call. The file holds only the encoded
                    // entries and their line breaks, with no other markup added here.
                    htmlFile.Write(report.ToString());
                    // Closing flushes the buffered text and releases the file before BodyBrowser
                    // is pointed at it. Without it the page could load before all the text reached
                    // the disk, or the file could still be held open.
                    htmlFile.Close();
                    // Navigation happens only when the file is found on disk after writing. A
                    // failed write would already have thrown, so this check only decides whether
                    // BodyBrowser gets an address.
                    if (File.Exists(tempHtmlFile)) {
                        // An absolute Windows path becomes a file URI here, and assigning it to
                        // Url points BodyBrowser at the freshly written contact.html.
                        BodyBrowser.Url = new Uri(tempHtmlFile);
                    }
                }
		}
	}
}
