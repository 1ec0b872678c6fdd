/*
 * A fixed-size modal About dialog. Its label is filled at construction with the application's
 * product name and version. OK closes it with DialogResult.OK, and since OK is also the
 * AcceptButton, Enter closes it too.
 */
using System;
using System.Windows.Forms;

namespace EtherCATACServoDriver
{
    public class About : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label lbProduct;
        private Button btnOK;

        public About()
        {
            InitializeComponent();
            lbProduct.Text = Application.ProductName + "\r\nVersion " + Application.ProductVersion + "\r\nEtherCAT AC Servo Driver";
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
            this.lbProduct = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbProduct
            // 
            this.lbProduct.Location = new System.Drawing.Point(12, 12);
            this.lbProduct.Name = "lbProduct";
            this.lbProduct.Size = new System.Drawing.Size(260, 60);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(197, 80);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 28);
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // About
            // 
            this.AcceptButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(284, 120);
            this.Controls.Add(this.lbProduct);
            this.Controls.Add(this.btnOK);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "About";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About Software";
            this.ResumeLayout(false);
        }
    }
}
