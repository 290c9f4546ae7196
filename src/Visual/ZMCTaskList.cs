/*
 * Sets up an empty, full-row-select details list with Task and State columns, docked to fill the
 * control.
 */
using System.Windows.Forms;

namespace Zalvanix.ZMC.Client.Visual
{
    /// <summary>
    /// A list of tasks with a description and a state.
    /// </summary>
    public class ZMCTaskList : UserControl
    {
        private ListView listTasks;
        private ColumnHeader colTask;
        private ColumnHeader colState;

        public ZMCTaskList()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.listTasks = new ListView();
            this.colTask = new ColumnHeader();
            this.colState = new ColumnHeader();
            this.SuspendLayout();
            this.colTask.Text = "Task";
            this.colTask.Width = 250;
            this.colState.Text = "State";
            this.colState.Width = 90;
            this.listTasks.Columns.AddRange(new ColumnHeader[] { this.colTask, this.colState });
            this.listTasks.Dock = DockStyle.Fill;
            this.listTasks.FullRowSelect = true;
            this.listTasks.View = View.Details;
            this.listTasks.Name = "listTasks";
            this.Controls.Add(this.listTasks);
            this.Name = "ZMCTaskList";
            this.ResumeLayout(false);
        }
    }
}
