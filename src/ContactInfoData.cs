/*
 * Holds one contact's data as a flat set of read/write properties, each backed one-to-one by a
 * private field declared at the end of the class. Six properties hold lists of OLMEmailAddress,
 * and every other property holds a string, including values that read as dates, flags, permissions
 * and ages. No member parses, validates, copies or links values: a setter stores exactly what it
 * is given, and the getter hands that same value back. The class has no constructor and no field
 * initializers, so every property reads null until something assigns it, and callers can fill and
 * read the properties in any order.
 */
namespace GalreNor
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// A plain mutable class with only the compiler-provided parameterless constructor, so new
    /// ContactInfoData() yields an object whose fields are all null.
    /// </summary>
    public class ContactInfoData
    {
            // Properties
            public System.Collections.Generic.List<OLMEmailAddress> OPFContactCopyDefaultEmailAddress
        {
            // The getter returns the stored list reference itself, not a copy, so Add or Remove on
            // the returned list changes what this object holds. For example, after assigning a new
            // empty list here and calling Add once on the caller's own variable, this property's
            // Count reads 1. Until a list is assigned the getter returns null, so calling Add
            // directly on it throws NullReferenceException.
            get { return defaultEmailAddress; }
            set { defaultEmailAddress = value; }
        }

        /// <summary>
        /// Typed as a list of OLMEmailAddress like the email properties, but kept in its own field;
        /// the class never compares it with the IM address list below or fills it from that list.
        /// </summary>
        public System.Collections.Generic.List<OLMEmailAddress> OPFContactCopyDefaultIMAddress
        {
            get { return defaultIMAddress; }
            set { defaultIMAddress = value; }
        }

        /// <summary>
        /// The three email address lists (this one and the 1 and 2 variants) are independent
        /// fields, so assigning one leaves the others untouched. Assigning the same list instance
        /// to two of them makes both properties share it, so a change made through either shows in
        /// both.
        /// </summary>
        public System.Collections.Generic.List<OLMEmailAddress> OPFContactCopyEmailAddressList
        {
            get { return emailAddressList; }
            set { emailAddressList = value; }
        }

        public System.Collections.Generic.List<OLMEmailAddress> OPFContactCopyEmailAddressList1
        {
            get { return emailAddressList1; }
            set { emailAddressList1 = value; }
        }

        public System.Collections.Generic.List<OLMEmailAddress> OPFContactCopyEmailAddressList2
        {
            get { return emailAddressList2; }
            set { emailAddressList2 = value; }
        }

        /// <summary>
        /// As with the other list properties, assigning null is accepted and simply makes the
        /// getter return null again.
        /// </summary>
        public System.Collections.Generic.List<OLMEmailAddress> OPFContactCopyIMAddressList
        {
            get { return imAddressList; }
            set { imAddressList = value; }
        }

        /// <summary>
        /// Date-like values are kept as strings with no parsing or format check, so whatever text a
        /// caller stores, even an empty string, comes back unchanged; converting it to a date type
        /// is up to the code that reads it.
        /// </summary>
        public string OPFContactCopyDueDateTime
        {
            get { return dueDateTime; }
            set { dueDateTime = value; }
        }

        public string OPFContactCopyStartDateTime
        {
            get { return startDateTime; }
            set { startDateTime = value; }
        }

        public string OPFContactCopyAnniversary
        {
            get { return anniversary; }
            set { anniversary = value; }
        }

        public string OPFContactCopyAssistantPhone
        {
            get { return assistantPhone; }
            set { assistantPhone = value; }

        }

        public string OPFContactCopyAstrologySign
        {
            get { return astrologySign; }
            set { astrologySign = value; }
        }

        public string OPFContactCopyBloodType
        {
            get { return bloodType; }
            set { bloodType = value; }
        }

        public string OPFContactCopyBusinessFax
        {
            get { return businessFax; }
            set { businessFax = value; }
        }

        public string OPFContactCopyBusinessHomePage
        {
            get { return businessHomePage; }
            set { businessHomePage = value; }
        }

        public string OPFContactCopyBusinessPhone2
        {
            get { return businessPhone2; }
            set { businessPhone2 = value; }
        }

        /// <summary>
        /// Although it reads like a yes/no flag, this property is a string: the class stores any
        /// text, and a null, empty or unexpected value is returned as is rather than mapped to true
        /// or false.
        /// </summary>
        public string OPFContactCanDelete
        {
            get { return canDelete; }
            set { canDelete = value; }
        }

        public string OPFContactCanEdit
        {
            get { return canEdit; }
            set { canEdit = value; }
        }

        /// <summary>
        /// Stored as a string and not computed from the birthday property, so the two values can
        /// disagree; setting one never updates the other.
        /// </summary>
        public string OPFContactCopyAge
        {
            get { return age; }
            set { age = value; }
        }

        public string OPFContactCopyBirthday
        {
            get { return birthday; }
            set { birthday = value; }
        }

        public string OPFContactCopyBusinessCity
        {
            get { return businessCity; }
            set { businessCity = value; }
        }

        public string OPFContactCopyBusinessCompany
        {
            get { return businessCompany; }
            set { businessCompany = value; }
        }

        public string OPFContactCopyBusinessPhone
        {
            get { return businessPhone; }
            set { businessPhone = value; }
        }

        public string OPFContactCopyCellPhone
        {
            get { return cellPhone; }
            set { cellPhone = value; }
        }

        public string OPFContactCopyBusinessCountry
        {
            get { return businessCountry; }
            set { businessCountry = value; }
        }

        public string OPFContactCopyBusinessDepartment
        {
            get { return businessDepartment; }
            set { businessDepartment = value; }
        }

        public string OPFContactCopyBusinessOffice
        {
            get { return businessOffice; }
            set { businessOffice = value; }
        }

        public string OPFContactCopyBusinessState
        {
            get { return businessState; }
            set { businessState = value; }
        }

        public string OPFContactCopyBusinessStreetAddress
        {
            get { return businessStreetAddress; }
            set { businessStreetAddress = value; }
        }

        public string OPFContactCopyBusinessTitle
        {
            get { return businessTitle; }
            set { businessTitle = value; }
        }

        public string OPFContactCopyBusinessZip
        {
            get { return businessZip; }
            set { businessZip = value; }
        }

        /// <summary>
        /// The image is held as a single string; the class does not check its length or content and
        /// keeps the full text for as long as the object lives.
        /// </summary>
        public string OPFContactCopyContactImage
        {
            get { return contactImage; }
            set { contactImage = value; }
        }

        /// <summary>
        /// The display name has its own field and is not built from the first, middle, last name or
        /// suffix properties, so changing those leaves it as it was.
        /// </summary>
        public string OPFContactCopyDisplayName
        {
            get { return displayName; }
            set { displayName = value; }
        }

        public string OPFContactCopyFirstName
        {
            get { return firstName; }
            set { firstName = value; }
        }

        public string OPFContactCopyLastName
        {
            get { return lastName; }
            set { lastName = value; }
        }

        public string OPFContactCopyModDate
        {
            get { return modDate; }
            set { modDate = value; }
        }

        /// <summary>
        /// Notes and plain notes are separate fields. Setting this property does not derive or
        /// refresh the plain-text one, so a caller who changes one must set the other too if both
        /// are to match.
        /// </summary>
        public string OPFContactCopyNotes
        {
            get { return notes; }
            set { notes = value; }
        }

        public string OPFContactCopyNotesPlain
        {
            get { return notesPlain; }
            set { notesPlain = value; }
        }

        /// <summary>
        /// The Get in the name does not limit this member: it has a public setter like every other
        /// property here, and flagStatus changes only through it.
        /// </summary>
        public string OPFContactGetFlagStatus
        {
            get { return flagStatus; }
            set { flagStatus = value; }
        }

        /// <summary>
        /// Holds a string rather than a bool, so a reader that needs a truth value has to interpret
        /// the stored text itself.
        /// </summary>
        public string OPFContactIsJapaneseContact
        {
            get { return isJapaneseContact; }
            set { isJapaneseContact = value; }
        }

        /// <summary>
        /// The contact type is free text here; no set of allowed values is enforced, and an unset
        /// object reports null.
        /// </summary>
        public string OPFContactType
        {
            get { return contactType; }
            set { contactType = value; }
        }

        public string OPFContactCopyHomeCity
        {
            get { return homeCity; }
            set { homeCity = value; }
        }

        public string OPFContactCopyHomeCountry
        {
            get { return homeCountry; }
            set { homeCountry = value; }
        }

        public string OPFContactCopyHomeState
        {
            get { return homeState; }
            set { homeState = value; }
        }

        public string OPFContactCopyHomeStreetAddress
        {
            get { return homeStreetAddress; }
            set { homeStreetAddress = value; }
        }

        public string OPFContactCopyHomeZip
        {
            get { return homeZip; }
            set { homeZip = value; }
        }

        public string OPFContactCopyChildren
        {
            get { return children; }
            set { children = value; }
        }

        /// <summary>
        /// The five numbered custom data properties each back their own field. They are not an
        /// indexable collection, so code that loops over them must name each property.
        /// </summary>
        public string OPFContactCopyCustom1Data
        {
            get { return custom1Data; }
            set { custom1Data = value; }
        }

        public string OPFContactCopyCustom2Data
        {
            get { return custom2Data; }
            set { custom2Data = value; }
        }

        public string OPFContactCopyCustom3Data
        {
            get { return custom3Data; }
            set { custom3Data = value; }
        }

        public string OPFContactCopyCustom4Data
        {
            get { return custom4Data; }
            set { custom4Data = value; }
        }

        public string OPFContactCopyCustom5Data
        {
            get { return custom5Data; }
            set { custom5Data = value; }
        }

        /// <summary>
        /// Custom dates follow the same rule as the other date-like strings above: they are stored
        /// and returned unchanged.
        /// </summary>
        public string OPFContactCopyCustomDate1
        {
            get { return customDate1; }
            set { customDate1 = value; }
        }

        public string OPFContactCopyCustomDate2
        {
            get { return customDate2; }
            set { customDate2 = value; }
        }

        public string OPFContactCopyCustomDate3
        {
            get { return customDate3; }
            set { customDate3 = value; }
        }

        public string OPFContactCopyCustomPhone1
        {
            get { return customPhone1; }
            set { customPhone1 = value; }
        }

        public string OPFContactCopyCustomPhone2
        {
            get { return customPhone2; }
            set { customPhone2 = value; }
        }

        public string OPFContactCopyCustomPhone3
        {

            get { return customPhone3; }
            set { customPhone3 = value; }
        }

        public string OPFContactCopyCustomPhone4
        {
            get { return customPhone4; }
            set { customPhone4 = value; }
        }

        public string OPFContactCopyFuriganaChildrensNames
        {
            get { return furiganaChildrensNames; }
            set { furiganaChildrensNames = value; }
        }

        public string OPFContactCopyHomeFax
        {
            get { return homeFax; }
            set { homeFax = value; }
        }

        public string OPFContactCopyHomePhone
        {
            get { return homePhone; }
            set { homePhone = value; }
        }

        public string OPFContactCopyHomePhone2
        {
            get { return homePhone2; }
            set { homePhone2 = value; }
        }

        public string OPFContactCopyHomeWebPage
        {
            get { return homeWebPage; }
            set { homeWebPage = value; }
        }

        public string OPFContactCopyInterests
        {
            get { return interests; }
            set { interests = value; }
        }

        public string OPFContactCopyMiddleName
        {
            get { return middleName; }
            set { middleName = value; }
        }

        public string OPFContactCopyNickName
        {
            get { return nickName; }
            set { nickName = value; }
        }

        public string OPFContactCopyOtherCity
        {
            get { return otherCity; }
            set { otherCity = value; }
        }

        public string OPFContactCopyOtherCountry
        {
            get { return otherCountry; }
            set { otherCountry = value; }
        }

        public string OPFContactCopyOtherFax
        {
            get { return otherFax; }
            set { otherFax = value; }
        }

        public string OPFContactCopyOtherPhone
        {
            get { return otherPhone; }
            set { otherPhone = value; }
        }

        public string OPFContactCopyOtherState
        {
            get { return otherState; }
            set { otherState = value; }
        }

        public string OPFContactCopyOtherStreetAddress
        {
            get { return otherStreetAddress; }
            set { otherStreetAddress = value; }
        }

        public string OPFContactCopyOtherZip
        {
            get { return otherZip; }
            set { otherZip = value; }
        }

        public string OPFContactCopyPager
        {
            get { return pager; }
            set { pager = value; }
        }

        public string OPFContactCopyRadioPhone
        {
            get { return radioPhone; }
            set { radioPhone = value; }
        }

        /// <summary>
        /// The Set in the name does not make this write-only; it is an ordinary read/write property
        /// over nameSuffix.
        /// </summary>
        public string OPFContactCopySetNameSuffix
        {
            get { return nameSuffix; }
            set { nameSuffix = value; }
        }

        public string OPFContactCopySpousesName
        {
            get { return spousesName; }
            set { spousesName = value; }
        }

        /// <summary>
        /// OPFContactCopyTitle backs title, a field separate from businessTitle behind
        /// OPFContactCopyBusinessTitle, so writing one does not change the other.
        /// </summary>
        public string OPFContactCopyTitle
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// OPFContactCustomData5 to 8 use the fields customData5 to customData8, which are separate
        /// from custom5Data behind OPFContactCopyCustom5Data. Writing OPFContactCustomData5
        /// therefore leaves OPFContactCopyCustom5Data unchanged.
        /// </summary>
        public string OPFContactCustomData5
        {
            get { return customData5; }
            set { customData5 = value; }
        }

        public string OPFContactCustomData6
        {
            get { return customData6; }
            set { customData6 = value; }
        }

        public string OPFContactCustomData7
        {

            get { return customData7; }
            set { customData7 = value; }
        }

        public string OPFContactCustomData8
        {
            get { return customData8; }
            set { customData8 = value; }
        }

        /// <summary>
        /// Kept apart from the business, home, cell and custom phone properties; none of them is
        /// filled from another.
        /// </summary>
        public string OPFContactMainPhone
        {
            get { return mainPhone; }
            set { mainPhone = value; }
        }

        // Fields
        private System.Collections.Generic.List<OLMEmailAddress> defaultEmailAddress;
            /// <summary>
            /// Together with the field above, these six list fields start out null because nothing
            /// initializes them, and each property getter returns its field directly.
            /// </summary>
            private System.Collections.Generic.List<OLMEmailAddress> defaultIMAddress;
            private System.Collections.Generic.List<OLMEmailAddress> emailAddressList;
            private System.Collections.Generic.List<OLMEmailAddress> emailAddressList1;
            private System.Collections.Generic.List<OLMEmailAddress> emailAddressList2;
            private System.Collections.Generic.List<OLMEmailAddress> imAddressList;
            /// <summary>
            /// Each string field below is private and touched only by its property's getter and
            /// setter. Strings are immutable, so a stored value changes only when a new one is
            /// assigned through that setter.
            /// </summary>
            private string dueDateTime;
            private string startDateTime;
            private string anniversary;
            private string assistantPhone;
            private string astrologySign;
            private string bloodType;
            private string businessFax;
            private string businessHomePage;
            private string businessPhone2;
            /// <summary>
            /// canDelete and canEdit are strings, so a freshly created object reports null for both
            /// rather than false.
            /// </summary>
            private string canDelete;
            private string canEdit;
            private string age;
            private string birthday;
            private string businessCity;
            private string businessCompany;
            private string businessPhone;
            private string cellPhone;
            private string businessCountry;
            private string businessDepartment;
            private string businessOffice;
            private string businessState;
            private string businessStreetAddress;
            private string businessTitle;
            private string businessZip;
            private string contactImage;
            private string displayName;
            private string firstName;
            private string lastName;
            private string modDate;
            private string notes;
            private string notesPlain;
            private string flagStatus;
            private string isJapaneseContact;
            private string contactType;
            private string homeCity;
            private string homeCountry;
            private string homeState;
            private string homeStreetAddress;
            private string homeZip;
            private string children;
            /// <summary>
            /// custom1Data to custom5Data back the OPFContactCopyCustomNData properties and are
            /// distinct from customData5 to customData8 further down.
            /// </summary>
            private string custom1Data;
            private string custom2Data;
            private string custom3Data;
            private string custom4Data;
            private string custom5Data;
            private string customDate1;
            private string customDate2;
            private string customDate3;
            private string customPhone1;
            private string customPhone2;
            private string customPhone3;
            private string customPhone4;
            private string furiganaChildrensNames;
            private string homeFax;
            private string homePhone;
            private string homePhone2;
            private string homeWebPage;
            private string interests;
            private string middleName;
            private string nickName;
            private string otherCity;
            private string otherCountry;
            private string otherFax;
            private string otherPhone;
            private string otherState;
            private string otherStreetAddress;
            private string otherZip;
            private string pager;
            private string radioPhone;
            private string nameSuffix;
            private string spousesName;
            private string title;
            /// <summary>
            /// Backing fields for OPFContactCustomData5 to 8; customData5 and custom5Data hold two
            /// separate values.
            /// </summary>
            private string customData5;
            private string customData6;
            private string customData7;
            private string customData8;
            /// <summary>
            /// The last field, behind OPFContactMainPhone. Like every field here, it keeps its
            /// value until its property is assigned again, since nothing in the class clears or
            /// resets state.
            /// </summary>
            private string mainPhone;
    }

 
}
