/*
 * Shows one heatmap's playback and passes the user's commands to an IHeatmapController. The
 * constructor sets a trackbar of frames from 1 to the repeat count and a fixed time span per
 * frame, then subscribes to the controller's two events. FrameAvail delivers frame numbers that
 * are moved onto the UI thread and fed to showFrame, which redraws the label, the trackbar and the
 * Play/Stop buttons. Play, Stop, Repeat and dragging the trackbar call the controller directly.
 * Close only calls SendHeatmapClosed, and teardown runs in the HeatmapClosed handler, which
 * unsubscribes and then asks the host to remove the panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zalvanix.ZMC.Heatmapping;

namespace Zalvanix.ZMC.Client
{
    public class pnlHeatmapDetails : UserControl
    {
        private readonly HeatmapParams heatmapParams;
        private readonly IHeatmapController controller;
        private readonly TimeSpan framePeriod;
        private Label lblFrame;
        private Label lblMaxValue;
        private TrackBar trkFrame;
        private Button btnPlay;
        private Button btnStop;
        private CheckBox chkRepeat;
        private Button btnClose;

        public pnlHeatmapDetails(HeatmapParams heatmapParams, IHeatmapController controller, string maxValueDisplay)
        {
            InitializeComponent();
            this.heatmapParams = heatmapParams;
            this.controller = controller;
            // Each frame covers five minutes per slice; for example, a slice size of 3 gives
            // 15-minute frames.
            framePeriod = TimeSpan.FromMinutes(5 * FrameSourceUtils.GetSliceSize(heatmapParams));

            lblMaxValue.Text = "Full scale: " + maxValueDisplay;
            trkFrame.Minimum = 1;
            // Keeps at least one frame so the range never falls below Minimum when the repeat
            // count is 0 or negative.
            trkFrame.Maximum = Math.Max(1, FrameSourceUtils.GetRepeats(heatmapParams));
            trkFrame.Value = 1;
            bool animated = controller.IsAnimated;
            trkFrame.Enabled = animated;
            btnPlay.Enabled = animated;
            btnStop.Enabled = false;
            chkRepeat.Enabled = animated;
            chkRepeat.Checked = controller.AnimationRepeating;
            showFrame(1);

            controller.FrameAvail += controller_FrameAvail;
            controller.HeatmapClosed += controller_HeatmapClosed;
        }

        /// <summary>
        /// The host sets this to detach the panel, and it is invoked null-safely at teardown.
        /// </summary>
        public Action DoRemoveFromLayout { get; set; }

        private void showFrame(int frameNo)
        {
            // Frame n starts (n-1) periods after StartTime, or after now when StartTime is null;
            // with 15-minute frames, frame 3 starts 30 minutes in.
            DateTime start = (heatmapParams.StartTime ?? DateTime.Now).AddTicks(framePeriod.Ticks * (frameNo - 1));
            lblFrame.Text = string.Format("Frame {0} of {1}: {2:g} - {3:t}", frameNo, trkFrame.Maximum, start, start + framePeriod);
            // Assigning TrackBar.Value outside Minimum..Maximum throws, so out-of-range frames
            // update only the label.
            if (frameNo >= trkFrame.Minimum && frameNo <= trkFrame.Maximum)
                trkFrame.Value = frameNo;
            // Button states are re-derived from the controller on every frame, not from earlier
            // clicks.
            btnPlay.Enabled = controller.IsAnimated && !controller.AnimationRunning;
            btnStop.Enabled = controller.AnimationRunning;
        }

        private void controller_FrameAvail(object sender, int frameNo)
        {
            // BeginInvoke needs a window handle, so frames arriving before the handle exists or
            // after disposal are dropped.
            if (IsDisposed || !IsHandleCreated)
                return;
            BeginInvoke((Action)(() => showFrame(frameNo)));
        }

        private void controller_HeatmapClosed(object sender, EventArgs e)
        {
            // Stops playback and detaches both handlers before removal, so no further frames reach
            // a removed panel.
            controller.StopAnimation();
            controller.FrameAvail -= controller_FrameAvail;
            controller.HeatmapClosed -= controller_HeatmapClosed;
            DoRemoveFromLayout?.Invoke();
        }

        private void btnPlay_Click(object sender, EventArgs e)
        {
            controller.StartAnimation(chkRepeat.Checked);
            btnPlay.Enabled = false;
            btnStop.Enabled = true;
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            controller.StopAnimation();
            btnPlay.Enabled = true;
            btnStop.Enabled = false;
        }

        private void chkRepeat_CheckedChanged(object sender, EventArgs e)
        {
            controller.AnimationRepeating = chkRepeat.Checked;
        }

        private void trkFrame_Scroll(object sender, EventArgs e)
        {
            // Scroll fires only on user input, so showFrame setting Value does not loop back into
            // MoveToFrame.
            controller.MoveToFrame(trkFrame.Value);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            controller.SendHeatmapClosed();
        }

        private void InitializeComponent()
        {
            this.lblFrame = new Label();
            this.lblMaxValue = new Label();
            this.trkFrame = new TrackBar();
            this.btnPlay = new Button();
            this.btnStop = new Button();
            this.chkRepeat = new CheckBox();
            this.btnClose = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.trkFrame)).BeginInit();
            this.SuspendLayout();
            // 
            // lblFrame
            // 
            this.lblFrame.AutoSize = true;
            this.lblFrame.Location = new Point(8, 8);
            this.lblFrame.Name = "lblFrame";
            this.lblFrame.Size = new Size(300, 13);
            // 
            // lblMaxValue
            // 
            this.lblMaxValue.AutoSize = true;
            this.lblMaxValue.Location = new Point(420, 8);
            this.lblMaxValue.Name = "lblMaxValue";
            this.lblMaxValue.Size = new Size(120, 13);
            // 
            // trkFrame
            // 
            this.trkFrame.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.trkFrame.Location = new Point(8, 28);
            this.trkFrame.Name = "trkFrame";
            this.trkFrame.Size = new Size(540, 45);
            this.trkFrame.TabIndex = 0;
            this.trkFrame.Scroll += new EventHandler(this.trkFrame_Scroll);
            // 
            // btnPlay
            // 
            this.btnPlay.Location = new Point(8, 76);
            this.btnPlay.Name = "btnPlay";
            this.btnPlay.Size = new Size(75, 23);
            this.btnPlay.TabIndex = 1;
            this.btnPlay.Text = "Play";
            this.btnPlay.Click += new EventHandler(this.btnPlay_Click);
            // 
            // btnStop
            // 
            this.btnStop.Location = new Point(89, 76);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new Size(75, 23);
            this.btnStop.TabIndex = 2;
            this.btnStop.Text = "Stop";
            this.btnStop.Click += new EventHandler(this.btnStop_Click);
            // 
            // chkRepeat
            // 
            this.chkRepeat.AutoSize = true;
            this.chkRepeat.Location = new Point(176, 80);
            this.chkRepeat.Name = "chkRepeat";
            this.chkRepeat.Size = new Size(61, 17);
            this.chkRepeat.TabIndex = 3;
            this.chkRepeat.Text = "Repeat";
            this.chkRepeat.CheckedChanged += new EventHandler(this.chkRepeat_CheckedChanged);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnClose.Location = new Point(473, 76);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // pnlHeatmapDetails
            // 
            this.Controls.Add(this.lblFrame);
            this.Controls.Add(this.lblMaxValue);
            this.Controls.Add(this.trkFrame);
            this.Controls.Add(this.btnPlay);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.chkRepeat);
            this.Controls.Add(this.btnClose);
            this.Name = "pnlHeatmapDetails";
            this.Size = new Size(556, 106);
            ((System.ComponentModel.ISupportInitialize)(this.trkFrame)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
