// Stand-in for ObjectListView (BrightIdeasSoftware), which is not to be had here: a plain details
// ListView that shows one row per object, its columns' text read from the row object's field or
// property named by AspectName, and its row image from the columns' ImageGetter.
using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    /// <summary>
    /// A dotted AspectName that names a path through nested members gives empty text in this stub,
    /// because only a public property or field directly on the row object is looked up;
    /// ObjectListView follows each step of such a path.
    /// </summary>
    public delegate object ImageGetterDelegate(object rowObject);

    public class OLVColumn : ColumnHeader
    {
        public string AspectName { get; set; }
        public ImageGetterDelegate ImageGetter { get; set; }

        internal string GetText(object rowObject)
        {
            if (string.IsNullOrEmpty(AspectName) || rowObject == null) return "";
            Type type = rowObject.GetType();
            PropertyInfo property = type.GetProperty(AspectName);
            object value = property != null ? property.GetValue(rowObject, null) : type.GetField(AspectName)?.GetValue(rowObject);
            return value == null ? "" : value.ToString();
        }
    }

    public class ObjectListView : ListView
    {
        public ObjectListView()
        {
            View = View.Details;
            FullRowSelect = true;
            MultiSelect = false;
        }

        public object SelectedObject
        {
            get { return SelectedItems.Count > 0 ? SelectedItems[0].Tag : null; }
        }

        public void AddObject(object modelObject)
        {
            AddObjects(new[] { modelObject });
        }

        public void AddObjects(ICollection modelObjects)
        {
            BeginUpdate();
            foreach (object rowObject in modelObjects)
            {
                ListViewItem item = new ListViewItem { Tag = rowObject };
                for (int i = 0; i < Columns.Count; i++)
                {
                    OLVColumn column = Columns[i] as OLVColumn;
                    string text = column == null ? "" : column.GetText(rowObject);
                    if (i == 0) item.Text = text; else item.SubItems.Add(text);
                    if (column != null && column.ImageGetter != null && item.ImageIndex < 0 && string.IsNullOrEmpty(item.ImageKey))
                    {
                        object image = column.ImageGetter(rowObject);
                        if (image is string) item.ImageKey = (string)image;
                        else if (image is int && (int)image >= 0) item.ImageIndex = (int)image;
                    }
                }
                Items.Add(item);
            }
            EndUpdate();
        }

        public void ClearObjects()
        {
            Items.Clear();
        }
    }

    /// <summary>
    /// FastObjectListView here adds every row as a real ListViewItem through ObjectListView,
    /// whereas in ObjectListView it is a virtual list.
    /// </summary>
    public class FastObjectListView : ObjectListView
    {
    }
}
