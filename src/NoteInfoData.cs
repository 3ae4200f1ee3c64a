/*
 * Holds one note's creation date, modification date, text and title as plain strings, each read
 * and written through a property that passes values straight to its private field without checks.
 */
namespace GalreNor
{
    public class NoteInfoData
    {
        /// <summary>
        /// Both dates are kept as strings, so no date format is parsed or enforced here.
        /// </summary>
        private string creationDate = null;
        private string modDate = null;
        private string text = null;
        private string title = null;
        public string OPFNoteCopyCreationDate
        {
            get
            {
                return creationDate;
            }
            set
            {
                creationDate = value;
            }
        }
        public string OPFNoteCopyModDate
        {
            get
            {
                return modDate;
            }
            set
            {
                modDate = value;
            }
        }
        public string OPFNoteCopyText
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
            }
        }
        public string OPFNoteCopyTitle
        {
            get
            {
                return title;
            }
            set
            {
                title = value;
            }
        }
        /// <summary>
        /// Every field stays null until its property is set.
        /// </summary>
        public NoteInfoData()
        {
        }
    }
}
