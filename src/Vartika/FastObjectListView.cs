/*
 * Shows a list of arbitrary row objects in a virtual-mode ListView whose columns read a named
 * field or property from each row by reflection. AddObject and ClearObjects keep the private rows
 * list and VirtualListSize in step, and OnRetrieveVirtualItem then builds the item for an index on
 * demand. Cell text comes from AspectText, and the item's image comes from the first column whose
 * ImageGetter gives a usable value. In Details view the control paints every cell itself, so each
 * column with an ImageGetter draws its own image ahead of its text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Vartika
{
    /// <summary>Gives the image of a row: a key of the list's image list, an index, or -1 for none.</summary>
    public delegate object ImageGetterDelegate(object rowObject);

    /// <summary>A column that shows the member named <see cref="AspectName"/> of each row object.</summary>
    public class OLVColumn : ColumnHeader
    {
        public string AspectName { get; set; }
        public string HeaderImageKey { get; set; }
        public ImageGetterDelegate ImageGetter { get; set; }
    }

    /// <summary>
    /// A ListView in virtual mode over a list of row objects. Each cell is the row's field or
    /// property named by its column's AspectName; the item's ImageKey is the first image that a
    /// column's ImageGetter gives for the row (in Columns order). The cells are drawn here so
    /// that each column with an ImageGetter shows its own image in its cell.
    /// </summary>
    public class FastObjectListView : ListView, ISupportInitialize
    {
        private readonly List<object> rows = new List<object>();

        public FastObjectListView()
        {
            // Owner drawing is what makes the Draw overrides below run; without it the per-cell
            // images are never painted.
            OwnerDraw = true;
        }

        public List<OLVColumn> AllColumns { get; } = new List<OLVColumn>();
        public bool CellEditUseWholeCell { get; set; }
        public Color HighlightBackgroundColor { get; set; }
        public Color HighlightForegroundColor { get; set; }

        /// <summary>The object of the first selected row, or null.</summary>
        public object SelectedObject
        {
            get
            {
                // SelectedIndices are positions in rows, so the range check below returns null
                // instead of throwing if an index no longer fits the list.
                if (SelectedIndices.Count == 0) return null;
                int index = SelectedIndices[0];
                return index >= 0 && index < rows.Count ? rows[index] : null;
            }
        }

        public void AddObject(object rowObject)
        {
            rows.Add(rowObject);
            // Virtual mode only asks for items below VirtualListSize, so it must follow rows.Count
            // after every change or new rows stay invisible.
            VirtualListSize = rows.Count;
            Invalidate();
        }

        public void ClearObjects()
        {
            // Clearing the selection before shrinking the list leaves no selected index pointing
            // past the emptied rows.
            SelectedIndices.Clear();
            rows.Clear();
            VirtualListSize = 0;
            Invalidate();
        }

        protected override void OnRetrieveVirtualItem(RetrieveVirtualItemEventArgs e)
        {
            // An index outside rows gives a null row, which yields empty cell text and no image
            // rather than an exception.
            object row = e.ItemIndex >= 0 && e.ItemIndex < rows.Count ? rows[e.ItemIndex] : null;
            ListViewItem item = null;
            object image = null;
            foreach (ColumnHeader header in Columns)
            {
                OLVColumn column = header as OLVColumn;
                string text = AspectText(row, column == null ? null : column.AspectName);
                // The first column's text becomes the item text and each later one a subitem, so
                // SubItems follow Columns order.
                if (item == null) item = new ListViewItem(text);
                else item.SubItems.Add(text);
                if (image == null && column != null && column.ImageGetter != null && row != null)
                {
                    object got = column.ImageGetter(row);
                    // Only a string key or a non-negative int counts, e.g. a first column
                    // returning -1 and a second returning "mail" gives ImageKey "mail".
                    if (got is string || (got is int && (int)got >= 0)) image = got;
                }
            }
            // Virtual mode needs e.Item set even when there are no columns, so an empty item is
            // supplied.
            if (item == null) item = new ListViewItem("");
            if (image is string) item.ImageKey = (string)image;
            else if (image is int) item.ImageIndex = (int)image;
            e.Item = item;
            base.OnRetrieveVirtualItem(e);
        }

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
            base.OnDrawColumnHeader(e);
        }

        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            // Only Details view leaves drawing to OnDrawSubItem; the other views draw the item the
            // default way.
            e.DrawDefault = View != View.Details;
            base.OnDrawItem(e);
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            base.OnDrawSubItem(e);
            // Without FullRowSelect the highlight is painted in the first column only.
            bool selected = e.Item.Selected && (FullRowSelect || e.ColumnIndex == 0);
            // An unset (empty) highlight colour falls back to the system highlight colours.
            Color back = !selected ? BackColor : HighlightBackgroundColor.IsEmpty ? SystemColors.Highlight : HighlightBackgroundColor;
            Color fore = !selected ? ForeColor : HighlightForegroundColor.IsEmpty ? SystemColors.HighlightText : HighlightForegroundColor;
            Rectangle bounds = e.Bounds;
            using (Brush brush = new SolidBrush(back))
                e.Graphics.FillRectangle(brush, bounds);
            OLVColumn column = e.Header as OLVColumn;
            object row = e.ItemIndex >= 0 && e.ItemIndex < rows.Count ? rows[e.ItemIndex] : null;
            if (column != null && column.ImageGetter != null && row != null && SmallImageList != null)
            {
                object image = column.ImageGetter(row);
                // A key is turned into an index with IndexOfKey, which gives -1 when absent, and
                // the range check then skips the image.
                int index = image is string ? SmallImageList.Images.IndexOfKey((string)image) : image is int ? (int)image : -1;
                if (index >= 0 && index < SmallImageList.Images.Count)
                {
                    Size size = SmallImageList.ImageSize;
                    SmallImageList.Draw(e.Graphics, bounds.X + 2, bounds.Y + (bounds.Height - size.Height) / 2, size.Width, size.Height, index);
                    // E.g. a 16px image in a 100px cell is drawn at X+2 and the text starts at
                    // X+20 with width 80; Math.Max keeps very narrow cells at width zero.
                    bounds = new Rectangle(bounds.X + size.Width + 4, bounds.Y, Math.Max(0, bounds.Width - size.Width - 4), bounds.Height);
                }
            }
            // NoPrefix shows an ampersand as itself instead of as a mnemonic underline.
            TextRenderer.DrawText(e.Graphics, e.SubItem.Text, Font, bounds, fore,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
        }

        private static string AspectText(object row, string aspectName)
        {
            if (row == null || string.IsNullOrEmpty(aspectName)) return "";
            Type type = row.GetType();
            const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
            object value;
            PropertyInfo property = type.GetProperty(aspectName, flags);
            // A property wins over a field of the same name; an indexed property is skipped and
            // the lookup falls through to a field.
            if (property != null && property.GetIndexParameters().Length == 0) value = property.GetValue(row, null);
            else
            {
                FieldInfo field = type.GetField(aspectName, flags);
                // An unknown member gives empty text instead of an exception, so a misspelt
                // AspectName shows a blank column.
                if (field == null) return "";
                value = field.GetValue(row);
            }
            return value == null ? "" : value.ToString();
        }

        /// <summary>
        /// The designer calls these around setting properties; the control needs no deferred setup,
        /// so both do nothing.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
    }
}
