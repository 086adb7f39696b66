using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using MetroFramework;
using MetroFramework.Controls;

namespace GarnoTor
{
	public partial class LoginOffice365
	{
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GarnoTor.LoginOffice365));
			this.metroTabControl1 = new MetroFramework.Controls.MetroTabControl();
			this.metroTabPage1 = new MetroFramework.Controls.MetroTabPage();
			this.labelEmail = new System.Windows.Forms.Label();
			this.textBoxEmail = new System.Windows.Forms.TextBox();
			this.labelPassword = new System.Windows.Forms.Label();
			this.textBoxPassword = new System.Windows.Forms.TextBox();
			this.labelServer = new System.Windows.Forms.Label();
			this.textBoxServer = new System.Windows.Forms.TextBox();
			this.buttonLogin = new System.Windows.Forms.Button();
			this.metroTabPage2 = new MetroFramework.Controls.MetroTabPage();
			this.checkBoxClearCache = new System.Windows.Forms.CheckBox();
			this.prstatus = new System.Windows.Forms.Label();
			this.checkBoxAdministrator = new System.Windows.Forms.CheckBox();
			this.checkBoxMyOrgnizationTanet = new System.Windows.Forms.CheckBox();
			this.MFA_Status = new System.Windows.Forms.Label();
			this.buttonConnect = new System.Windows.Forms.Button();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.button2 = new System.Windows.Forms.Button();
			this.label10 = new System.Windows.Forms.Label();
			this.metroTabControl1.SuspendLayout();
			this.metroTabPage1.SuspendLayout();
			this.metroTabPage2.SuspendLayout();
			this.SuspendLayout();
			// 
			// metroTabControl1
			// 
			this.metroTabControl1.Controls.Add(this.metroTabPage1);
			this.metroTabControl1.Controls.Add(this.metroTabPage2);
			this.metroTabControl1.Location = new System.Drawing.Point(5, 34);
			this.metroTabControl1.Name = "metroTabControl1";
			this.metroTabControl1.SelectedIndex = 0;
			this.metroTabControl1.Size = new System.Drawing.Size(574, 283);
			this.metroTabControl1.Style = MetroFramework.MetroColorStyle.Default;
			this.metroTabControl1.TabIndex = 50;
			this.metroTabControl1.Theme = MetroFramework.MetroThemeStyle.Light;
			// 
			// metroTabPage1
			// 
			this.metroTabPage1.Controls.Add(this.labelEmail);
			this.metroTabPage1.Controls.Add(this.textBoxEmail);
			this.metroTabPage1.Controls.Add(this.labelPassword);
			this.metroTabPage1.Controls.Add(this.textBoxPassword);
			this.metroTabPage1.Controls.Add(this.labelServer);
			this.metroTabPage1.Controls.Add(this.textBoxServer);
			this.metroTabPage1.Controls.Add(this.buttonLogin);
			this.metroTabPage1.HorizontalScrollbarBarColor = true;
			this.metroTabPage1.Location = new System.Drawing.Point(4, 35);
			this.metroTabPage1.Name = "metroTabPage1";
			this.metroTabPage1.Size = new System.Drawing.Size(566, 244);
			this.metroTabPage1.TabIndex = 0;
			this.metroTabPage1.Text = "Basic Authentication";
			this.metroTabPage1.VerticalScrollbarBarColor = true;
			// 
			// labelEmail
			// 
			this.labelEmail.Location = new System.Drawing.Point(12, 24);
			this.labelEmail.Name = "labelEmail";
			this.labelEmail.Size = new System.Drawing.Size(110, 18);
			this.labelEmail.TabIndex = 0;
			this.labelEmail.Text = "Email Address :";
			// 
			// textBoxEmail
			// 
			this.textBoxEmail.Location = new System.Drawing.Point(128, 21);
			this.textBoxEmail.Name = "textBoxEmail";
			this.textBoxEmail.Size = new System.Drawing.Size(300, 20);
			this.textBoxEmail.TabIndex = 1;
			// 
			// labelPassword
			// 
			this.labelPassword.Location = new System.Drawing.Point(12, 58);
			this.labelPassword.Name = "labelPassword";
			this.labelPassword.Size = new System.Drawing.Size(110, 18);
			this.labelPassword.TabIndex = 2;
			this.labelPassword.Text = "Password :";
			// 
			// textBoxPassword
			// 
			this.textBoxPassword.Location = new System.Drawing.Point(128, 55);
			this.textBoxPassword.Name = "textBoxPassword";
			this.textBoxPassword.Size = new System.Drawing.Size(300, 20);
			this.textBoxPassword.TabIndex = 3;
			this.textBoxPassword.UseSystemPasswordChar = true;
			// 
			// labelServer
			// 
			this.labelServer.Location = new System.Drawing.Point(12, 92);
			this.labelServer.Name = "labelServer";
			this.labelServer.Size = new System.Drawing.Size(110, 18);
			this.labelServer.TabIndex = 4;
			this.labelServer.Text = "Server :";
			// 
			// textBoxServer
			// 
			this.textBoxServer.Location = new System.Drawing.Point(128, 89);
			this.textBoxServer.Name = "textBoxServer";
			this.textBoxServer.Size = new System.Drawing.Size(300, 20);
			this.textBoxServer.TabIndex = 5;
			// 
			// buttonLogin
			// 
			this.buttonLogin.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(142)))), ((int)(((byte)(207)))));
			this.buttonLogin.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.buttonLogin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonLogin.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonLogin.ForeColor = System.Drawing.Color.White;
			this.buttonLogin.Location = new System.Drawing.Point(128, 130);
			this.buttonLogin.Name = "buttonLogin";
			this.buttonLogin.Size = new System.Drawing.Size(174, 38);
			this.buttonLogin.TabIndex = 6;
			this.buttonLogin.Text = "Login";
			this.buttonLogin.UseVisualStyleBackColor = false;
			this.buttonLogin.Click += new System.EventHandler(this.buttonLogin_Click);
			// 
			// metroTabPage2
			// 
			this.metroTabPage2.Controls.Add(this.checkBoxClearCache);
			this.metroTabPage2.Controls.Add(this.prstatus);
			this.metroTabPage2.Controls.Add(this.checkBoxAdministrator);
			this.metroTabPage2.Controls.Add(this.checkBoxMyOrgnizationTanet);
			this.metroTabPage2.Controls.Add(this.MFA_Status);
			this.metroTabPage2.Controls.Add(this.buttonConnect);
			this.metroTabPage2.Controls.Add(this.progressBar1);
			this.metroTabPage2.Controls.Add(this.button2);
			this.metroTabPage2.HorizontalScrollbarBarColor = true;
			this.metroTabPage2.Location = new System.Drawing.Point(4, 35);
			this.metroTabPage2.Name = "metroTabPage2";
			this.metroTabPage2.Size = new System.Drawing.Size(566, 244);
			this.metroTabPage2.TabIndex = 1;
			this.metroTabPage2.Text = "Multi Factor Authentication";
			this.metroTabPage2.VerticalScrollbarBarColor = true;
			// 
			// checkBoxClearCache
			// 
			this.checkBoxClearCache.AutoSize = true;
			this.checkBoxClearCache.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxClearCache.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
			this.checkBoxClearCache.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.checkBoxClearCache.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(254)));
			this.checkBoxClearCache.Location = new System.Drawing.Point(346, 141);
			this.checkBoxClearCache.Name = "checkBoxClearCache";
			this.checkBoxClearCache.Size = new System.Drawing.Size(207, 24);
			this.checkBoxClearCache.TabIndex = 59;
			this.checkBoxClearCache.Text = "Clear old login cache data";
			this.checkBoxClearCache.UseVisualStyleBackColor = false;
			// 
			// prstatus
			// 
			this.prstatus.AutoSize = true;
			this.prstatus.Location = new System.Drawing.Point(11, 116);
			this.prstatus.Name = "prstatus";
			this.prstatus.Size = new System.Drawing.Size(73, 13);
			this.prstatus.TabIndex = 58;
			this.prstatus.Text = "----------------------";
			// 
			// checkBoxAdministrator
			// 
			this.checkBoxAdministrator.AutoSize = true;
			this.checkBoxAdministrator.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxAdministrator.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.checkBoxAdministrator.Location = new System.Drawing.Point(12, 46);
			this.checkBoxAdministrator.Name = "checkBoxAdministrator";
			this.checkBoxAdministrator.Size = new System.Drawing.Size(367, 21);
			this.checkBoxAdministrator.TabIndex = 57;
			this.checkBoxAdministrator.Text = "If you are admin && you want to access user mailboxes ";
			this.checkBoxAdministrator.UseVisualStyleBackColor = false;
			// 
			// checkBoxMyOrgnizationTanet
			// 
			this.checkBoxMyOrgnizationTanet.AutoSize = true;
			this.checkBoxMyOrgnizationTanet.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxMyOrgnizationTanet.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.checkBoxMyOrgnizationTanet.ForeColor = System.Drawing.Color.Maroon;
			this.checkBoxMyOrgnizationTanet.Location = new System.Drawing.Point(12, 21);
			this.checkBoxMyOrgnizationTanet.Name = "checkBoxMyOrgnizationTanet";
			this.checkBoxMyOrgnizationTanet.Size = new System.Drawing.Size(208, 19);
			this.checkBoxMyOrgnizationTanet.TabIndex = 55;
			this.checkBoxMyOrgnizationTanet.Text = "Migrate to Archive Mailbox Folder";
			this.checkBoxMyOrgnizationTanet.UseVisualStyleBackColor = false;
			this.checkBoxMyOrgnizationTanet.CheckedChanged += new System.EventHandler(this.checkBoxMyOrgnizationTanet_CheckedChanged);
			// 
			// MFA_Status
			// 
			this.MFA_Status.AutoSize = true;
			this.MFA_Status.BackColor = System.Drawing.Color.Transparent;
			this.MFA_Status.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.MFA_Status.ForeColor = System.Drawing.Color.Green;
			this.MFA_Status.Location = new System.Drawing.Point(9, 89);
			this.MFA_Status.Name = "MFA_Status";
			this.MFA_Status.Size = new System.Drawing.Size(392, 17);
			this.MFA_Status.TabIndex = 50;
			this.MFA_Status.Text = "Please Click - Login Now Button to Start Authrization Process";
			this.MFA_Status.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// buttonConnect
			// 
			this.buttonConnect.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(142)))), ((int)(((byte)(207)))));
			this.buttonConnect.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.buttonConnect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonConnect.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonConnect.ForeColor = System.Drawing.Color.White;
			this.buttonConnect.Location = new System.Drawing.Point(59, 206);
			this.buttonConnect.Name = "buttonConnect";
			this.buttonConnect.Size = new System.Drawing.Size(174, 38);
			this.buttonConnect.TabIndex = 47;
			this.buttonConnect.Text = "Login Now";
			this.buttonConnect.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.buttonConnect.UseVisualStyleBackColor = false;
			this.buttonConnect.Click += new System.EventHandler(this.button1_Click);
			// 
			// progressBar1
			// 
			this.progressBar1.ForeColor = System.Drawing.Color.White;
			this.progressBar1.Location = new System.Drawing.Point(2, 183);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(551, 7);
			this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			this.progressBar1.TabIndex = 49;
			// 
			// button2
			// 
			this.button2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(92)))), ((int)(((byte)(115)))));
			this.button2.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.button2.ForeColor = System.Drawing.Color.White;
			this.button2.Location = new System.Drawing.Point(239, 206);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(103, 38);
			this.button2.TabIndex = 48;
			this.button2.Text = "Cancel";
			this.button2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.button2.UseVisualStyleBackColor = false;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.BackColor = System.Drawing.Color.Transparent;
			this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.label10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))),((int)(((byte)(64)))),((int)(((byte)(64)))));
			this.label10.Location = new System.Drawing.Point(18, 9);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(409, 12);
			this.label10.TabIndex = 51;
			this.label10.Text = "If you are login using Basic Authentication - Failed then you can try login Multi " +
    "Factor Authentication";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// LoginOffice365
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(591, 328);
			this.Controls.Add(this.metroTabControl1);
			this.Controls.Add(this.label10);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LoginOffice365";
			this.Text = "Login to Office 365 Account";
			this.Load += new System.EventHandler(this.LoginOffice365_Load);
			this.metroTabControl1.ResumeLayout(false);
			this.metroTabPage1.ResumeLayout(false);
			this.metroTabPage1.PerformLayout();
			this.metroTabPage2.ResumeLayout(false);
			this.metroTabPage2.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
