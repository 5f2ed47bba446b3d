// Stand-in for ObjectListView (BrightIdeasSoftware), which no registry serves: a plain
// System.Windows.Forms.ListView in Details view whose rows are model objects. Each column shows the
// model's property named by its AspectName, and an ImageGetter column shows the image it returns
// (an index or a key of the SmallImageList). Only the members the program calls are here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public delegate object ImageGetterDelegate(object rowObject);

    public class OLVColumn : ColumnHeader
    {
        public string AspectName { get; set; }
        public string ImageAspectName { get; set; }
        public ImageGetterDelegate ImageGetter { get; set; }
        public string HeaderImageKey { get; set; }
        public Color HeaderForeColor { get; set; }
        public Rectangle? CellPadding { get; set; }
        public bool FillsFreeSpace { get; set; }
        public bool Groupable { get; set; }
        public bool Sortable { get; set; }
        public int MinimumWidth { get; set; }
        public string ToolTipText { get; set; }

        /// <summary>The text of this column for a model: its AspectName property, or nothing.</summary>
        public string GetStringValue(object model)
        {
            if (model == null || string.IsNullOrEmpty(AspectName)) return "";
            var property = model.GetType().GetProperty(AspectName);
            var value = property != null ? property.GetValue(model, null) : model.GetType().GetField(AspectName)?.GetValue(model);
            return value == null ? "" : value.ToString();
        }
    }

    public class ObjectListView : ListView, ISupportInitialize
    {
        public enum ColumnSelectBehaviour { None, InlineMenu, Submenu, ModelDialog }

        public ObjectListView() { View = View.Details; FullRowSelect = true; }

        public List<OLVColumn> AllColumns { get; } = new List<OLVColumn>();
        public bool HeaderUsesThemes { get; set; }
        public bool HeaderWordWrap { get; set; }
        public Color HighlightBackgroundColor { get; set; }
        public Color HighlightForegroundColor { get; set; }
        public bool IncludeColumnHeadersInCopy { get; set; }
        public int RowHeight { get; set; }
        public ColumnSelectBehaviour SelectColumnsOnRightClickBehaviour { get; set; }
        public bool ShowImagesOnSubItems { get; set; }
        public bool UseSubItemCheckBoxes { get; set; }

        /// <summary>Rows are plain items here, so the virtual mode the designer asks for is only noted.</summary>
        public new bool VirtualMode { get; set; }

        public void BeginInit() { }
        public void EndInit() { }

        public object SelectedObject => SelectedItems.Count > 0 ? SelectedItems[0].Tag : null;
        public ListViewItem SelectedItem => SelectedItems.Count > 0 ? SelectedItems[0] : null;

        public void AddObject(object model) => AddObjects(new[] { model });

        public void AddObjects(ICollection models)
        {
            BeginUpdate();
            foreach (var model in models) Items.Add(Fill(new ListViewItem { Tag = model }, model));
            EndUpdate();
        }

        public void ClearObjects() => Items.Clear();

        public void RefreshObject(object model)
        {
            foreach (ListViewItem item in Items)
                if (ReferenceEquals(item.Tag, model)) Fill(item, model);
        }

        public void EnsureModelVisible(object model)
        {
            foreach (ListViewItem item in Items)
                if (ReferenceEquals(item.Tag, model)) { item.EnsureVisible(); return; }
        }

        private ListViewItem Fill(ListViewItem item, object model)
        {
            var columns = Columns.OfType<OLVColumn>().ToList();
            item.SubItems.Clear();
            for (int i = 0; i < columns.Count; i++)
            {
                var text = columns[i].GetStringValue(model);
                if (i == 0) item.Text = text; else item.SubItems.Add(text);
                if (columns[i].ImageGetter == null) continue;
                var image = columns[i].ImageGetter(model);
                if (image is int index) item.ImageIndex = index;
                else if (image is string key) item.ImageKey = key;
            }
            return item;
        }
    }

    public class FastObjectListView : ObjectListView
    {
    }
}
