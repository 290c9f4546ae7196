// Stands in for the Actipro UIStudio DockManager: tabbed documents filling the host, tool windows docked at its sides.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ActiproSoftware.ComponentModel;
using ActiproSoftware.UIStudio.TabStrip;

namespace ActiproSoftware.UIStudio.Dock
{
    public class DockManager : Component, ISupportInitialize
    {
        private readonly List<TabbedMdiWindow> windows = new List<TabbedMdiWindow>();
        private readonly List<ToolWindowContainer> containers = new List<ToolWindowContainer>();
        private Panel documentArea;
        private TabControl documentTabs;
        private Label documentCloseButton;
        private TabbedMdiWindow lastSelected;
        private ImageList imageList;

        public DockManager()
        {
            DocumentWindows = new TabbedMdiWindowCollection<DocumentWindow>(() => windows.OfType<DocumentWindow>());
            ToolWindows = new TabbedMdiWindowCollection<ToolWindow>(() => windows.OfType<ToolWindow>());
            ActiveDocuments = new TabbedMdiWindowCollection<TabbedMdiWindow>(
                () => documentTabs == null ? Enumerable.Empty<TabbedMdiWindow>() : documentTabs.TabPages.Cast<TabPage>().Select(p => (TabbedMdiWindow)p.Tag));
        }

        public DockManager(IContainer container) : this()
        {
            container.Add(this);
        }

        public event TabbedMdiWindowEventHandler SelectedDocumentChanged;
        public event TabbedMdiWindowClosingEventHandler WindowClosing;
        public event CancelEventHandler ToolWindowDragging;
        public event EventHandler ToolWindowDragged;
        /// <summary>
        /// Nothing in this stub raises ToolWindowLayoutLoaded, because it has no way to save or
        /// load a layout. In Actipro the event follows loading a saved tool window layout, so
        /// handlers attached to it never run here.
        /// </summary>
        public event EventHandler ToolWindowLayoutLoaded;

        /// <summary>
        /// This property and the others down to TabbedMdiDragDropEnabled only store their value,
        /// and no stub code reads them. In Actipro they set the renderers, button style, auto-hide
        /// delay and drag-and-drop behaviour, so here those settings have no effect on appearance
        /// or behaviour.
        /// </summary>
        public int AutoHideCloseDelay { get; set; }
        public FormWindowState DefaultMdiWindowState { get; set; }
        public Office2003DockRenderer DockRenderer { get; set; }
        public DocumentMdiStyle DocumentMdiStyle { get; set; }
        public ContainerControl HostContainerControl { get; set; }
        public NextWindowNavigationType NextWindowNavigationType { get; set; }
        public TabbedMdiContainerButtonStyle TabbedMdiContainerButtonStyle { get; set; }
        public Office2003ToolWindowTabStripRenderer TabbedMdiContainerTabStripRenderer { get; set; }
        public Office2003ToolWindowTabStripRenderer ToolWindowContainerTabStripRenderer { get; set; }
        public bool TabbedMdiTabImagesVisible { get; set; }
        public bool ToolWindowsCanBecomeDocuments { get; set; }
        public bool TabbedMdiDragDropEnabled { get; set; }

        public ImageList ImageList
        {
            get { return imageList; }
            set
            {
                imageList = value;
                if (documentTabs != null)
                {
                    documentTabs.ImageList = value;
                }
            }
        }

        public TabbedMdiWindowCollection<DocumentWindow> DocumentWindows { get; private set; }
        public TabbedMdiWindowCollection<ToolWindow> ToolWindows { get; private set; }
        public TabbedMdiWindowCollection<TabbedMdiWindow> ActiveDocuments { get; private set; }

        public TabbedMdiWindow SelectedDocument
        {
            get { return documentTabs?.SelectedTab?.Tag as TabbedMdiWindow; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        internal void AddWindow(TabbedMdiWindow window)
        {
            windows.Add(window);
        }

        internal void AddDocument(TabbedMdiWindow window)
        {
            EnsureDocumentArea();
            window.inDocuments = true;
            window.hidden = false;
            window.Dock = DockStyle.Fill;
            window.Visible = true;
            var page = new TabPage(window.Text) { Tag = window };
            if (imageList != null && window.ImageIndex >= 0 && window.ImageIndex < imageList.Images.Count)
            {
                page.ImageIndex = window.ImageIndex;
            }
            page.Controls.Add(window);
            window.page = page;
            documentTabs.TabPages.Add(page);
            UpdateSelection();
        }

        private void RemoveDocument(TabbedMdiWindow window)
        {
            var page = window.page;
            window.page = null;
            if (page == null)
            {
                return;
            }
            // Mono's TabControl reads its old selected index while moving the focus out of a
            // removed last tab, so the selection moves to the tab before it first.
            if (documentTabs.SelectedTab == page && documentTabs.SelectedIndex == documentTabs.TabCount - 1 && documentTabs.TabCount > 1)
            {
                documentTabs.SelectedIndex--;
            }
            documentTabs.TabPages.Remove(page);
            page.Controls.Remove(window);
            page.Dispose();
            UpdateSelection();
        }

        internal void DockWindow(ToolWindow window, ToolWindow target, DockOperationType operation)
        {
            Detach(window);
            window.hidden = false;
            if (operation == DockOperationType.Document || (operation == DockOperationType.DockInside && target != null && target.inDocuments))
            {
                AddDocument(window);
                return;
            }
            if (operation == DockOperationType.DockInside && target?.container != null)
            {
                target.container.Add(window);
                return;
            }
            var side = operation == DockOperationType.DockLeft ? DockStyle.Left
                : operation == DockOperationType.DockTop ? DockStyle.Top
                : operation == DockOperationType.DockRight ? DockStyle.Right
                : DockStyle.Bottom;
            var container = new ToolWindowContainer(this, side);
            SizeContainer(container, side, window.Size);
            containers.Add(container);
            container.Add(window);
            HostContainerControl.Controls.Add(container);
            HostContainerControl.Controls.Add(container.splitter);
            ArrangeHost(container);
        }

        private void SizeContainer(ToolWindowContainer container, DockStyle side, Size size)
        {
            if (side == DockStyle.Left || side == DockStyle.Right)
            {
                container.Width = Math.Max(size.Width, 100);
            }
            else
            {
                container.Height = size.Height + ToolWindowContainer.CaptionHeight;
            }
        }

        private void ArrangeHost(ToolWindowContainer container)
        {
            container.BringToFront();
            container.splitter.BringToFront();
            documentArea?.BringToFront();
        }

        /// <summary>
        /// This stub has no floating windows and no docking guides. A dragged container simply
        /// snaps to whichever host edge is nearest the pointer, unlike Actipro, where tool windows
        /// can also float or be docked through on-screen guides.
        /// </summary>
        internal void MoveContainer(ToolWindowContainer container, Point screenPoint)
        {
            var host = HostContainerControl;
            var p = host.PointToClient(screenPoint);
            var r = host.ClientRectangle;
            var distances = new Dictionary<DockStyle, int>
            {
                { DockStyle.Left, p.X - r.Left },
                { DockStyle.Right, r.Right - p.X },
                { DockStyle.Top, p.Y - r.Top },
                { DockStyle.Bottom, r.Bottom - p.Y }
            };
            var side = distances.OrderBy(d => d.Value).First().Key;
            if (side != container.Dock)
            {
                var size = container.Size;
                container.Dock = side;
                container.splitter.Dock = side;
                SizeContainer(container, side, side == DockStyle.Left || side == DockStyle.Right ? new Size(size.Height, 0) : new Size(0, size.Width / 4));
                ArrangeHost(container);
            }
            ToolWindowDragged?.Invoke(this, EventArgs.Empty);
        }

        internal bool OnToolWindowDragging()
        {
            var e = new CancelEventArgs();
            ToolWindowDragging?.Invoke(this, e);
            return !e.Cancel;
        }

        private void Detach(TabbedMdiWindow window)
        {
            if (window.inDocuments)
            {
                window.inDocuments = false;
                RemoveDocument(window);
            }
            var container = window.container;
            if (container != null)
            {
                container.Remove((ToolWindow)window);
                if (container.windows.Count == 0)
                {
                    containers.Remove(container);
                    HostContainerControl.Controls.Remove(container.splitter);
                    HostContainerControl.Controls.Remove(container);
                    container.splitter.Dispose();
                    container.Dispose();
                }
            }
        }

        internal void ActivateWindow(TabbedMdiWindow window)
        {
            if (window.hidden)
            {
                SetHidden(window, false);
            }
            if (window.page != null)
            {
                documentTabs.SelectedTab = window.page;
                UpdateSelection();
            }
            else if (window.container != null)
            {
                window.container.Select((ToolWindow)window);
            }
        }

        internal void SetHidden(TabbedMdiWindow window, bool hidden)
        {
            if (window.hidden == hidden)
            {
                return;
            }
            window.hidden = hidden;
            if (window.inDocuments)
            {
                if (hidden)
                {
                    RemoveDocument(window);
                }
                else
                {
                    AddDocument(window);
                }
            }
            window.container?.RefreshLayout();
        }

        internal void CloseWindow(TabbedMdiWindow window, TabbedMdiWindowCloseReason reason)
        {
            if (window.CanClose == DefaultableBoolean.False)
            {
                return;
            }
            if (window.page != null)
            {
                ActivateWindow(window);
                var e = new TabbedMdiWindowClosingEventArgs(window, reason);
                WindowClosing?.Invoke(this, e);
                if (e.Cancel)
                {
                    return;
                }
            }
            Detach(window);
            windows.Remove(window);
        }

        internal void RefreshWindow(TabbedMdiWindow window)
        {
            UpdateSelection();
            window.container?.RefreshLayout();
        }

        private void EnsureDocumentArea()
        {
            if (documentArea != null)
            {
                return;
            }
            documentArea = new Panel { Dock = DockStyle.Fill };
            documentTabs = new TabControl { Dock = DockStyle.Fill, ImageList = imageList };
            documentTabs.SelectedIndexChanged += (s, e) => UpdateSelection();
            documentTabs.MouseUp += documentTabs_MouseUp;
            documentCloseButton = new Label
            {
                Text = "x",
                Size = new Size(20, 20),
                TextAlign = ContentAlignment.MiddleCenter,
                BorderStyle = BorderStyle.FixedSingle,
                Anchor = AnchorStyles.Top | AnchorStyles.Right
            };
            documentCloseButton.Click += (s, e) => SelectedDocument?.Close(TabbedMdiWindowCloseReason.User);
            documentArea.Controls.Add(documentTabs);
            documentArea.Controls.Add(documentCloseButton);
            documentCloseButton.Location = new Point(documentArea.Width - documentCloseButton.Width, 0);
            documentCloseButton.BringToFront();
            HostContainerControl.Controls.Add(documentArea);
            documentArea.BringToFront();
        }

        private void documentTabs_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Middle)
            {
                return;
            }
            for (int i = 0; i < documentTabs.TabCount; i++)
            {
                if (documentTabs.GetTabRect(i).Contains(e.Location))
                {
                    ((TabbedMdiWindow)documentTabs.TabPages[i].Tag).Close(TabbedMdiWindowCloseReason.User);
                    return;
                }
            }
        }

        private void UpdateSelection()
        {
            var selected = SelectedDocument;
            if (documentCloseButton != null)
            {
                documentCloseButton.Enabled = selected != null && selected.CanClose != DefaultableBoolean.False;
            }
            if (selected == lastSelected)
            {
                return;
            }
            lastSelected = selected;
            SelectedDocumentChanged?.Invoke(this, new TabbedMdiWindowEventArgs(selected));
        }
    }
}
