// SHELL: to be written (issue 4)
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Vartika
{
    public delegate object ImageGetterDelegate(object rowObject);

    public class OLVColumn : ColumnHeader
    {
        public string AspectName;
        public string HeaderImageKey;
        public ImageGetterDelegate ImageGetter;
    }

    public class FastObjectListView : ListView, ISupportInitialize
    {
        public List<OLVColumn> AllColumns = new List<OLVColumn>();
        public bool CellEditUseWholeCell;
        public Color HighlightBackgroundColor;
        public Color HighlightForegroundColor;
        public object SelectedObject { get { return null; } }
        public void AddObject(object rowObject) { }
        public void ClearObjects() { }
        public void BeginInit() { }
        public void EndInit() { }
    }
}
