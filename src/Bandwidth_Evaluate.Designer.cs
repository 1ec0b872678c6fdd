namespace EtherCATACServoDriver
{
    partial class Bandwidth_Evaluate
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
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Bandwidth_Evaluate));
            this.BodeChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rbtnSpeedLoopBW = new System.Windows.Forms.RadioButton();
            this.rbtnCurrentLoopBW = new System.Windows.Forms.RadioButton();
            this.txtBWEperturb = new System.Windows.Forms.TextBox();
            this.txtBWEAmplitude = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.cbBWEZoomInHorizontal = new System.Windows.Forms.CheckBox();
            this.btnZoomOutVertical = new System.Windows.Forms.Button();
            this.btnBWECapture = new System.Windows.Forms.Button();
            this.btnZoomOutHorizontal = new System.Windows.Forms.Button();
            this.btnZoomOut = new System.Windows.Forms.Button();
            this.cbBWEZoomInVertical = new System.Windows.Forms.CheckBox();
            this.btnBWESave = new System.Windows.Forms.Button();
            this.btnBWEOpen = new System.Windows.Forms.Button();
            this.cbBWEZoomIn = new System.Windows.Forms.CheckBox();
            this.txtBwFrequency = new System.Windows.Forms.TextBox();
            this.btn_FRF_Evaluate = new System.Windows.Forms.Button();
            this.txtBwMagnitude = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.BodeChart)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // BodeChart
            // 
            this.BodeChart.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BodeChart.BackColor = System.Drawing.SystemColors.Control;
            chartArea1.AxisX.IsLabelAutoFit = false;
            chartArea1.AxisX.IsLogarithmic = true;
            chartArea1.AxisX.LabelAutoFitMaxFontSize = 8;
            chartArea1.AxisX.LabelStyle.Format = "0";
            chartArea1.AxisX.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dot;
            chartArea1.AxisX.Maximum = 5000D;
            chartArea1.AxisX.Minimum = 10D;
            chartArea1.AxisX.MinorGrid.Enabled = true;
            chartArea1.AxisX.MinorGrid.Interval = 1D;
            chartArea1.AxisX.MinorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dot;
            chartArea1.AxisX.ScrollBar.Size = 12D;
            chartArea1.AxisX.Title = "Frequency (Hz)";
            chartArea1.AxisY.LabelAutoFitMaxFontSize = 8;
            chartArea1.AxisY.LabelStyle.Format = "0.0";
            chartArea1.AxisY.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dot;
            chartArea1.AxisY.Maximum = 10D;
            chartArea1.AxisY.Minimum = -10D;
            chartArea1.AxisY.ScrollBar.Size = 12D;
            chartArea1.AxisY.Title = "Magnetude (DB)";
            chartArea1.CursorX.Interval = 0.001D;
            chartArea1.CursorY.Interval = 0.1D;
            chartArea1.InnerPlotPosition.Auto = false;
            chartArea1.InnerPlotPosition.Height = 80F;
            chartArea1.InnerPlotPosition.Width = 88F;
            chartArea1.InnerPlotPosition.X = 12F;
            chartArea1.InnerPlotPosition.Y = 3F;
            chartArea1.IsSameFontSizeForAllAxes = true;
            chartArea1.Name = "Magnitude";
            chartArea2.AxisX.IsLogarithmic = true;
            chartArea2.AxisX.LabelAutoFitMaxFontSize = 8;
            chartArea2.AxisX.LabelStyle.Format = "0";
            chartArea2.AxisX.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dot;
            chartArea2.AxisX.Maximum = 5000D;
            chartArea2.AxisX.Minimum = 10D;
            chartArea2.AxisX.MinorGrid.Enabled = true;
            chartArea2.AxisX.MinorGrid.Interval = 1D;
            chartArea2.AxisX.MinorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dot;
            chartArea2.AxisX.ScrollBar.Size = 12D;
            chartArea2.AxisX.Title = "Frequency (Hz)";
            chartArea2.AxisY.LabelAutoFitMaxFontSize = 8;
            chartArea2.AxisY.LabelStyle.Format = "0";
            chartArea2.AxisY.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dot;
            chartArea2.AxisY.ScrollBar.Size = 12D;
            chartArea2.AxisY.Title = "Phase (Degree)";
            chartArea2.CursorX.Interval = 0.001D;
            chartArea2.CursorY.Interval = 0.1D;
            chartArea2.InnerPlotPosition.Auto = false;
            chartArea2.InnerPlotPosition.Height = 80F;
            chartArea2.InnerPlotPosition.Width = 88F;
            chartArea2.InnerPlotPosition.X = 12F;
            chartArea2.InnerPlotPosition.Y = 3F;
            chartArea2.IsSameFontSizeForAllAxes = true;
            chartArea2.Name = "Phase";
            this.BodeChart.ChartAreas.Add(chartArea1);
            this.BodeChart.ChartAreas.Add(chartArea2);
            legend1.Enabled = false;
            legend1.Name = "Legend1";
            this.BodeChart.Legends.Add(legend1);
            this.BodeChart.Location = new System.Drawing.Point(12, 12);
            this.BodeChart.Name = "BodeChart";
            series1.ChartArea = "Magnitude";
            series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series1.Color = System.Drawing.SystemColors.MenuHighlight;
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            series2.ChartArea = "Phase";
            series2.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series2.Color = System.Drawing.SystemColors.MenuHighlight;
            series2.Legend = "Legend1";
            series2.Name = "Series2";
            this.BodeChart.Series.Add(series1);
            this.BodeChart.Series.Add(series2);
            this.BodeChart.Size = new System.Drawing.Size(553, 487);
            this.BodeChart.TabIndex = 12;
            this.BodeChart.Text = "chart3";
            this.BodeChart.Click += new System.EventHandler(this.BodeChart_Click);
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.Controls.Add(this.rbtnSpeedLoopBW);
            this.panel2.Controls.Add(this.rbtnCurrentLoopBW);
            this.panel2.Controls.Add(this.txtBWEperturb);
            this.panel2.Controls.Add(this.txtBWEAmplitude);
            this.panel2.Controls.Add(this.label13);
            this.panel2.Controls.Add(this.label12);
            this.panel2.Controls.Add(this.cbBWEZoomInHorizontal);
            this.panel2.Controls.Add(this.btnZoomOutVertical);
            this.panel2.Controls.Add(this.btnBWECapture);
            this.panel2.Controls.Add(this.btnZoomOutHorizontal);
            this.panel2.Controls.Add(this.btnZoomOut);
            this.panel2.Controls.Add(this.cbBWEZoomInVertical);
            this.panel2.Controls.Add(this.btnBWESave);
            this.panel2.Controls.Add(this.btnBWEOpen);
            this.panel2.Controls.Add(this.cbBWEZoomIn);
            this.panel2.Controls.Add(this.txtBwFrequency);
            this.panel2.Controls.Add(this.btn_FRF_Evaluate);
            this.panel2.Controls.Add(this.txtBwMagnitude);
            this.panel2.Controls.Add(this.label9);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Location = new System.Drawing.Point(571, 12);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(257, 272);
            this.panel2.TabIndex = 11;
            // 
            // rbtnSpeedLoopBW
            // 
            this.rbtnSpeedLoopBW.AutoSize = true;
            this.rbtnSpeedLoopBW.Location = new System.Drawing.Point(150, 60);
            this.rbtnSpeedLoopBW.Name = "rbtnSpeedLoopBW";
            this.rbtnSpeedLoopBW.Size = new System.Drawing.Size(87, 19);
            this.rbtnSpeedLoopBW.TabIndex = 23;
            this.rbtnSpeedLoopBW.Text = "Speed Loop";
            this.rbtnSpeedLoopBW.UseVisualStyleBackColor = true;
            // 
            // rbtnCurrentLoopBW
            // 
            this.rbtnCurrentLoopBW.AutoSize = true;
            this.rbtnCurrentLoopBW.Checked = true;
            this.rbtnCurrentLoopBW.Location = new System.Drawing.Point(16, 60);
            this.rbtnCurrentLoopBW.Name = "rbtnCurrentLoopBW";
            this.rbtnCurrentLoopBW.Size = new System.Drawing.Size(95, 19);
            this.rbtnCurrentLoopBW.TabIndex = 22;
            this.rbtnCurrentLoopBW.TabStop = true;
            this.rbtnCurrentLoopBW.Text = "Current Loop";
            this.rbtnCurrentLoopBW.UseVisualStyleBackColor = true;
            // 
            // txtBWEperturb
            // 
            this.txtBWEperturb.Location = new System.Drawing.Point(157, 120);
            this.txtBWEperturb.Name = "txtBWEperturb";
            this.txtBWEperturb.Size = new System.Drawing.Size(89, 23);
            this.txtBWEperturb.TabIndex = 21;
            this.txtBWEperturb.Text = "30";
            // 
            // txtBWEAmplitude
            // 
            this.txtBWEAmplitude.Location = new System.Drawing.Point(157, 92);
            this.txtBWEAmplitude.Name = "txtBWEAmplitude";
            this.txtBWEAmplitude.Size = new System.Drawing.Size(88, 23);
            this.txtBWEAmplitude.TabIndex = 20;
            this.txtBWEAmplitude.Text = "30";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(14, 123);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(130, 15);
            this.label13.TabIndex = 19;
            this.label13.Text = "Perturbance (0 - 100%):";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(14, 95);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(122, 15);
            this.label12.TabIndex = 18;
            this.label12.Text = "Amplitude (0 - 100%):";
            // 
            // cbBWEZoomInHorizontal
            // 
            this.cbBWEZoomInHorizontal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbBWEZoomInHorizontal.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbBWEZoomInHorizontal.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbBWEZoomInHorizontal.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.cbBWEZoomInHorizontal.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightCyan;
            this.cbBWEZoomInHorizontal.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbBWEZoomInHorizontal.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbBWEZoomInHorizontal.Image = global::EtherCATACServoDriver.Properties.Resources.icons8_divider_24;
            this.cbBWEZoomInHorizontal.Location = new System.Drawing.Point(115, 17);
            this.cbBWEZoomInHorizontal.Name = "cbBWEZoomInHorizontal";
            this.cbBWEZoomInHorizontal.Size = new System.Drawing.Size(26, 28);
            this.cbBWEZoomInHorizontal.TabIndex = 13;
            this.cbBWEZoomInHorizontal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbBWEZoomInHorizontal.UseVisualStyleBackColor = true;
            this.cbBWEZoomInHorizontal.CheckedChanged += new System.EventHandler(this.cbBWEZoomInHorizontal_CheckedChanged);
            // 
            // btnZoomOutVertical
            // 
            this.btnZoomOutVertical.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnZoomOutVertical.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.btnZoomOutVertical.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnZoomOutVertical.Image = global::EtherCATACServoDriver.Properties.Resources.icons8_resize_vertical_25;
            this.btnZoomOutVertical.Location = new System.Drawing.Point(219, 17);
            this.btnZoomOutVertical.Name = "btnZoomOutVertical";
            this.btnZoomOutVertical.Size = new System.Drawing.Size(26, 28);
            this.btnZoomOutVertical.TabIndex = 17;
            this.btnZoomOutVertical.UseVisualStyleBackColor = true;
            this.btnZoomOutVertical.Click += new System.EventHandler(this.btnZoomOutVertical_Click);
            // 
            // btnBWECapture
            // 
            this.btnBWECapture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBWECapture.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnBWECapture.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBWECapture.Image = global::EtherCATACServoDriver.Properties.Resources.icons8_unsplash_20;
            this.btnBWECapture.Location = new System.Drawing.Point(63, 17);
            this.btnBWECapture.Name = "btnBWECapture";
            this.btnBWECapture.Size = new System.Drawing.Size(26, 28);
            this.btnBWECapture.TabIndex = 11;
            this.btnBWECapture.UseVisualStyleBackColor = true;
            this.btnBWECapture.Click += new System.EventHandler(this.btnBWECapture_Click);
            // 
            // btnZoomOutHorizontal
            // 
            this.btnZoomOutHorizontal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnZoomOutHorizontal.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.btnZoomOutHorizontal.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnZoomOutHorizontal.Image = ((System.Drawing.Image)(resources.GetObject("btnZoomOutHorizontal.Image")));
            this.btnZoomOutHorizontal.Location = new System.Drawing.Point(193, 17);
            this.btnZoomOutHorizontal.Name = "btnZoomOutHorizontal";
            this.btnZoomOutHorizontal.Size = new System.Drawing.Size(26, 28);
            this.btnZoomOutHorizontal.TabIndex = 16;
            this.btnZoomOutHorizontal.UseVisualStyleBackColor = true;
            this.btnZoomOutHorizontal.Click += new System.EventHandler(this.btnZoomOutHorizontal_Click);
            // 
            // btnZoomOut
            // 
            this.btnZoomOut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnZoomOut.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.btnZoomOut.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnZoomOut.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnZoomOut.Image = global::EtherCATACServoDriver.Properties.Resources.icons8_fit_to_page_25;
            this.btnZoomOut.Location = new System.Drawing.Point(167, 17);
            this.btnZoomOut.Name = "btnZoomOut";
            this.btnZoomOut.Size = new System.Drawing.Size(26, 28);
            this.btnZoomOut.TabIndex = 15;
            this.btnZoomOut.UseVisualStyleBackColor = true;
            this.btnZoomOut.Click += new System.EventHandler(this.btnZoomOut_Click);
            // 
            // cbBWEZoomInVertical
            // 
            this.cbBWEZoomInVertical.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbBWEZoomInVertical.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbBWEZoomInVertical.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbBWEZoomInVertical.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.cbBWEZoomInVertical.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightCyan;
            this.cbBWEZoomInVertical.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbBWEZoomInVertical.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbBWEZoomInVertical.Image = global::EtherCATACServoDriver.Properties.Resources.icons8_split_vertical_24;
            this.cbBWEZoomInVertical.Location = new System.Drawing.Point(141, 17);
            this.cbBWEZoomInVertical.Name = "cbBWEZoomInVertical";
            this.cbBWEZoomInVertical.Size = new System.Drawing.Size(26, 28);
            this.cbBWEZoomInVertical.TabIndex = 14;
            this.cbBWEZoomInVertical.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbBWEZoomInVertical.UseVisualStyleBackColor = true;
            this.cbBWEZoomInVertical.CheckedChanged += new System.EventHandler(this.cbBWEZoomInVertical_CheckedChanged);
            // 
            // btnBWESave
            // 
            this.btnBWESave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBWESave.BackColor = System.Drawing.Color.Transparent;
            this.btnBWESave.FlatAppearance.BorderSize = 0;
            this.btnBWESave.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnBWESave.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBWESave.Image = global::EtherCATACServoDriver.Properties.Resources.icons8_save_20;
            this.btnBWESave.Location = new System.Drawing.Point(37, 17);
            this.btnBWESave.Name = "btnBWESave";
            this.btnBWESave.Size = new System.Drawing.Size(26, 28);
            this.btnBWESave.TabIndex = 10;
            this.btnBWESave.UseVisualStyleBackColor = false;
            this.btnBWESave.Click += new System.EventHandler(this.btnBWESave_Click);
            // 
            // btnBWEOpen
            // 
            this.btnBWEOpen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBWEOpen.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnBWEOpen.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBWEOpen.Image = global::EtherCATACServoDriver.Properties.Resources.icons8_folder_20;
            this.btnBWEOpen.Location = new System.Drawing.Point(11, 17);
            this.btnBWEOpen.Name = "btnBWEOpen";
            this.btnBWEOpen.Size = new System.Drawing.Size(26, 28);
            this.btnBWEOpen.TabIndex = 9;
            this.btnBWEOpen.UseVisualStyleBackColor = true;
            this.btnBWEOpen.Click += new System.EventHandler(this.btnBWEOpen_Click);
            // 
            // cbBWEZoomIn
            // 
            this.cbBWEZoomIn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbBWEZoomIn.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbBWEZoomIn.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbBWEZoomIn.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.cbBWEZoomIn.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightCyan;
            this.cbBWEZoomIn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbBWEZoomIn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbBWEZoomIn.Image = global::EtherCATACServoDriver.Properties.Resources.icons8_zoom_in_22;
            this.cbBWEZoomIn.Location = new System.Drawing.Point(89, 17);
            this.cbBWEZoomIn.Name = "cbBWEZoomIn";
            this.cbBWEZoomIn.Size = new System.Drawing.Size(26, 28);
            this.cbBWEZoomIn.TabIndex = 12;
            this.cbBWEZoomIn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbBWEZoomIn.UseVisualStyleBackColor = true;
            this.cbBWEZoomIn.CheckedChanged += new System.EventHandler(this.cbBWEZoomIn_CheckedChanged);
            // 
            // txtBwFrequency
            // 
            this.txtBwFrequency.Location = new System.Drawing.Point(173, 206);
            this.txtBwFrequency.Name = "txtBwFrequency";
            this.txtBwFrequency.Size = new System.Drawing.Size(72, 23);
            this.txtBwFrequency.TabIndex = 6;
            // 
            // btn_FRF_Evaluate
            // 
            this.btn_FRF_Evaluate.Location = new System.Drawing.Point(17, 156);
            this.btn_FRF_Evaluate.Name = "btn_FRF_Evaluate";
            this.btn_FRF_Evaluate.Size = new System.Drawing.Size(229, 40);
            this.btn_FRF_Evaluate.TabIndex = 3;
            this.btn_FRF_Evaluate.Text = "Start";
            this.btn_FRF_Evaluate.UseVisualStyleBackColor = true;
            this.btn_FRF_Evaluate.Click += new System.EventHandler(this.btn_FRF_Evaluate_Click);
            // 
            // txtBwMagnitude
            // 
            this.txtBwMagnitude.Location = new System.Drawing.Point(116, 240);
            this.txtBwMagnitude.Name = "txtBwMagnitude";
            this.txtBwMagnitude.Size = new System.Drawing.Size(129, 23);
            this.txtBwMagnitude.TabIndex = 7;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(13, 243);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(94, 15);
            this.label9.TabIndex = 5;
            this.label9.Text = "Magnitude (DB):";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(13, 209);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(150, 15);
            this.label4.TabIndex = 4;
            this.label4.Text = "Bandwidth Frequency (Hz):";
            // 
            // Bandwidth_Evaluate
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(834, 511);
            this.Controls.Add(this.BodeChart);
            this.Controls.Add(this.panel2);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "Bandwidth_Evaluate";
            this.Text = "Bandwidth Evaluate";
            this.Load += new System.EventHandler(this.Bandwidth_Evaluate_Load);
            ((System.ComponentModel.ISupportInitialize)(this.BodeChart)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.DataVisualization.Charting.Chart BodeChart;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton rbtnSpeedLoopBW;
        private System.Windows.Forms.RadioButton rbtnCurrentLoopBW;
        private System.Windows.Forms.TextBox txtBWEperturb;
        private System.Windows.Forms.TextBox txtBWEAmplitude;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.CheckBox cbBWEZoomInHorizontal;
        private System.Windows.Forms.Button btnZoomOutVertical;
        private System.Windows.Forms.Button btnBWECapture;
        private System.Windows.Forms.Button btnZoomOutHorizontal;
        private System.Windows.Forms.Button btnZoomOut;
        private System.Windows.Forms.CheckBox cbBWEZoomInVertical;
        private System.Windows.Forms.Button btnBWESave;
        private System.Windows.Forms.Button btnBWEOpen;
        private System.Windows.Forms.CheckBox cbBWEZoomIn;
        private System.Windows.Forms.TextBox txtBwFrequency;
        private System.Windows.Forms.Button btn_FRF_Evaluate;
        private System.Windows.Forms.TextBox txtBwMagnitude;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label4;
    }
}
