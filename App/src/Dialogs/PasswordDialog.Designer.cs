namespace App.Dialogs {
    public partial class PasswordDialog : global::System.Windows.Forms.Form {
        private global::System.ComponentModel.IContainer components;
        private global::System.Windows.Forms.Label lblPassword;
        private global::System.Windows.Forms.TextBox txtPassword;
        private global::System.Windows.Forms.TextBox txtPasswordConfirm;
        private global::System.Windows.Forms.Label lblPasswordConfirm;
        private global::System.Windows.Forms.GroupBox grpPassword;
        private global::System.Windows.Forms.Button btnOk;
        private global::System.Windows.Forms.Button btnCancel;
        private global::System.Windows.Forms.ProgressBar pbPasswordStrenght;
        private global::System.Windows.Forms.Label lblStatus;
        private global::System.Windows.Forms.Label lblStrenghtDescr;
        private global::System.Windows.Forms.Panel pnlPasswordConfirm;
        private global::System.Windows.Forms.GroupBox grpMode;
        private global::System.Windows.Forms.RadioButton rdbModeDecrypt;
        private global::System.Windows.Forms.RadioButton rdbModeEncrypt;
        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }
        private void InitializeComponent() {
            this.lblPassword = new global::System.Windows.Forms.Label();
            this.txtPassword = new global::System.Windows.Forms.TextBox();
            this.txtPasswordConfirm = new global::System.Windows.Forms.TextBox();
            this.lblPasswordConfirm = new global::System.Windows.Forms.Label();
            this.grpPassword = new global::System.Windows.Forms.GroupBox();
            this.pnlPasswordConfirm = new global::System.Windows.Forms.Panel();
            this.lblStrenghtDescr = new global::System.Windows.Forms.Label();
            this.lblStatus = new global::System.Windows.Forms.Label();
            this.pbPasswordStrenght = new global::System.Windows.Forms.ProgressBar();
            this.btnOk = new global::System.Windows.Forms.Button();
            this.btnCancel = new global::System.Windows.Forms.Button();
            this.grpMode = new global::System.Windows.Forms.GroupBox();
            this.rdbModeDecrypt = new global::System.Windows.Forms.RadioButton();
            this.rdbModeEncrypt = new global::System.Windows.Forms.RadioButton();
            this.grpPassword.SuspendLayout();
            this.pnlPasswordConfirm.SuspendLayout();
            this.grpMode.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new global::System.Drawing.Point(6, 18);
            this.lblPassword.Name = "";
            this.lblPassword.Size = new global::System.Drawing.Size(56, 13);
            this.lblPassword.TabIndex = 2;
            this.lblPassword.Text = "";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new global::System.Drawing.Point(115, 15);
            this.txtPassword.Name = "";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new global::System.Drawing.Size(176, 20);
            this.txtPassword.TabIndex = 3;
            this.txtPassword.TextChanged += new global::System.EventHandler(this.txtPassword_TextChanged);
            // 
            // txtPasswordConfirm
            // 
            this.txtPasswordConfirm.Location = new global::System.Drawing.Point(113, 9);
            this.txtPasswordConfirm.Name = "";
            this.txtPasswordConfirm.PasswordChar = '*';
            this.txtPasswordConfirm.Size = new global::System.Drawing.Size(176, 20);
            this.txtPasswordConfirm.TabIndex = 4;
            // 
            // lblPasswordConfirm
            // 
            this.lblPasswordConfirm.AutoSize = true;
            this.lblPasswordConfirm.Location = new global::System.Drawing.Point(4, 12);
            this.lblPasswordConfirm.Name = "";
            this.lblPasswordConfirm.Size = new global::System.Drawing.Size(93, 13);
            this.lblPasswordConfirm.TabIndex = 3;
            this.lblPasswordConfirm.Text = "";
            // 
            // grpPassword
            // 
            this.grpPassword.Controls.Add(this.pnlPasswordConfirm);
            this.grpPassword.Controls.Add(this.lblPassword);
            this.grpPassword.Controls.Add(this.txtPassword);
            this.grpPassword.Location = new global::System.Drawing.Point(14, 65);
            this.grpPassword.Name = "";
            this.grpPassword.Size = new global::System.Drawing.Size(298, 151);
            this.grpPassword.TabIndex = 11;
            this.grpPassword.TabStop = false;
            // 
            // pnlPasswordConfirm
            // 
            this.pnlPasswordConfirm.Controls.Add(this.lblPasswordConfirm);
            this.pnlPasswordConfirm.Controls.Add(this.lblStrenghtDescr);
            this.pnlPasswordConfirm.Controls.Add(this.txtPasswordConfirm);
            this.pnlPasswordConfirm.Controls.Add(this.lblStatus);
            this.pnlPasswordConfirm.Controls.Add(this.pbPasswordStrenght);
            this.pnlPasswordConfirm.Location = new global::System.Drawing.Point(2, 41);
            this.pnlPasswordConfirm.Name = "";
            this.pnlPasswordConfirm.Size = new global::System.Drawing.Size(292, 108);
            this.pnlPasswordConfirm.TabIndex = 12;
            // 
            // lblStrenghtDescr
            // 
            this.lblStrenghtDescr.AutoSize = true;
            this.lblStrenghtDescr.Font = new global::System.Drawing.Font("", 12F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStrenghtDescr.Location = new global::System.Drawing.Point(168, 70);
            this.lblStrenghtDescr.Name = "";
            this.lblStrenghtDescr.Size = new global::System.Drawing.Size(68, 20);
            this.lblStrenghtDescr.TabIndex = 7;
            this.lblStrenghtDescr.Text = "";
            this.lblStrenghtDescr.Visible = false;
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new global::System.Drawing.Point(4, 48);
            this.lblStatus.Name = "";
            this.lblStatus.Size = new global::System.Drawing.Size(97, 13);
            this.lblStatus.TabIndex = 5;
            this.lblStatus.Text = "";
            // 
            // pbPasswordStrenght
            // 
            this.pbPasswordStrenght.Location = new global::System.Drawing.Point(113, 44);
            this.pbPasswordStrenght.Maximum = 10;
            this.pbPasswordStrenght.Name = "";
            this.pbPasswordStrenght.Size = new global::System.Drawing.Size(176, 23);
            this.pbPasswordStrenght.TabIndex = 6;
            // 
            // btnOk
            // 
            this.btnOk.Location = new global::System.Drawing.Point(154, 232);
            this.btnOk.Name = "";
            this.btnOk.Size = new global::System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 8;
            this.btnOk.Text = "";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new global::System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new global::System.Drawing.Point(235, 232);
            this.btnCancel.Name = "";
            this.btnCancel.Size = new global::System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new global::System.EventHandler(this.btnCancel_Click);
            // 
            // grpMode
            // 
            this.grpMode.Controls.Add(this.rdbModeDecrypt);
            this.grpMode.Controls.Add(this.rdbModeEncrypt);
            this.grpMode.Location = new global::System.Drawing.Point(14, 15);
            this.grpMode.Name = "";
            this.grpMode.Size = new global::System.Drawing.Size(296, 44);
            this.grpMode.TabIndex = 10;
            this.grpMode.TabStop = false;
            // 
            // rdbModeDecrypt
            // 
            this.rdbModeDecrypt.AutoSize = true;
            this.rdbModeDecrypt.Font = new global::System.Drawing.Font("", 12F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdbModeDecrypt.Location = new global::System.Drawing.Point(113, 12);
            this.rdbModeDecrypt.Name = "";
            this.rdbModeDecrypt.Size = new global::System.Drawing.Size(82, 24);
            this.rdbModeDecrypt.TabIndex = 1;
            this.rdbModeDecrypt.Text = "";
            this.rdbModeDecrypt.UseVisualStyleBackColor = true;
            this.rdbModeDecrypt.CheckedChanged += new global::System.EventHandler(this.rdbModeEncrypt_CheckedChanged);
            // 
            // rdbModeEncrypt
            // 
            this.rdbModeEncrypt.AutoSize = true;
            this.rdbModeEncrypt.Checked = true;
            this.rdbModeEncrypt.Font = new global::System.Drawing.Font("", 12F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdbModeEncrypt.Location = new global::System.Drawing.Point(7, 12);
            this.rdbModeEncrypt.Name = "";
            this.rdbModeEncrypt.Size = new global::System.Drawing.Size(81, 24);
            this.rdbModeEncrypt.TabIndex = 0;
            this.rdbModeEncrypt.TabStop = true;
            this.rdbModeEncrypt.Text = "";
            this.rdbModeEncrypt.UseVisualStyleBackColor = true;
            this.rdbModeEncrypt.CheckedChanged += new global::System.EventHandler(this.rdbModeEncrypt_CheckedChanged);
            // 
            // PasswordDialog
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new global::System.Drawing.Size(321, 269);
            this.Controls.Add(this.grpMode);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.grpPassword);
            this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "";
            this.Activated += new global::System.EventHandler(this.PasswordDialog_Activated);
            this.grpPassword.ResumeLayout(false);
            this.grpPassword.PerformLayout();
            this.pnlPasswordConfirm.ResumeLayout(false);
            this.pnlPasswordConfirm.PerformLayout();
            this.grpMode.ResumeLayout(false);
            this.grpMode.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
