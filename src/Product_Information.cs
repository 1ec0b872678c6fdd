/*
 * Shows the drive's model, serial number and firmware and hardware versions in four read-only text
 * boxes, asking for them on load and filling them when MainForm hands the reply to Callback.
 */
using System;
using System.Windows.Forms;

namespace EtherCATACServoDriver
{
    /// <summary>
    /// Shows the drive's identity. Opening it asks MainForm to send the product-information request
    /// (0x09), and the reply's four text fields arrive through Callback.
    /// </summary>
    public class Product_Information : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private TextBox txtModel;
        private TextBox txtSerialNumber;
        private TextBox txtFwVersion;
        private TextBox txtHwVersion;

        public Product_Information()
        {
            InitializeComponent();
            Callback = new GetMsg(ShowInformation);
        }

        public delegate void GetMsg(String[] Buffer);
        public GetMsg Callback;

        private void Product_Information_Load(object sender, EventArgs e)
        {
            // Only MainForm's flag is set here; this form builds no frame of its own.
            MainForm.RequestDriverInfo = true;
        }

        /// <summary>
        /// Buffer[4] to Buffer[7] are the model, serial number, firmware version and hardware version.
        /// </summary>
        void ShowInformation(String[] Buffer)
        {
            // The fields are shown as received, without parsing; Buffer needs at least eight
            // entries or the indexing throws IndexOutOfRangeException.
            txtModel.Text = Buffer[4];
            txtSerialNumber.Text = Buffer[5];
            txtFwVersion.Text = Buffer[6];
            txtHwVersion.Text = Buffer[7];
        }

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
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtModel = new System.Windows.Forms.TextBox();
            this.txtSerialNumber = new System.Windows.Forms.TextBox();
            this.txtFwVersion = new System.Windows.Forms.TextBox();
            this.txtHwVersion = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // labels
            // 
            this.label1.Location = new System.Drawing.Point(12, 18);
            this.label1.Size = new System.Drawing.Size(120, 20);
            this.label1.Text = "Model:";
            this.label2.Location = new System.Drawing.Point(12, 48);
            this.label2.Size = new System.Drawing.Size(120, 20);
            this.label2.Text = "Serial Number:";
            this.label3.Location = new System.Drawing.Point(12, 78);
            this.label3.Size = new System.Drawing.Size(120, 20);
            this.label3.Text = "Firmware Version:";
            this.label4.Location = new System.Drawing.Point(12, 108);
            this.label4.Size = new System.Drawing.Size(120, 20);
            this.label4.Text = "Hardware Version:";
            // 
            // text boxes
            // 
            this.txtModel.Location = new System.Drawing.Point(140, 15);
            this.txtModel.Name = "txtModel";
            this.txtModel.ReadOnly = true;
            this.txtModel.Size = new System.Drawing.Size(240, 22);
            this.txtSerialNumber.Location = new System.Drawing.Point(140, 45);
            this.txtSerialNumber.Name = "txtSerialNumber";
            this.txtSerialNumber.ReadOnly = true;
            this.txtSerialNumber.Size = new System.Drawing.Size(240, 22);
            this.txtFwVersion.Location = new System.Drawing.Point(140, 75);
            this.txtFwVersion.Name = "txtFwVersion";
            this.txtFwVersion.ReadOnly = true;
            this.txtFwVersion.Size = new System.Drawing.Size(240, 22);
            this.txtHwVersion.Location = new System.Drawing.Point(140, 105);
            this.txtHwVersion.Name = "txtHwVersion";
            this.txtHwVersion.ReadOnly = true;
            this.txtHwVersion.Size = new System.Drawing.Size(240, 22);
            // 
            // Product_Information
            // 
            this.ClientSize = new System.Drawing.Size(400, 145);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtModel);
            this.Controls.Add(this.txtSerialNumber);
            this.Controls.Add(this.txtFwVersion);
            this.Controls.Add(this.txtHwVersion);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "Product_Information";
            this.Text = "Product Information";
            this.Load += new System.EventHandler(this.Product_Information_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
