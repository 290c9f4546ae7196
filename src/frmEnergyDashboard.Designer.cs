namespace Zalvanix.ZMC.Client
{
    partial class frmEnergyDashboard
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.CustomLabel customLabel1 = new System.Windows.Forms.DataVisualization.Charting.CustomLabel();
            System.Windows.Forms.DataVisualization.Charting.CustomLabel customLabel2 = new System.Windows.Forms.DataVisualization.Charting.CustomLabel();
            System.Windows.Forms.DataVisualization.Charting.CustomLabel customLabel3 = new System.Windows.Forms.DataVisualization.Charting.CustomLabel();
            System.Windows.Forms.DataVisualization.Charting.CustomLabel customLabel4 = new System.Windows.Forms.DataVisualization.Charting.CustomLabel();
            System.Windows.Forms.DataVisualization.Charting.CustomLabel customLabel5 = new System.Windows.Forms.DataVisualization.Charting.CustomLabel();
            System.Windows.Forms.DataVisualization.Charting.CustomLabel customLabel6 = new System.Windows.Forms.DataVisualization.Charting.CustomLabel();
            System.Windows.Forms.DataVisualization.Charting.CustomLabel customLabel7 = new System.Windows.Forms.DataVisualization.Charting.CustomLabel();
            System.Windows.Forms.DataVisualization.Charting.CustomLabel customLabel8 = new System.Windows.Forms.DataVisualization.Charting.CustomLabel();
            System.Windows.Forms.DataVisualization.Charting.CustomLabel customLabel9 = new System.Windows.Forms.DataVisualization.Charting.CustomLabel();
            System.Windows.Forms.DataVisualization.Charting.CustomLabel customLabel10 = new System.Windows.Forms.DataVisualization.Charting.CustomLabel();
            System.Windows.Forms.DataVisualization.Charting.CustomLabel customLabel11 = new System.Windows.Forms.DataVisualization.Charting.CustomLabel();
            System.Windows.Forms.DataVisualization.Charting.CustomLabel customLabel12 = new System.Windows.Forms.DataVisualization.Charting.CustomLabel();
            System.Windows.Forms.DataVisualization.Charting.CustomLabel customLabel13 = new System.Windows.Forms.DataVisualization.Charting.CustomLabel();
            System.Windows.Forms.DataVisualization.Charting.CustomLabel customLabel14 = new System.Windows.Forms.DataVisualization.Charting.CustomLabel();
            System.Windows.Forms.DataVisualization.Charting.CustomLabel customLabel15 = new System.Windows.Forms.DataVisualization.Charting.CustomLabel();
            System.Windows.Forms.DataVisualization.Charting.CustomLabel customLabel16 = new System.Windows.Forms.DataVisualization.Charting.CustomLabel();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea3 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.CustomLabel customLabel17 = new System.Windows.Forms.DataVisualization.Charting.CustomLabel();
            System.Windows.Forms.DataVisualization.Charting.CustomLabel customLabel18 = new System.Windows.Forms.DataVisualization.Charting.CustomLabel();
            System.Windows.Forms.DataVisualization.Charting.CustomLabel customLabel19 = new System.Windows.Forms.DataVisualization.Charting.CustomLabel();
            System.Windows.Forms.DataVisualization.Charting.CustomLabel customLabel20 = new System.Windows.Forms.DataVisualization.Charting.CustomLabel();
            System.Windows.Forms.DataVisualization.Charting.CustomLabel customLabel21 = new System.Windows.Forms.DataVisualization.Charting.CustomLabel();
            System.Windows.Forms.DataVisualization.Charting.CustomLabel customLabel22 = new System.Windows.Forms.DataVisualization.Charting.CustomLabel();
            System.Windows.Forms.DataVisualization.Charting.CustomLabel customLabel23 = new System.Windows.Forms.DataVisualization.Charting.CustomLabel();
            System.Windows.Forms.DataVisualization.Charting.CustomLabel customLabel24 = new System.Windows.Forms.DataVisualization.Charting.CustomLabel();
            System.Windows.Forms.DataVisualization.Charting.CustomLabel customLabel25 = new System.Windows.Forms.DataVisualization.Charting.CustomLabel();
            System.Windows.Forms.DataVisualization.Charting.CustomLabel customLabel26 = new System.Windows.Forms.DataVisualization.Charting.CustomLabel();
            System.Windows.Forms.DataVisualization.Charting.CustomLabel customLabel27 = new System.Windows.Forms.DataVisualization.Charting.CustomLabel();
            System.Windows.Forms.DataVisualization.Charting.CustomLabel customLabel28 = new System.Windows.Forms.DataVisualization.Charting.CustomLabel();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEnergyDashboard));
            this.chartRuntime = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.label1 = new System.Windows.Forms.Label();
            this.minLabel = new System.Windows.Forms.Label();
            this.averageLabel = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.maxLabel = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.chartEnergyLegend = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.chartEnergyUsage = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.dropDownListBox = new System.Windows.Forms.ListBox();
            this.dropDownButton = new System.Windows.Forms.Button();
            this.dropDownRoundedLabel = new ZMCBase.RoundedLabel();
            this.energyUsageLabel = new ZMCBase.RoundedLabel();
            this.roundedLabel4 = new ZMCBase.RoundedLabel();
            this.roundedLabel3 = new ZMCBase.RoundedLabel();
            this.roundedLabel2 = new ZMCBase.RoundedLabel();
            this.roundedLabel1 = new ZMCBase.RoundedLabel();
            ((System.ComponentModel.ISupportInitialize)(this.chartRuntime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartEnergyLegend)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartEnergyUsage)).BeginInit();
            this.SuspendLayout();
            // 
            // chartRuntime
            // 
            this.chartRuntime.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(218)))), ((int)(((byte)(239)))));
            this.chartRuntime.BorderlineColor = System.Drawing.Color.Empty;
            this.chartRuntime.BorderSkin.BackColor = System.Drawing.Color.Transparent;
            this.chartRuntime.BorderSkin.BorderColor = System.Drawing.Color.Maroon;
            this.chartRuntime.BorderSkin.PageColor = System.Drawing.Color.Transparent;
            this.chartRuntime.BorderSkin.SkinStyle = System.Windows.Forms.DataVisualization.Charting.BorderSkinStyle.Emboss;
            customLabel1.FromPosition = 0.5D;
            customLabel1.Text = "10%";
            customLabel1.ToPosition = 1.5D;
            customLabel2.FromPosition = 1.5D;
            customLabel2.Text = "20%";
            customLabel2.ToPosition = 2.5D;
            customLabel3.FromPosition = 2.5D;
            customLabel3.Text = "30%";
            customLabel3.ToPosition = 3.5D;
            customLabel4.FromPosition = 3.5D;
            customLabel4.Text = "40%";
            customLabel4.ToPosition = 4.5D;
            customLabel5.FromPosition = 4.5D;
            customLabel5.Text = "50%";
            customLabel5.ToPosition = 5.5D;
            customLabel6.FromPosition = 5.5D;
            customLabel6.Text = "60%";
            customLabel6.ToPosition = 6.5D;
            customLabel7.FromPosition = 6.5D;
            customLabel7.Text = "70%";
            customLabel7.ToPosition = 7.5D;
            customLabel8.FromPosition = 7.5D;
            customLabel8.Text = "80%";
            customLabel8.ToPosition = 8.5D;
            customLabel9.FromPosition = 8.5D;
            customLabel9.Text = "90%";
            customLabel9.ToPosition = 9.5D;
            customLabel10.FromPosition = 9.5D;
            customLabel10.Text = "100%";
            customLabel10.ToPosition = 10.5D;
            customLabel11.FromPosition = 10.5D;
            customLabel11.Text = "110%";
            customLabel11.ToPosition = 11.5D;
            customLabel12.FromPosition = 11.5D;
            customLabel12.Text = "120%";
            customLabel12.ToPosition = 12.5D;
            customLabel13.FromPosition = 12.5D;
            customLabel13.Text = "130%";
            customLabel13.ToPosition = 13.5D;
            customLabel14.FromPosition = 13.5D;
            customLabel14.Text = "140%";
            customLabel14.ToPosition = 14.5D;
            customLabel15.FromPosition = 14.5D;
            customLabel15.Text = "150%";
            customLabel15.ToPosition = 15.5D;
            customLabel16.FromPosition = 15.5D;
            customLabel16.Text = "...";
            customLabel16.ToPosition = 16.5D;
            chartArea1.AxisX.CustomLabels.Add(customLabel1);
            chartArea1.AxisX.CustomLabels.Add(customLabel2);
            chartArea1.AxisX.CustomLabels.Add(customLabel3);
            chartArea1.AxisX.CustomLabels.Add(customLabel4);
            chartArea1.AxisX.CustomLabels.Add(customLabel5);
            chartArea1.AxisX.CustomLabels.Add(customLabel6);
            chartArea1.AxisX.CustomLabels.Add(customLabel7);
            chartArea1.AxisX.CustomLabels.Add(customLabel8);
            chartArea1.AxisX.CustomLabels.Add(customLabel9);
            chartArea1.AxisX.CustomLabels.Add(customLabel10);
            chartArea1.AxisX.CustomLabels.Add(customLabel11);
            chartArea1.AxisX.CustomLabels.Add(customLabel12);
            chartArea1.AxisX.CustomLabels.Add(customLabel13);
            chartArea1.AxisX.CustomLabels.Add(customLabel14);
            chartArea1.AxisX.CustomLabels.Add(customLabel15);
            chartArea1.AxisX.CustomLabels.Add(customLabel16);
            chartArea1.AxisX.MajorGrid.Enabled = false;
            chartArea1.AxisX.Maximum = 16D;
            chartArea1.AxisX.Minimum = 0D;
            chartArea1.AxisX.Title = "Percentage of Lifetime";
            chartArea1.AxisX2.LineColor = System.Drawing.Color.White;
            chartArea1.AxisY.LabelAutoFitMaxFontSize = 8;
            chartArea1.AxisY.LabelStyle.Format = "{0}%";
            chartArea1.AxisY.MajorGrid.LineColor = System.Drawing.Color.White;
            chartArea1.AxisY.Title = "Lamps";
            chartArea1.BackColor = System.Drawing.Color.Transparent;
            chartArea1.Name = "ChartArea1";
            this.chartRuntime.ChartAreas.Add(chartArea1);
            this.chartRuntime.Location = new System.Drawing.Point(220, 69);
            this.chartRuntime.Margin = new System.Windows.Forms.Padding(0);
            this.chartRuntime.Name = "chartRuntime";
            this.chartRuntime.Size = new System.Drawing.Size(951, 170);
            this.chartRuntime.TabIndex = 0;
            this.chartRuntime.Text = "chart1";
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(218)))), ((int)(((byte)(239)))));
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(50, 136);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(28, 23);
            this.label1.TabIndex = 4;
            this.label1.Text = "Min";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // minLabel
            // 
            this.minLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(218)))), ((int)(((byte)(239)))));
            this.minLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.minLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(129)))), ((int)(((byte)(65)))));
            this.minLabel.Location = new System.Drawing.Point(95, 136);
            this.minLabel.Name = "minLabel";
            this.minLabel.Size = new System.Drawing.Size(79, 23);
            this.minLabel.TabIndex = 5;
            this.minLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // averageLabel
            // 
            this.averageLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(218)))), ((int)(((byte)(239)))));
            this.averageLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.averageLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(162)))), ((int)(((byte)(49)))));
            this.averageLabel.Location = new System.Drawing.Point(116, 170);
            this.averageLabel.Name = "averageLabel";
            this.averageLabel.Size = new System.Drawing.Size(58, 23);
            this.averageLabel.TabIndex = 8;
            this.averageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(218)))), ((int)(((byte)(239)))));
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(50, 170);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(60, 23);
            this.label4.TabIndex = 7;
            this.label4.Text = "Average";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // maxLabel
            // 
            this.maxLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(218)))), ((int)(((byte)(239)))));
            this.maxLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.maxLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(3)))), ((int)(((byte)(31)))));
            this.maxLabel.Location = new System.Drawing.Point(95, 206);
            this.maxLabel.Name = "maxLabel";
            this.maxLabel.Size = new System.Drawing.Size(79, 23);
            this.maxLabel.TabIndex = 11;
            this.maxLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(218)))), ((int)(((byte)(239)))));
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(50, 206);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(39, 23);
            this.label6.TabIndex = 10;
            this.label6.Text = "Max";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chartEnergyLegend
            // 
            this.chartEnergyLegend.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(218)))), ((int)(((byte)(239)))));
            this.chartEnergyLegend.BorderSkin.BackColor = System.Drawing.Color.Black;
            this.chartEnergyLegend.BorderSkin.PageColor = System.Drawing.Color.Black;
            this.chartEnergyLegend.BorderSkin.SkinStyle = System.Windows.Forms.DataVisualization.Charting.BorderSkinStyle.Emboss;
            chartArea2.Name = "ChartArea1";
            chartArea2.Visible = false;
            this.chartEnergyLegend.ChartAreas.Add(chartArea2);
            legend1.AutoFitMinFontSize = 12;
            legend1.BackColor = System.Drawing.Color.Transparent;
            legend1.Docking = System.Windows.Forms.DataVisualization.Charting.Docking.Top;
            legend1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            legend1.IsTextAutoFit = false;
            legend1.ItemColumnSpacing = 20;
            legend1.MaximumAutoSize = 100F;
            legend1.Name = "Legend1";
            legend1.TableStyle = System.Windows.Forms.DataVisualization.Charting.LegendTableStyle.Wide;
            this.chartEnergyLegend.Legends.Add(legend1);
            this.chartEnergyLegend.Location = new System.Drawing.Point(32, 306);
            this.chartEnergyLegend.Name = "chartEnergyLegend";
            this.chartEnergyLegend.Size = new System.Drawing.Size(158, 139);
            this.chartEnergyLegend.TabIndex = 13;
            this.chartEnergyLegend.Text = "chart3";
            // 
            // chartEnergyUsage
            // 
            this.chartEnergyUsage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(218)))), ((int)(((byte)(239)))));
            this.chartEnergyUsage.BorderlineColor = System.Drawing.Color.Empty;
            this.chartEnergyUsage.BorderSkin.BackColor = System.Drawing.Color.Black;
            this.chartEnergyUsage.BorderSkin.BorderColor = System.Drawing.Color.Transparent;
            this.chartEnergyUsage.BorderSkin.PageColor = System.Drawing.Color.Transparent;
            this.chartEnergyUsage.BorderSkin.SkinStyle = System.Windows.Forms.DataVisualization.Charting.BorderSkinStyle.Emboss;
            customLabel17.FromPosition = 0.5D;
            customLabel17.Text = "Jan";
            customLabel17.ToPosition = 1.5D;
            customLabel18.FromPosition = 1.5D;
            customLabel18.Text = "Feb";
            customLabel18.ToPosition = 2.5D;
            customLabel19.FromPosition = 2.5D;
            customLabel19.Text = "March";
            customLabel19.ToPosition = 3.5D;
            customLabel20.FromPosition = 3.5D;
            customLabel20.Text = "April";
            customLabel20.ToPosition = 4.5D;
            customLabel21.FromPosition = 4.5D;
            customLabel21.Text = "May";
            customLabel21.ToPosition = 5.5D;
            customLabel22.FromPosition = 5.5D;
            customLabel22.Text = "June";
            customLabel22.ToPosition = 6.5D;
            customLabel23.FromPosition = 6.5D;
            customLabel23.Text = "July";
            customLabel23.ToPosition = 7.5D;
            customLabel24.FromPosition = 7.5D;
            customLabel24.Text = "Aug";
            customLabel24.ToPosition = 8.5D;
            customLabel25.FromPosition = 8.5D;
            customLabel25.Text = "Sept";
            customLabel25.ToPosition = 9.5D;
            customLabel26.FromPosition = 9.5D;
            customLabel26.Text = "Oct";
            customLabel26.ToPosition = 10.5D;
            customLabel27.FromPosition = 10.5D;
            customLabel27.Text = "Nov";
            customLabel27.ToPosition = 11.5D;
            customLabel28.FromPosition = 11.5D;
            customLabel28.Text = "Dec";
            customLabel28.ToPosition = 12.5D;
            chartArea3.AxisX.CustomLabels.Add(customLabel17);
            chartArea3.AxisX.CustomLabels.Add(customLabel18);
            chartArea3.AxisX.CustomLabels.Add(customLabel19);
            chartArea3.AxisX.CustomLabels.Add(customLabel20);
            chartArea3.AxisX.CustomLabels.Add(customLabel21);
            chartArea3.AxisX.CustomLabels.Add(customLabel22);
            chartArea3.AxisX.CustomLabels.Add(customLabel23);
            chartArea3.AxisX.CustomLabels.Add(customLabel24);
            chartArea3.AxisX.CustomLabels.Add(customLabel25);
            chartArea3.AxisX.CustomLabels.Add(customLabel26);
            chartArea3.AxisX.CustomLabels.Add(customLabel27);
            chartArea3.AxisX.CustomLabels.Add(customLabel28);
            chartArea3.AxisX.MajorGrid.Enabled = false;
            chartArea3.AxisX.Maximum = 12D;
            chartArea3.AxisX.Minimum = 0D;
            chartArea3.AxisX2.LineColor = System.Drawing.Color.White;
            chartArea3.AxisY.MajorGrid.LineColor = System.Drawing.Color.White;
            chartArea3.AxisY.Title = "kWh";
            chartArea3.BackColor = System.Drawing.Color.Transparent;
            chartArea3.Name = "ChartArea1";
            this.chartEnergyUsage.ChartAreas.Add(chartArea3);
            this.chartEnergyUsage.Location = new System.Drawing.Point(220, 275);
            this.chartEnergyUsage.Name = "chartEnergyUsage";
            this.chartEnergyUsage.Size = new System.Drawing.Size(951, 170);
            this.chartEnergyUsage.TabIndex = 15;
            this.chartEnergyUsage.Text = "chart2";
            // 
            // dropDownListBox
            // 
            this.dropDownListBox.FormattingEnabled = true;
            this.dropDownListBox.Location = new System.Drawing.Point(611, 47);
            this.dropDownListBox.Name = "dropDownListBox";
            this.dropDownListBox.Size = new System.Drawing.Size(120, 95);
            this.dropDownListBox.TabIndex = 21;
            this.dropDownListBox.Visible = false;
            this.dropDownListBox.SelectedIndexChanged += new System.EventHandler(this.dropDownListBox_SelectedIndexChanged);
            // 
            // dropDownButton
            // 
            this.dropDownButton.BackColor = System.Drawing.Color.Transparent;
            this.dropDownButton.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.dropDownButton.FlatAppearance.BorderSize = 0;
            this.dropDownButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Black;
            this.dropDownButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Black;
            this.dropDownButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.dropDownButton.ForeColor = System.Drawing.Color.Black;
            this.dropDownButton.Image = ((System.Drawing.Image)(resources.GetObject("dropDownButton.Image")));
            this.dropDownButton.Location = new System.Drawing.Point(731, 20);
            this.dropDownButton.Name = "dropDownButton";
            this.dropDownButton.Size = new System.Drawing.Size(33, 23);
            this.dropDownButton.TabIndex = 20;
            this.dropDownButton.UseVisualStyleBackColor = false;
            this.dropDownButton.Click += new System.EventHandler(this.dropDownButton_Click);
            // 
            // dropDownRoundedLabel
            // 
            this.dropDownRoundedLabel._BackColor = System.Drawing.Color.White;
            this.dropDownRoundedLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dropDownRoundedLabel.Location = new System.Drawing.Point(611, 20);
            this.dropDownRoundedLabel.Name = "dropDownRoundedLabel";
            this.dropDownRoundedLabel.Size = new System.Drawing.Size(120, 23);
            this.dropDownRoundedLabel.TabIndex = 22;
            this.dropDownRoundedLabel.Click += new System.EventHandler(this.dropDownRoundedLabel_Click);
            // 
            // energyUsageLabel
            // 
            this.energyUsageLabel._BackColor = System.Drawing.Color.White;
            this.energyUsageLabel.BackColor = System.Drawing.Color.Black;
            this.energyUsageLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.energyUsageLabel.Location = new System.Drawing.Point(39, 280);
            this.energyUsageLabel.Name = "energyUsageLabel";
            this.energyUsageLabel.Size = new System.Drawing.Size(144, 23);
            this.energyUsageLabel.TabIndex = 14;
            this.energyUsageLabel.Text = "ENERGY USAGE";
            this.energyUsageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // roundedLabel4
            // 
            this.roundedLabel4._BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(218)))), ((int)(((byte)(239)))));
            this.roundedLabel4.Location = new System.Drawing.Point(39, 206);
            this.roundedLabel4.Name = "roundedLabel4";
            this.roundedLabel4.Size = new System.Drawing.Size(144, 23);
            this.roundedLabel4.TabIndex = 9;
            // 
            // roundedLabel3
            // 
            this.roundedLabel3._BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(218)))), ((int)(((byte)(239)))));
            this.roundedLabel3.Location = new System.Drawing.Point(39, 170);
            this.roundedLabel3.Name = "roundedLabel3";
            this.roundedLabel3.Size = new System.Drawing.Size(144, 23);
            this.roundedLabel3.TabIndex = 6;
            // 
            // roundedLabel2
            // 
            this.roundedLabel2._BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(218)))), ((int)(((byte)(239)))));
            this.roundedLabel2.Location = new System.Drawing.Point(39, 136);
            this.roundedLabel2.Name = "roundedLabel2";
            this.roundedLabel2.Size = new System.Drawing.Size(144, 23);
            this.roundedLabel2.TabIndex = 3;
            // 
            // roundedLabel1
            // 
            this.roundedLabel1._BackColor = System.Drawing.Color.White;
            this.roundedLabel1.BackColor = System.Drawing.Color.Black;
            this.roundedLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.roundedLabel1.Location = new System.Drawing.Point(39, 71);
            this.roundedLabel1.Name = "roundedLabel1";
            this.roundedLabel1.Size = new System.Drawing.Size(144, 23);
            this.roundedLabel1.TabIndex = 2;
            this.roundedLabel1.Text = "RUNTIME";
            this.roundedLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // frmEnergyDashboard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(1196, 464);
            this.Controls.Add(this.chartEnergyLegend);
            this.Controls.Add(this.dropDownRoundedLabel);
            this.Controls.Add(this.dropDownListBox);
            this.Controls.Add(this.dropDownButton);
            this.Controls.Add(this.chartEnergyUsage);
            this.Controls.Add(this.energyUsageLabel);
            this.Controls.Add(this.maxLabel);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.roundedLabel4);
            this.Controls.Add(this.averageLabel);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.roundedLabel3);
            this.Controls.Add(this.minLabel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.roundedLabel2);
            this.Controls.Add(this.roundedLabel1);
            this.Controls.Add(this.chartRuntime);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEnergyDashboard";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Runtime Dashboard";
            this.Load += new System.EventHandler(this.frmEnergyDashboard_Load);
            ((System.ComponentModel.ISupportInitialize)(this.chartRuntime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartEnergyLegend)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartEnergyUsage)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.DataVisualization.Charting.Chart chartRuntime;
        private ZMCBase.RoundedLabel roundedLabel1;
        private ZMCBase.RoundedLabel roundedLabel2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label minLabel;
        private System.Windows.Forms.Label averageLabel;
        private System.Windows.Forms.Label label4;
        private ZMCBase.RoundedLabel roundedLabel3;
        private System.Windows.Forms.Label maxLabel;
        private System.Windows.Forms.Label label6;
        private ZMCBase.RoundedLabel roundedLabel4;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartEnergyLegend;
        private ZMCBase.RoundedLabel energyUsageLabel;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartEnergyUsage;
        private System.Windows.Forms.Button dropDownButton;
        private System.Windows.Forms.ListBox dropDownListBox;
        private ZMCBase.RoundedLabel dropDownRoundedLabel;
    }
}
