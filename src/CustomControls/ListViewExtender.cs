/*
 * Turns chosen columns of a details ListView into push buttons. The constructor switches the list
 * to owner drawing and hooks its draw, click and column-resize events. Each handler looks up the
 * affected column index among the registered ListViewButtonColumns. A matching column paints its
 * cells as buttons, raises its own Click with the clicked row, and refuses resizing when
 * FixedWidth is set.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CustomControls
{
    /// <summary>
    /// Makes a details ListView owner-drawn: cells are drawn with their own colours, and the cells
    /// of each added ListViewButtonColumn are drawn as buttons that raise the column's Click.
    /// </summary>
    public class ListViewExtender
    {
        private readonly ListView _listView;
        /// <summary>
        /// Button columns in the order added; lookups take the first entry with a matching index,
        /// so a later column for the same index is never used.
        /// </summary>
        private readonly List<ListViewButtonColumn> _columns = new List<ListViewButtonColumn>();

        public ListViewExtender(ListView listView)
        {
            _listView = listView;
            _listView.OwnerDraw = true;
            // With OwnerDraw on, headers would be left unpainted, so their drawing is handed back
            // to the default.
            _listView.DrawColumnHeader += (sender, e) => e.DrawDefault = true;
            _listView.DrawSubItem += ListView_DrawSubItem;
            _listView.MouseClick += ListView_MouseClick;
            _listView.ColumnWidthChanging += ListView_ColumnWidthChanging;
        }

        public void AddColumn(ListViewButtonColumn column)
        {
            _columns.Add(column);
            // Repaints so that a column added after the list is shown gets button cells at once.
            _listView.Invalidate();
        }

        private ListViewButtonColumn GetColumn(int columnIndex)
        {
            return _columns.Find(c => c.ColumnIndex == columnIndex);
        }

        private void ListView_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            if (GetColumn(e.ColumnIndex) != null)
            {
                // Only a plain raised button face is painted; the cell's text is not drawn for
                // button columns.
                ControlPaint.DrawButton(e.Graphics, e.Bounds, ButtonState.Normal);
                return;
            }
            // DrawBackground and DrawText use the subitem's own BackColor and ForeColor, so
            // colours set per cell on the items show through.
            e.DrawBackground();
            e.DrawText(TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter);
        }

        private void ListView_MouseClick(object sender, MouseEventArgs e)
        {
            ListViewHitTestInfo hit = _listView.HitTest(e.Location);
            if (hit.Item == null || hit.SubItem == null)
            {
                return;
            }
            // A subitem's index in its row is its column index, where index 0 is the item itself.
            // Any mouse button counts, so handlers can check Button on the forwarded args.
            ListViewButtonColumn column = GetColumn(hit.Item.SubItems.IndexOf(hit.SubItem));
            if (column != null)
            {
                column.OnClick(new ListViewColumnMouseEventArgs(e, hit.Item));
            }
        }

        private void ListView_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            ListViewButtonColumn column = GetColumn(e.ColumnIndex);
            if (column != null && column.FixedWidth)
            {
                // Holding NewWidth at the current width as well as cancelling keeps a fixed column
                // from being dragged wider or narrower.
                e.NewWidth = _listView.Columns[e.ColumnIndex].Width;
                e.Cancel = true;
            }
        }
    }

    public class ListViewButtonColumn
    {
        public ListViewButtonColumn(int columnIndex)
        {
            ColumnIndex = columnIndex;
        }

        public int ColumnIndex { get; private set; }
        public bool FixedWidth { get; set; }

        public event EventHandler<ListViewColumnMouseEventArgs> Click;

        /// <summary>
        /// Only the extender calls this; it does nothing when no handler is attached.
        /// </summary>
        internal void OnClick(ListViewColumnMouseEventArgs e)
        {
            if (Click != null)
            {
                Click(this, e);
            }
        }
    }

    public class ListViewColumnMouseEventArgs : MouseEventArgs
    {
        public ListViewColumnMouseEventArgs(MouseEventArgs e, ListViewItem item)
            : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
        {
            Item = item;
        }

        public ListViewItem Item { get; private set; }
    }
}
