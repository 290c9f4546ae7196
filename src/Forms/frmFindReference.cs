/*
 * Non-modal, single-instance search window that finds graphics objects on the main form whose text
 * contains a search string. It lists them by floor, device, function, layer and id. Show reuses
 * the open window or creates one and ties its closing to the owner's FormClosed through the
 * subscribe delegate. OnFormClosed detaches that handler and clears the static instance, so the
 * next Show builds a fresh window. Double-clicking a result passes its object and id to the
 * showItem callback.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Zalvanix.ZMC.Client
{
    public class frmFindReference : Form
    {
        /// <summary>
        /// Static, so at most one window exists across all callers. It is cleared in OnFormClosed.
        /// </summary>
        private static frmFindReference instance;
        private MainForm owner;
        private Action<object, string> showItem;
        private Action<FormClosedEventHandler> unsubscribe;
        private FormClosedEventHandler ownerClosed;
        private Label lblFind;
        private TextBox txtFind;
        private Button btnFind;
        private ListView lvResults;
        private Label lblStatus;

        public frmFindReference(MainForm owner, Action<object, string> showItem)
        {
            InitializeComponent();
            this.owner = owner;
            this.showItem = showItem;
        }

        public static void Show(Action<FormClosedEventHandler> subscribe, Action<FormClosedEventHandler> unsubscribe, MainForm owner, Action<object, string> showItem)
        {
            if (instance != null)
            {
                instance.Activate();
                return;
            }
            instance = new frmFindReference(owner, showItem);
            instance.unsubscribe = unsubscribe;
            // The lambda reads instance when it runs, and the null check skips Close if the window
            // has already gone.
            instance.ownerClosed = (s, e) => instance?.Close();
            subscribe(instance.ownerClosed);
            instance.Show(owner);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Detaching the handler stops the owner's event from keeping this closed window alive.
            // unsubscribe is null when the form was built directly rather than through Show.
            unsubscribe?.Invoke(ownerClosed);
            instance = null;
            base.OnFormClosed(e);
        }

        private void btnFind_Click(object sender, EventArgs e)
        {
            string text = txtFind.Text.Trim();
            // Blank or whitespace-only input does nothing and leaves earlier results in place.
            if (text.Length == 0) return;
            // The match is a case-insensitive substring test, so "lamp" matches "Lamp12". Null
            // fields never match.
            Func<string, bool> match = s => s != null && s.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0;
            Cursor = Cursors.WaitCursor;
            try
            {
                var hits = owner.FindMatchingGraphicsObjects(o => match(o.Item1) || match(o.Item2) || match(o.Item3));
                lvResults.BeginUpdate();
                lvResults.Items.Clear();
                foreach (var hit in hits)
                {
                    var floor = hit.Item1 as DisplayFloorArgs;
                    // Columns are filled as floor, Item3, Item4, Item5, then Item2 in the Id
                    // column. The floor is blank when Item1 is not DisplayFloorArgs. The whole
                    // tuple goes into Tag for the double-click handler.
                    var item = new ListViewItem(new[] { floor != null ? floor.FloorName : "", hit.Item3, hit.Item4, hit.Item5, hit.Item2 }) { Tag = hit };
                    lvResults.Items.Add(item);
                }
                lvResults.EndUpdate();
                lblStatus.Text = hits.Count + " reference(s) found";
            }
            finally
            {
                // The finally block restores the cursor even when the search throws; the exception
                // still propagates to the caller.
                Cursor = Cursors.Default;
            }
        }

        private void lvResults_DoubleClick(object sender, EventArgs e)
        {
            if (lvResults.SelectedItems.Count == 0) return;
            // The unboxing cast only succeeds if Tag holds exactly this five-element tuple type,
            // as set when the list was filled.
            var hit = ((object, string, string, string, string))lvResults.SelectedItems[0].Tag;
            try
            {
                showItem(hit.Item1, hit.Item2);
            }
            catch (Exception ex)
            {
                // Errors from showItem are shown in a message box titled with this window's
                // caption instead of propagating.
                MessageBox.Show(ex.Message, Text);
            }
        }

        private void InitializeComponent()
        {
            this.lblFind = new Label();
            this.txtFind = new TextBox();
            this.btnFind = new Button();
            this.lvResults = new ListView();
            this.lblStatus = new Label();
            this.SuspendLayout();
            // 
            // lblFind
            // 
            this.lblFind.Location = new Point(12, 15);
            this.lblFind.Size = new Size(60, 20);
            this.lblFind.Text = "Reference:";
            // 
            // txtFind
            // 
            this.txtFind.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtFind.Location = new Point(78, 12);
            this.txtFind.Size = new Size(413, 20);
            // 
            // btnFind
            // 
            this.btnFind.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnFind.Location = new Point(497, 10);
            this.btnFind.Size = new Size(75, 23);
            this.btnFind.Text = "Find";
            this.btnFind.Click += new EventHandler(this.btnFind_Click);
            // 
            // lvResults
            // 
            this.lvResults.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lvResults.Columns.Add("Floor", 120);
            this.lvResults.Columns.Add("Device", 150);
            this.lvResults.Columns.Add("Function", 100);
            this.lvResults.Columns.Add("Layer", 90);
            this.lvResults.Columns.Add("Id", 80);
            this.lvResults.FullRowSelect = true;
            this.lvResults.Location = new Point(12, 40);
            this.lvResults.MultiSelect = false;
            this.lvResults.Size = new Size(560, 290);
            this.lvResults.View = View.Details;
            this.lvResults.DoubleClick += new EventHandler(this.lvResults_DoubleClick);
            // 
            // lblStatus
            // 
            this.lblStatus.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblStatus.Location = new Point(12, 336);
            this.lblStatus.Size = new Size(560, 20);
            this.lblStatus.Text = "Double-click a reference to show it on its floor.";
            // 
            // frmFindReference
            // 
            this.AcceptButton = this.btnFind;
            this.ClientSize = new Size(584, 361);
            this.Controls.AddRange(new Control[] { this.lblFind, this.txtFind, this.btnFind, this.lvResults, this.lblStatus });
            this.Name = "frmFindReference";
            this.ShowInTaskbar = false;
            this.Text = "Find Reference";
            this.ResumeLayout(false);
        }
    }
}
