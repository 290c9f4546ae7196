/*
 * Edits output rules. The list on the left shows each rule by name; the grid on the right holds
 * the Name/Value attributes of the selected rule, read from its RuleTree node. Selecting a rule
 * reloads the grid. Add and Delete change rules on the data server and reload the list, and Save
 * sends only added or changed attribute rows. loadRules always ends by calling loadAttributes, so
 * the grid follows whatever rule the list ends up selecting.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zalvanix.ZMC.Base;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    public class frmOutputRuleEditor : Form
    {
        private IDataServer dataServer;
        private IProjectServer projectServer;
        private INetworkEngine net;
        private DataTable attributes;
        private ListBox lstRules;
        private DataGridView grdAttributes;
        private Button btnAdd;
        private Button btnDelete;
        private Button btnSave;
        private Button btnClose;

        public frmOutputRuleEditor(IDataServer dataServer, IProjectServer projectServer, INetworkEngine net)
        {
            InitializeComponent();
            this.dataServer = dataServer;
            this.projectServer = projectServer;
            this.net = net;
            loadRules(null);
        }

        /// <summary>
        /// Null when nothing is selected; loadAttributes, Delete and Save all test for that before
        /// using it.
        /// </summary>
        private OutputRule_Rule selectedRule => lstRules.SelectedItem as OutputRule_Rule;

        private void loadRules(string select)
        {
            lstRules.DataSource = dataServer.GetAllOutputRules().OrderBy(r => r.Name).ToList();
            lstRules.DisplayMember = "Name";
            // Names are compared exactly here; when select is null or not found, the list keeps
            // whatever selection binding left it with.
            var rule = lstRules.Items.Cast<OutputRule_Rule>().FirstOrDefault(r => r.Name == select);
            if (rule != null) lstRules.SelectedItem = rule;
            loadAttributes();
        }

        private void loadAttributes()
        {
            attributes = new DataTable();
            attributes.Columns.Add("Name", typeof(string));
            attributes.Columns.Add("Value", typeof(string));
            if (selectedRule != null)
                foreach (var attribute in new RuleTree(dataServer).GetRuleNode(selectedRule.Id).GetAttributeValues())
                    attributes.Rows.Add(attribute.Name, attribute.Value);
            // AcceptChanges marks the loaded rows Unchanged, so that GetChanges in Save returns
            // only the rows the user added or edited.
            attributes.AcceptChanges();
            grdAttributes.DataSource = attributes;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            var input = new InputBox("Enter a name for the new rule", "Output Rules");
            if (input.ShowDialog() != DialogResult.OK || string.IsNullOrWhiteSpace(input.Result)) return;
            string name = input.Result.Trim();
            // The duplicate check ignores case, so "Hall" is refused if "HALL" exists; the trimmed
            // name is both inserted and then reselected.
            if (lstRules.Items.Cast<OutputRule_Rule>().Any(r => string.Equals(r.Name, name, StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show("A rule with this name already exists.", Text);
                return;
            }
            dataServer.InsertOutputRule(name);
            loadRules(name);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (selectedRule == null) return;
            if (MessageBox.Show("Delete rule " + selectedRule.Name + "?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
            dataServer.DeleteOutputRule(selectedRule.Id);
            loadRules(null);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (selectedRule == null) return;
            grdAttributes.EndEdit();
            // EndCurrentEdit commits the row still being edited, so its state is Added or Modified
            // before GetChanges runs.
            BindingContext[attributes].EndCurrentEdit();
            // GetChanges returns null when nothing changed. Rows deleted in the grid are not sent.
            // Rows with a blank name are skipped, and a null value is sent as an empty string.
            var changed = attributes.GetChanges(DataRowState.Added | DataRowState.Modified);
            if (changed != null)
                foreach (DataRow row in changed.Rows)
                    if (!string.IsNullOrWhiteSpace(row["Name"] as string))
                        dataServer.SetOutputRuleAttribute(selectedRule.Id, ((string)row["Name"]).Trim(), row["Value"] as string ?? "");
            loadAttributes();
        }

        private void InitializeComponent()
        {
            this.lstRules = new ListBox();
            this.grdAttributes = new DataGridView();
            this.btnAdd = new Button();
            this.btnDelete = new Button();
            this.btnSave = new Button();
            this.btnClose = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.grdAttributes)).BeginInit();
            this.SuspendLayout();
            // 
            // lstRules
            // 
            this.lstRules.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.lstRules.Location = new Point(12, 12);
            this.lstRules.Size = new Size(180, 320);
            this.lstRules.SelectedIndexChanged += (s, e) => loadAttributes();
            // 
            // grdAttributes
            // 
            this.grdAttributes.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.grdAttributes.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.grdAttributes.Location = new Point(198, 12);
            this.grdAttributes.Size = new Size(374, 320);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnAdd.Location = new Point(12, 340);
            this.btnAdd.Size = new Size(75, 23);
            this.btnAdd.Text = "Add rule";
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnDelete.Location = new Point(93, 340);
            this.btnDelete.Size = new Size(85, 23);
            this.btnDelete.Text = "Delete rule";
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnSave.Location = new Point(416, 340);
            this.btnSave.Size = new Size(75, 23);
            this.btnSave.Text = "Save";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.OK;
            this.btnClose.Location = new Point(497, 340);
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.Text = "Close";
            // 
            // frmOutputRuleEditor
            // 
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(584, 375);
            this.Controls.AddRange(new Control[] { this.lstRules, this.grdAttributes, this.btnAdd, this.btnDelete, this.btnSave, this.btnClose });
            this.Name = "frmOutputRuleEditor";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Output Rule Editor";
            ((System.ComponentModel.ISupportInitialize)(this.grdAttributes)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
