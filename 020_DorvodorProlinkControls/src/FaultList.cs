using System;
using System.Collections;
using System.Windows.Forms;

namespace Dorvodor.Prolink.Controls
{
    /// <summary>
    /// A scrolling column of fault items: each item stands below the one added before it and is
    /// as wide as the list, less the scroll bar that shows when the items are taller than the
    /// list. The items take the list's colours; VScrollChange is the scroll bar's small step.
    /// </summary>
    public class FaultList : Control
    {
        private FaultItemCollection faultItems;
        private VScrollBar scrollBar;
        private bool layingOut;

        public FaultList()
        {
            faultItems = new FaultItemCollection(this);
            scrollBar = new VScrollBar();
            scrollBar.Dock = DockStyle.Right;
            scrollBar.Visible = false;
            scrollBar.ValueChanged += item_Resize;
            Controls.Add(scrollBar);
        }

        public FaultItemCollection FaultItems
        {
            get { return faultItems; }
        }

        public int VScrollChange
        {
            get { return scrollBar.SmallChange; }
            set { scrollBar.SmallChange = value; }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (layingOut)
                return;

            layingOut = true;
            try
            {
                int contentHeight = 0;
                foreach (FaultItem item in faultItems)
                    contentHeight += item.Height;

                // The bar's largest value is Maximum - LargeChange + 1, which shows the last item
                // at the bottom of the list.
                int height = ClientSize.Height;
                bool scrolling = contentHeight > height;
                scrollBar.Visible = scrolling;
                if (scrolling)
                {
                    scrollBar.Maximum = contentHeight - 1;
                    scrollBar.LargeChange = Math.Max(1, height);
                    scrollBar.Value = Math.Min(scrollBar.Value, contentHeight - height);
                }
                else
                {
                    scrollBar.Value = 0;
                }

                int width = ClientSize.Width - (scrolling ? scrollBar.Width : 0);
                int y = -scrollBar.Value;
                foreach (FaultItem item in faultItems)
                {
                    item.SetBounds(0, y, width, item.Height);
                    y += item.Height;
                }
            }
            finally
            {
                layingOut = false;
            }
        }

        private void item_Resize(object sender, EventArgs e)
        {
            PerformLayout();
        }

        /// <summary>
        /// The fault items of a FaultList. Adding one places it in the list; removing one takes
        /// it out again.
        /// </summary>
        public class FaultItemCollection : CollectionBase
        {
            private FaultList owner;

            public FaultItemCollection(FaultList owner)
            {
                this.owner = owner;
            }

            public FaultItem this[int index]
            {
                get { return (FaultItem)InnerList[index]; }
            }

            public int Add(FaultItem item)
            {
                return List.Add(item);
            }

            public bool Contains(FaultItem item)
            {
                return List.Contains(item);
            }

            public void Remove(FaultItem item)
            {
                List.Remove(item);
            }

            protected override void OnInsertComplete(int index, object value)
            {
                FaultItem item = (FaultItem)value;
                item.Resize += owner.item_Resize;
                owner.Controls.Add(item);
                owner.PerformLayout();
            }

            protected override void OnRemoveComplete(int index, object value)
            {
                Detach((FaultItem)value);
                owner.PerformLayout();
            }

            protected override void OnClear()
            {
                foreach (FaultItem item in InnerList)
                    Detach(item);
            }

            private void Detach(FaultItem item)
            {
                item.Resize -= owner.item_Resize;
                owner.Controls.Remove(item);
            }
        }
    }
}
