// Stands in for the Actipro UIStudio dock windows (TabbedMdiWindow, DocumentWindow, ToolWindow), their collections, enums and event types.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ActiproSoftware.ComponentModel;

namespace ActiproSoftware.UIStudio.Dock
{
    public enum DockOperationType
    {
        Document,
        DockInside,
        DockLeft,
        DockTop,
        DockRight,
        DockBottom
    }

    public enum DocumentMdiStyle
    {
        Standard,
        TabbedMdi
    }

    public enum NextWindowNavigationType
    {
        None,
        VisualStudio2005
    }

    public enum TabbedMdiContainerButtonStyle
    {
        Standard,
        VisualStudio2005
    }

    public enum TabbedMdiWindowCloseReason
    {
        Programmatic,
        User
    }

    public class TabbedMdiWindowEventArgs : EventArgs
    {
        public TabbedMdiWindowEventArgs(TabbedMdiWindow tabbedMdiWindow)
        {
            TabbedMdiWindow = tabbedMdiWindow;
        }

        public TabbedMdiWindow TabbedMdiWindow { get; private set; }
    }

    public delegate void TabbedMdiWindowEventHandler(object sender, TabbedMdiWindowEventArgs e);

    public class TabbedMdiWindowClosingEventArgs : CancelEventArgs
    {
        public TabbedMdiWindowClosingEventArgs(TabbedMdiWindow tabbedMdiWindow, TabbedMdiWindowCloseReason closeReason)
        {
            TabbedMdiWindow = tabbedMdiWindow;
            CloseReason = closeReason;
        }

        public TabbedMdiWindow TabbedMdiWindow { get; private set; }
        public TabbedMdiWindowCloseReason CloseReason { get; private set; }
    }

    public delegate void TabbedMdiWindowClosingEventHandler(object sender, TabbedMdiWindowClosingEventArgs e);

    /// <summary>
    /// A window that holds one control and lives either as a tab of the document area or in a
    /// tool window container docked at a side of the host.
    /// </summary>
    public abstract class TabbedMdiWindow : Panel
    {
        internal bool hidden;
        internal bool inDocuments;
        internal TabPage page;
        internal ToolWindowContainer container;
        private DefaultableBoolean canClose;

        protected TabbedMdiWindow(DockManager dockManager, string key, string text, int imageIndex, Control control)
        {
            DockManager = dockManager;
            Key = key;
            Text = text;
            ImageIndex = imageIndex;
            if (control != null)
            {
                Size = control.Size;
                control.Dock = DockStyle.Fill;
                Controls.Add(control);
            }
        }

        public DockManager DockManager { get; private set; }
        public string Key { get; private set; }
        public int ImageIndex { get; set; }
        public DefaultableBoolean CanClose
        {
            get { return canClose; }
            set { canClose = value; DockManager.RefreshWindow(this); }
        }

        public void Activate()
        {
            DockManager.ActivateWindow(this);
        }

        public void Close()
        {
            Close(TabbedMdiWindowCloseReason.Programmatic);
        }

        public void Close(TabbedMdiWindowCloseReason reason)
        {
            DockManager.CloseWindow(this, reason);
        }

        public new void Show()
        {
            DockManager.SetHidden(this, false);
        }

        public new void Hide()
        {
            DockManager.SetHidden(this, true);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (page != null)
            {
                page.Text = Text;
            }
            container?.RefreshLayout();
        }
    }

    public class DocumentWindow : TabbedMdiWindow
    {
        public DocumentWindow(DockManager dockManager, string key, string text, int imageIndex, Control control)
            : base(dockManager, key, text, imageIndex, control)
        {
            dockManager.AddWindow(this);
            dockManager.AddDocument(this);
        }
    }

    public class ToolWindow : TabbedMdiWindow
    {
        public ToolWindow(DockManager dockManager, string key, string text, int imageIndex, Control control)
            : base(dockManager, key, text, imageIndex, control)
        {
            FloatingSize = Size;
            dockManager.AddWindow(this);
        }

        public Size FloatingSize { get; set; }

        public ToolWindowContainer ToolWindowContainer
        {
            get { return container; }
        }

        public void DockTo(DockManager dockManager, DockOperationType operation)
        {
            dockManager.DockWindow(this, null, operation);
        }

        public void DockTo(ToolWindow target, DockOperationType operation)
        {
            DockManager.DockWindow(this, target, operation);
        }
    }

    public class TabbedMdiWindowCollection<T> : IEnumerable<T> where T : TabbedMdiWindow
    {
        private readonly Func<IEnumerable<T>> source;

        internal TabbedMdiWindowCollection(Func<IEnumerable<T>> source)
        {
            this.source = source;
        }

        public int Count
        {
            get { return source().Count(); }
        }

        public T this[int index]
        {
            get { return source().ElementAt(index); }
        }

        public T this[string key]
        {
            get { return source().FirstOrDefault(w => w.Key == key); }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return source().ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// The panel docked at a side of the host that shows one or more tool windows: a caption with
    /// a close button on top, the selected window below it and a tab strip when several share it.
    /// </summary>
    public class ToolWindowContainer : Panel
    {
        internal const int CaptionHeight = 20;
        private readonly DockManager manager;
        private readonly Panel caption;
        private readonly Label closeButton;
        private readonly ToolStrip tabs;
        private Point dragStart;
        private bool dragging;

        internal readonly List<ToolWindow> windows = new List<ToolWindow>();
        internal readonly Splitter splitter;
        internal ToolWindow selected;

        internal ToolWindowContainer(DockManager manager, DockStyle side)
        {
            this.manager = manager;
            splitter = new Splitter { Dock = side };
            Dock = side;

            caption = new Panel { Dock = DockStyle.Top, Height = CaptionHeight };
            caption.Paint += caption_Paint;
            caption.MouseDown += caption_MouseDown;
            caption.MouseMove += caption_MouseMove;
            caption.MouseUp += caption_MouseUp;
            closeButton = new Label { Text = "x", Dock = DockStyle.Right, Width = CaptionHeight, TextAlign = ContentAlignment.MiddleCenter, BorderStyle = BorderStyle.FixedSingle, BackColor = SystemColors.Control };
            closeButton.Click += (s, e) => selected?.Close(TabbedMdiWindowCloseReason.User);
            caption.Controls.Add(closeButton);

            tabs = new ToolStrip { Dock = DockStyle.Bottom, GripStyle = ToolStripGripStyle.Hidden, RenderMode = ToolStripRenderMode.System };
            Controls.Add(caption);
            Controls.Add(tabs);
        }

        internal IEnumerable<ToolWindow> ShownWindows
        {
            get { return windows.Where(w => !w.hidden); }
        }

        internal void Add(ToolWindow window)
        {
            windows.Add(window);
            window.container = this;
            window.Dock = DockStyle.Fill;
            Controls.Add(window);
            Select(window);
        }

        internal void Remove(ToolWindow window)
        {
            windows.Remove(window);
            Controls.Remove(window);
            window.container = null;
            if (selected == window)
            {
                selected = null;
            }
            RefreshLayout();
        }

        internal void Select(ToolWindow window)
        {
            selected = window;
            RefreshLayout();
            window.Focus();
        }

        internal void RefreshLayout()
        {
            if (selected == null || selected.hidden)
            {
                selected = ShownWindows.FirstOrDefault();
            }
            foreach (var window in windows)
            {
                window.Visible = window == selected;
            }
            selected?.BringToFront();

            tabs.Items.Clear();
            foreach (var window in ShownWindows)
            {
                var item = new ToolStripButton(window.Text) { Checked = window == selected, Tag = window };
                if (manager.ImageList != null && window.ImageIndex >= 0 && window.ImageIndex < manager.ImageList.Images.Count)
                {
                    item.Image = manager.ImageList.Images[window.ImageIndex];
                }
                item.Click += (s, e) => Select((ToolWindow)((ToolStripItem)s).Tag);
                tabs.Items.Add(item);
            }
            tabs.Visible = tabs.Items.Count > 1;
            closeButton.Enabled = selected != null && selected.CanClose != DefaultableBoolean.False;
            Visible = selected != null;
            splitter.Visible = Visible;
            caption.Invalidate();
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            caption.Invalidate();
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            caption.Invalidate();
        }

        private void caption_Paint(object sender, PaintEventArgs e)
        {
            var renderer = manager.DockRenderer;
            var fill = renderer == null ? null
                : ContainsFocus ? renderer.DockContainerTitleBarActiveBackgroundFill : renderer.DockContainerTitleBarInactiveBackgroundFill;
            var bounds = caption.ClientRectangle;
            if (fill != null && bounds.Width > 0 && bounds.Height > 0)
            {
                using (var brush = fill.CreateBrush(bounds))
                {
                    e.Graphics.FillRectangle(brush, bounds);
                }
            }
            else
            {
                e.Graphics.FillRectangle(SystemBrushes.Control, bounds);
            }
            TextRenderer.DrawText(e.Graphics, selected?.Text ?? "", Font, new Rectangle(4, 0, bounds.Width - CaptionHeight - 4, bounds.Height),
                SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }

        private void caption_MouseDown(object sender, MouseEventArgs e)
        {
            dragStart = e.Location;
            dragging = false;
        }

        private void caption_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || dragging)
            {
                return;
            }
            if (Math.Abs(e.X - dragStart.X) > SystemInformation.DragSize.Width || Math.Abs(e.Y - dragStart.Y) > SystemInformation.DragSize.Height)
            {
                dragging = manager.OnToolWindowDragging();
                if (dragging)
                {
                    caption.Cursor = Cursors.SizeAll;
                }
            }
        }

        private void caption_MouseUp(object sender, MouseEventArgs e)
        {
            if (!dragging)
            {
                return;
            }
            dragging = false;
            caption.Cursor = Cursors.Default;
            manager.MoveContainer(this, caption.PointToScreen(e.Location));
        }
    }
}
