/*
 * A Windows Forms main window that starts file and folder encryption and decryption through
 * AppServices.EncryptManager and reports progress in a read-only log text box and a bottom
 * progress bar. The same handlers are reached from the menu bar, the toolbar buttons, the context
 * menus and files dropped on the log. The manager raises three events: start, one per file, and
 * done. Each handler moves itself onto the UI thread with Invoke. Start clears the log and sizes
 * the bar to the file count, each file advances the bar by one, and done writes a closing line or
 * an error and raises a notification. Log alignment, word wrap and progress bar visibility are
 * read from AppSettings when the form is shown and written back when it closes.
 */
using App.Events;
using App.Resources;
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace App.Dialogs
{
	public class MainForm : Form
	{
		/// <summary>
		/// Owns the two context menus, which are created with it, so Dispose releases them along
		/// with the form.
		/// </summary>
		private IContainer components;
		private ProgressBar progressBar;
		private MenuStrip mainMenuStrip;
		private ToolStripMenuItem fileToolStripMenuItem;
		private ToolStripMenuItem helpMenuToolStripMenuItem;
		private ToolStripMenuItem helpToolStripMenuItem;
		private ToolStripSeparator helpSeparator;
		private ToolStripMenuItem aboutToolStripMenuItem;
		private ToolStripMenuItem encryptFolderToolStripMenuItem;
		private ToolStripMenuItem encryptFileToolStripMenuItem;
		private ToolStripMenuItem decryptFolderToolStripMenuItem;
		private ToolStripMenuItem decryptFileToolStripMenuItem;
		private ToolStripSeparator fileSeparator1;
		private ToolStripMenuItem exitToolStripMenuItem;
		private ToolStripMenuItem saveInformationToolStripMenuItem;
		private ToolStripSeparator fileSeparator2;
		private ToolStripMenuItem viewToolStripMenuItem;
		private ToolStripMenuItem leftToolStripMenuItem;
		private ToolStripMenuItem rightToolStripMenuItem;
		private ToolStripMenuItem centerToolStripMenuItem;
		private ToolStripSeparator viewSeparator1;
		private ToolStripMenuItem wordWrapToolStripMenuItem;
		private ToolStripSeparator viewSeparator2;
		private ToolStripMenuItem clearLogToolStripMenuItem;
		private ToolStripMenuItem toolsToolStripMenuItem;
		private ToolStripMenuItem getSetupForMobileToolStripMenuItem;
		private ToolStripSeparator toolsSeparator;
		private ToolStripMenuItem settingsToolStripMenuItem;
		private ToolStripMenuItem checkForUpdatesToolStripMenuItem;
		private Panel toolbarPanel;
		private ToolStrip mainToolStrip;
		private ToolStripButton encryptFolderToolStripButton;
		private ToolStripButton decryptFolderToolStripButton;
		private ToolStripButton encryptFileToolStripButton;
		private ToolStripButton decryptFileToolStripButton;
		private ToolStripButton saveInformationToolStripButton;
		private Panel logPanel;
		private TextBox logTextBox;
		private ContextMenuStrip logContextMenuStrip;
		private ToolStripMenuItem saveInformationContextToolStripMenuItem;
		private ToolStripSeparator logContextSeparator;
		private ToolStripMenuItem clearLogContextToolStripMenuItem;
		private ToolStripMenuItem showBottomProgressToolStripMenuItem;
		private ContextMenuStrip progressContextMenuStrip;
		private ToolStripMenuItem showBottomProgressContextToolStripMenuItem;

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Layout is suspended on every container while the controls are configured and resumed at
		/// the end. The Step of 1 on the progress bar means each PerformStep counts one file.
		/// logPanel (Fill) is added before the toolbar (Top), the progress bar (Bottom) and the
		/// menu, so the docked edges are laid out first and the log takes the remaining space. The
		/// encrypt, decrypt and save menu items and the toolbar buttons share Click handlers, so
		/// both routes run the same code.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.progressContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.showBottomProgressContextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mainMenuStrip = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.encryptFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.encryptFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.decryptFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.decryptFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.fileSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.saveInformationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.fileSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.leftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.rightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.centerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.wordWrapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.showBottomProgressToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.clearLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.getSetupForMobileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolsSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpMenuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.checkForUpdatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolbarPanel = new System.Windows.Forms.Panel();
			this.mainToolStrip = new System.Windows.Forms.ToolStrip();
			this.encryptFolderToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.decryptFolderToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.encryptFileToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.decryptFileToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.saveInformationToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.logPanel = new System.Windows.Forms.Panel();
			this.logTextBox = new System.Windows.Forms.TextBox();
			this.logContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.saveInformationContextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.logContextSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.clearLogContextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.progressContextMenuStrip.SuspendLayout();
			this.mainMenuStrip.SuspendLayout();
			this.toolbarPanel.SuspendLayout();
			this.mainToolStrip.SuspendLayout();
			this.logPanel.SuspendLayout();
			this.logContextMenuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// progressBar
			// 
			this.progressBar.ContextMenuStrip = this.progressContextMenuStrip;
			this.progressBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.progressBar.Location = new System.Drawing.Point(0, 497);
			this.progressBar.Name = StringDecoder.Decode("");
			this.progressBar.Size = new System.Drawing.Size(631, 23);
			this.progressBar.Step = 1;
			this.progressBar.TabIndex = 0;
			// 
			// progressContextMenuStrip
			// 
			this.progressContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.showBottomProgressContextToolStripMenuItem});
			this.progressContextMenuStrip.Name = StringDecoder.Decode("");
			this.progressContextMenuStrip.Size = new System.Drawing.Size(172, 26);
			// 
			// showBottomProgressContextToolStripMenuItem
			// 
			this.showBottomProgressContextToolStripMenuItem.Checked = true;
			this.showBottomProgressContextToolStripMenuItem.CheckOnClick = true;
			this.showBottomProgressContextToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.showBottomProgressContextToolStripMenuItem.Name = StringDecoder.Decode("");
			this.showBottomProgressContextToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
			this.showBottomProgressContextToolStripMenuItem.Text = StringDecoder.Decode("");
			this.showBottomProgressContextToolStripMenuItem.Click += new System.EventHandler(this.showBottomProgressToolStripMenuItem_Click);
			// 
			// mainMenuStrip
			// 
			this.mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.fileToolStripMenuItem,
			this.viewToolStripMenuItem,
			this.toolsToolStripMenuItem,
			this.helpMenuToolStripMenuItem});
			this.mainMenuStrip.Location = new System.Drawing.Point(0, 0);
			this.mainMenuStrip.Name = StringDecoder.Decode("");
			this.mainMenuStrip.Size = new System.Drawing.Size(631, 24);
			this.mainMenuStrip.TabIndex = 1;
			this.mainMenuStrip.Text = StringDecoder.Decode("");
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.encryptFolderToolStripMenuItem,
			this.encryptFileToolStripMenuItem,
			this.decryptFolderToolStripMenuItem,
			this.decryptFileToolStripMenuItem,
			this.fileSeparator1,
			this.saveInformationToolStripMenuItem,
			this.fileSeparator2,
			this.exitToolStripMenuItem});
			this.fileToolStripMenuItem.Name = StringDecoder.Decode("");
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
			this.fileToolStripMenuItem.Text = StringDecoder.Decode("");
			// 
			// encryptFolderToolStripMenuItem
			// 
			this.encryptFolderToolStripMenuItem.Name = StringDecoder.Decode("");
			this.encryptFolderToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
			this.encryptFolderToolStripMenuItem.Text = StringDecoder.Decode("");
			this.encryptFolderToolStripMenuItem.Click += new System.EventHandler(this.encryptFolderToolStripMenuItem_Click);
			// 
			// encryptFileToolStripMenuItem
			// 
			this.encryptFileToolStripMenuItem.Name = StringDecoder.Decode("");
			this.encryptFileToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
			this.encryptFileToolStripMenuItem.Text = StringDecoder.Decode("");
			this.encryptFileToolStripMenuItem.Click += new System.EventHandler(this.encryptToolStripMenuItem_Click);
			// 
			// decryptFolderToolStripMenuItem
			// 
			this.decryptFolderToolStripMenuItem.Name = StringDecoder.Decode("");
			this.decryptFolderToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
			this.decryptFolderToolStripMenuItem.Text = StringDecoder.Decode("");
			this.decryptFolderToolStripMenuItem.Click += new System.EventHandler(this.decryptFolderToolStripMenuItem_Click);
			// 
			// decryptFileToolStripMenuItem
			// 
			this.decryptFileToolStripMenuItem.Name = StringDecoder.Decode("");
			this.decryptFileToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
			this.decryptFileToolStripMenuItem.Text = StringDecoder.Decode("");
			this.decryptFileToolStripMenuItem.Click += new System.EventHandler(this.decryptToolStripMenuItem_Click);
			// 
			// fileSeparator1
			// 
			this.fileSeparator1.Name = StringDecoder.Decode("");
			this.fileSeparator1.Size = new System.Drawing.Size(141, 6);
			// 
			// saveInformationToolStripMenuItem
			// 
			this.saveInformationToolStripMenuItem.Name = StringDecoder.Decode("");
			this.saveInformationToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
			this.saveInformationToolStripMenuItem.Text = StringDecoder.Decode("");
			this.saveInformationToolStripMenuItem.Click += new System.EventHandler(this.saveInformationToolStripMenuItem_Click);
			// 
			// fileSeparator2
			// 
			this.fileSeparator2.Name = StringDecoder.Decode("");
			this.fileSeparator2.Size = new System.Drawing.Size(141, 6);
			// 
			// exitToolStripMenuItem
			// 
			this.exitToolStripMenuItem.Name = StringDecoder.Decode("");
			this.exitToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
			this.exitToolStripMenuItem.Text = StringDecoder.Decode("");
			this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
			// 
			// viewToolStripMenuItem
			// 
			this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.leftToolStripMenuItem,
			this.rightToolStripMenuItem,
			this.centerToolStripMenuItem,
			this.viewSeparator1,
			this.wordWrapToolStripMenuItem,
			this.showBottomProgressToolStripMenuItem,
			this.viewSeparator2,
			this.clearLogToolStripMenuItem});
			this.viewToolStripMenuItem.Name = StringDecoder.Decode("");
			this.viewToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
			this.viewToolStripMenuItem.Text = StringDecoder.Decode("");
			// 
			// leftToolStripMenuItem
			// 
			this.leftToolStripMenuItem.Checked = true;
			this.leftToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.leftToolStripMenuItem.Name = StringDecoder.Decode("");
			this.leftToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
			this.leftToolStripMenuItem.Text = StringDecoder.Decode("");
			this.leftToolStripMenuItem.Click += new System.EventHandler(this.alignmentToolStripMenuItem_Click);
			// 
			// rightToolStripMenuItem
			// 
			this.rightToolStripMenuItem.Name = StringDecoder.Decode("");
			this.rightToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
			this.rightToolStripMenuItem.Text = StringDecoder.Decode("");
			this.rightToolStripMenuItem.Click += new System.EventHandler(this.alignmentToolStripMenuItem_Click);
			// 
			// centerToolStripMenuItem
			// 
			this.centerToolStripMenuItem.Name = StringDecoder.Decode("");
			this.centerToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
			this.centerToolStripMenuItem.Text = StringDecoder.Decode("");
			this.centerToolStripMenuItem.Click += new System.EventHandler(this.alignmentToolStripMenuItem_Click);
			// 
			// viewSeparator1
			// 
			this.viewSeparator1.Name = StringDecoder.Decode("");
			this.viewSeparator1.Size = new System.Drawing.Size(137, 6);
			this.viewSeparator1.Click += new System.EventHandler(this.alignmentToolStripMenuItem_Click);
			// 
			// wordWrapToolStripMenuItem
			// 
			this.wordWrapToolStripMenuItem.Checked = true;
			this.wordWrapToolStripMenuItem.CheckOnClick = true;
			this.wordWrapToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.wordWrapToolStripMenuItem.Name = StringDecoder.Decode("");
			this.wordWrapToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
			this.wordWrapToolStripMenuItem.Text = StringDecoder.Decode("");
			this.wordWrapToolStripMenuItem.Click += new System.EventHandler(this.wordWrapToolStripMenuItem_Click);
			// 
			// showBottomProgressToolStripMenuItem
			// 
			this.showBottomProgressToolStripMenuItem.Checked = true;
			this.showBottomProgressToolStripMenuItem.CheckOnClick = true;
			this.showBottomProgressToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.showBottomProgressToolStripMenuItem.Name = StringDecoder.Decode("");
			this.showBottomProgressToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
			this.showBottomProgressToolStripMenuItem.Text = StringDecoder.Decode("");
			this.showBottomProgressToolStripMenuItem.Click += new System.EventHandler(this.showBottomProgressToolStripMenuItem_Click);
			// 
			// viewSeparator2
			// 
			this.viewSeparator2.Name = StringDecoder.Decode("");
			this.viewSeparator2.Size = new System.Drawing.Size(137, 6);
			// 
			// clearLogToolStripMenuItem
			// 
			this.clearLogToolStripMenuItem.Name = StringDecoder.Decode("");
			this.clearLogToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
			this.clearLogToolStripMenuItem.Text = StringDecoder.Decode("");
			this.clearLogToolStripMenuItem.Click += new System.EventHandler(this.clearLogToolStripMenuItem_Click);
			// 
			// toolsToolStripMenuItem
			// 
			this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.getSetupForMobileToolStripMenuItem,
			this.toolsSeparator,
			this.settingsToolStripMenuItem});
			this.toolsToolStripMenuItem.Name = StringDecoder.Decode("");
			this.toolsToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
			this.toolsToolStripMenuItem.Text = StringDecoder.Decode("");
			// 
			// getSetupForMobileToolStripMenuItem
			// 
			this.getSetupForMobileToolStripMenuItem.Name = StringDecoder.Decode("");
			this.getSetupForMobileToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
			this.getSetupForMobileToolStripMenuItem.Text = StringDecoder.Decode("");
			this.getSetupForMobileToolStripMenuItem.Click += new System.EventHandler(this.getSetupForMobileToolStripMenuItem_Click);
			// 
			// toolsSeparator
			// 
			this.toolsSeparator.Name = StringDecoder.Decode("");
			this.toolsSeparator.Size = new System.Drawing.Size(203, 6);
			// 
			// settingsToolStripMenuItem
			// 
			this.settingsToolStripMenuItem.Name = StringDecoder.Decode("");
			this.settingsToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
			this.settingsToolStripMenuItem.Text = StringDecoder.Decode("");
			this.settingsToolStripMenuItem.Click += new System.EventHandler(this.settingsToolStripMenuItem_Click);
			// 
			// helpMenuToolStripMenuItem
			// 
			this.helpMenuToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.helpToolStripMenuItem,
			this.helpSeparator,
			this.checkForUpdatesToolStripMenuItem,
			this.aboutToolStripMenuItem});
			this.helpMenuToolStripMenuItem.Name = StringDecoder.Decode("");
			this.helpMenuToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
			this.helpMenuToolStripMenuItem.Text = StringDecoder.Decode("");
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.Name = StringDecoder.Decode("");
			this.helpToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
			this.helpToolStripMenuItem.Text = StringDecoder.Decode("");
			this.helpToolStripMenuItem.Click += new System.EventHandler(this.helpToolStripMenuItem_Click);
			// 
			// helpSeparator
			// 
			this.helpSeparator.Name = StringDecoder.Decode("");
			this.helpSeparator.Size = new System.Drawing.Size(169, 6);
			// 
			// checkForUpdatesToolStripMenuItem
			// 
			this.checkForUpdatesToolStripMenuItem.Name = StringDecoder.Decode("");
			this.checkForUpdatesToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
			this.checkForUpdatesToolStripMenuItem.Text = StringDecoder.Decode("");
			this.checkForUpdatesToolStripMenuItem.Click += new System.EventHandler(this.checkForUpdatesToolStripMenuItem_Click);
			// 
			// aboutToolStripMenuItem
			// 
			this.aboutToolStripMenuItem.Name = StringDecoder.Decode("");
			this.aboutToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
			this.aboutToolStripMenuItem.Text = StringDecoder.Decode("");
			this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
			// 
			// toolbarPanel
			// 
			this.toolbarPanel.Controls.Add(this.mainToolStrip);
			this.toolbarPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.toolbarPanel.Location = new System.Drawing.Point(0, 24);
			this.toolbarPanel.Name = StringDecoder.Decode("");
			this.toolbarPanel.Size = new System.Drawing.Size(631, 44);
			this.toolbarPanel.TabIndex = 3;
			// 
			// mainToolStrip
			// 
			this.mainToolStrip.AllowItemReorder = true;
			this.mainToolStrip.BackColor = System.Drawing.SystemColors.Control;
			this.mainToolStrip.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.mainToolStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
			this.mainToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.encryptFolderToolStripButton,
			this.decryptFolderToolStripButton,
			this.encryptFileToolStripButton,
			this.decryptFileToolStripButton,
			this.saveInformationToolStripButton});
			this.mainToolStrip.Location = new System.Drawing.Point(0, 0);
			this.mainToolStrip.Name = StringDecoder.Decode("");
			this.mainToolStrip.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.mainToolStrip.Size = new System.Drawing.Size(631, 44);
			this.mainToolStrip.TabIndex = 4;
			// 
			// encryptFolderToolStripButton
			// 
			this.encryptFolderToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.encryptFolderToolStripButton.Image = (System.Drawing.Image)resources.GetObject(StringDecoder.Decode(""));
			this.encryptFolderToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.encryptFolderToolStripButton.Name = StringDecoder.Decode("");
			this.encryptFolderToolStripButton.Size = new System.Drawing.Size(36, 41);
			this.encryptFolderToolStripButton.Text = StringDecoder.Decode("");
			this.encryptFolderToolStripButton.Click += new System.EventHandler(this.encryptFolderToolStripMenuItem_Click);
			// 
			// decryptFolderToolStripButton
			// 
			this.decryptFolderToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.decryptFolderToolStripButton.Image = (System.Drawing.Image)resources.GetObject(StringDecoder.Decode(""));
			this.decryptFolderToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.decryptFolderToolStripButton.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this.decryptFolderToolStripButton.Name = StringDecoder.Decode("");
			this.decryptFolderToolStripButton.Size = new System.Drawing.Size(36, 44);
			this.decryptFolderToolStripButton.Text = StringDecoder.Decode("");
			this.decryptFolderToolStripButton.Click += new System.EventHandler(this.decryptFolderToolStripMenuItem_Click);
			// 
			// encryptFileToolStripButton
			// 
			this.encryptFileToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.encryptFileToolStripButton.Image = (System.Drawing.Image)resources.GetObject(StringDecoder.Decode(""));
			this.encryptFileToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.encryptFileToolStripButton.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
			this.encryptFileToolStripButton.Name = StringDecoder.Decode("");
			this.encryptFileToolStripButton.Size = new System.Drawing.Size(36, 41);
			this.encryptFileToolStripButton.Text = StringDecoder.Decode("");
			this.encryptFileToolStripButton.Click += new System.EventHandler(this.encryptToolStripMenuItem_Click);
			// 
			// decryptFileToolStripButton
			// 
			this.decryptFileToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.decryptFileToolStripButton.Image = (System.Drawing.Image)resources.GetObject(StringDecoder.Decode(""));
			this.decryptFileToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.decryptFileToolStripButton.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
			this.decryptFileToolStripButton.Name = StringDecoder.Decode("");
			this.decryptFileToolStripButton.Size = new System.Drawing.Size(36, 41);
			this.decryptFileToolStripButton.Text = StringDecoder.Decode("");
			this.decryptFileToolStripButton.Click += new System.EventHandler(this.decryptToolStripMenuItem_Click);
			// 
			// saveInformationToolStripButton
			// 
			this.saveInformationToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.saveInformationToolStripButton.Image = (System.Drawing.Image)resources.GetObject(StringDecoder.Decode(""));
			this.saveInformationToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.saveInformationToolStripButton.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
			this.saveInformationToolStripButton.Name = StringDecoder.Decode("");
			this.saveInformationToolStripButton.Size = new System.Drawing.Size(36, 41);
			this.saveInformationToolStripButton.Text = StringDecoder.Decode("");
			this.saveInformationToolStripButton.Click += new System.EventHandler(this.saveInformationToolStripMenuItem_Click);
			// 
			// logPanel
			// 
			this.logPanel.Controls.Add(this.logTextBox);
			this.logPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.logPanel.Location = new System.Drawing.Point(0, 68);
			this.logPanel.Name = StringDecoder.Decode("");
			this.logPanel.Size = new System.Drawing.Size(631, 429);
			this.logPanel.TabIndex = 4;
			// 
			// logTextBox
			// 
			this.logTextBox.AllowDrop = true;
			this.logTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.logTextBox.ContextMenuStrip = this.logContextMenuStrip;
			this.logTextBox.Cursor = System.Windows.Forms.Cursors.Default;
			this.logTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.logTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
			this.logTextBox.Location = new System.Drawing.Point(0, 0);
			this.logTextBox.Multiline = true;
			this.logTextBox.Name = StringDecoder.Decode("");
			this.logTextBox.ReadOnly = true;
			this.logTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.logTextBox.Size = new System.Drawing.Size(631, 429);
			this.logTextBox.TabIndex = 3;
			this.logTextBox.DragDrop += new System.Windows.Forms.DragEventHandler(this.logTextBox_DragDrop);
			this.logTextBox.DragEnter += new System.Windows.Forms.DragEventHandler(this.logTextBox_DragEnter);
			// 
			// logContextMenuStrip
			// 
			this.logContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.saveInformationContextToolStripMenuItem,
			this.logContextSeparator,
			this.clearLogContextToolStripMenuItem});
			this.logContextMenuStrip.Name = StringDecoder.Decode("");
			this.logContextMenuStrip.Size = new System.Drawing.Size(131, 54);
			// 
			// saveInformationContextToolStripMenuItem
			// 
			this.saveInformationContextToolStripMenuItem.Name = StringDecoder.Decode("");
			this.saveInformationContextToolStripMenuItem.Size = new System.Drawing.Size(130, 22);
			this.saveInformationContextToolStripMenuItem.Text = StringDecoder.Decode("");
			this.saveInformationContextToolStripMenuItem.Click += new System.EventHandler(this.saveInformationToolStripMenuItem_Click);
			// 
			// logContextSeparator
			// 
			this.logContextSeparator.Name = StringDecoder.Decode("");
			this.logContextSeparator.Size = new System.Drawing.Size(127, 6);
			// 
			// clearLogContextToolStripMenuItem
			// 
			this.clearLogContextToolStripMenuItem.Name = StringDecoder.Decode("");
			this.clearLogContextToolStripMenuItem.Size = new System.Drawing.Size(130, 22);
			this.clearLogContextToolStripMenuItem.Text = StringDecoder.Decode("");
			this.clearLogContextToolStripMenuItem.Click += new System.EventHandler(this.clearLogToolStripMenuItem_Click);
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(631, 520);
			this.Controls.Add(this.logPanel);
			this.Controls.Add(this.toolbarPanel);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.mainMenuStrip);
			this.Icon = (System.Drawing.Icon)resources.GetObject(StringDecoder.Decode(""));
			this.MainMenuStrip = this.mainMenuStrip;
			this.Name = StringDecoder.Decode("");
			this.Text = StringDecoder.Decode("");
			this.Shown += new System.EventHandler(this.MainForm_Shown);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
			this.progressContextMenuStrip.ResumeLayout(false);
			this.mainMenuStrip.ResumeLayout(false);
			this.mainMenuStrip.PerformLayout();
			this.toolbarPanel.ResumeLayout(false);
			this.toolbarPanel.PerformLayout();
			this.mainToolStrip.ResumeLayout(false);
			this.mainToolStrip.PerformLayout();
			this.logPanel.ResumeLayout(false);
			this.logPanel.PerformLayout();
			this.logContextMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// The events are subscribed only after InitializeComponent, so the log and progress bar
		/// exist before any handler writes to them.
		/// </summary>
		public MainForm()
		{
			this.InitializeComponent();
			AppServices.EncryptManager.StartProcessing += this.OnStartProcessing;
			AppServices.EncryptManager.FileProcessing += this.OnFileProcessing;
			AppServices.EncryptManager.DoneProcessing += this.OnDoneProcessing;
		}

		/// <summary>
		/// If the event arrives off the UI thread, Invoke re-enters this same method on the UI
		/// thread and the early return stops the body from running twice.
		/// </summary>
		private void OnStartProcessing(object sender, StatusEventArgs e)
		{
			if (this.logTextBox.InvokeRequired)
			{
				base.Invoke(new StartEventHandler(this.OnStartProcessing), this, e);
				return;
			}
			if (e.IsEncrypt)
			{
				this.WriteEncryptStart(e.Count);
			}
			else
			{
				this.WriteDecryptStart(e.Count);
			}
		}

		private void OnFileProcessing(object sender, DetailedStatusEventArgs e)
		{
			if (this.logTextBox.InvokeRequired)
			{
				base.Invoke(new FileEventHandler(this.OnFileProcessing), this, e);
				return;
			}
			if (e.IsEncrypt)
			{
				this.WriteEncryptFile(e.Detail);
			}
			else
			{
				this.WriteDecryptFile(e.Detail);
			}
		}

		/// <summary>
		/// An empty Name writes the completion line with the processed count. Any other Name writes
		/// an error line, resets the bar and includes the Name in the error notification.
		/// </summary>
		private void OnDoneProcessing(object sender, NamedStatusEventArgs e)
		{
			if (this.logTextBox.InvokeRequired)
			{
				base.Invoke(new DoneEventHandler(this.OnDoneProcessing), this, e);
				return;
			}
			if (e.Name == string.Empty)
			{
				if (e.IsEncrypt)
				{
					this.WriteEncryptDone(e.Count);
					AppServices.NotifyManager.Notify(e.Count.ToString() + " file(s) processed.");
				}
				else
				{
					this.WriteDecryptDone(e.Count);
					AppServices.NotifyManager.Notify(e.Count.ToString() + " file(s) processed.");
				}
			}
			else if (e.IsEncrypt)
			{
				this.WriteEncryptError();
				AppServices.NotifyManager.NotifyError("File(s) processing error: " + e.Name);
			}
			else
			{
				this.WriteDecryptError();
				AppServices.NotifyManager.NotifyError("File(s) processing error: " + e.Name);
			}
		}

		/// <summary>
		/// Clears the previous run's log and sets the bar range to the file count. For 5 files,
		/// Maximum becomes 5 and Value 0, and five WriteEncryptFile calls fill it. The leading
		/// NewLine keeps at least two lines in the log for ScrollToLastLine.
		/// </summary>
		private void WriteEncryptStart(int size)
		{
			this.logTextBox.Clear();
			this.SetProgressMaximum(size);
			this.logTextBox.Text += Environment.NewLine + DateTime.Now.ToString() + "..." + Environment.NewLine;
		}

		private void WriteEncryptFile(string file)
		{
			this.logTextBox.Text += DateTime.Now.ToString() + "..." + file + "..." + Environment.NewLine;
			this.progressBar.PerformStep();
			this.ScrollToLastLine();
		}

		private void WriteEncryptDone(int size)
		{
			this.logTextBox.Text += DateTime.Now.ToString() + "..." + size.ToString() + "..." + Environment.NewLine;
			this.ScrollToLastLine();
		}

		/// <summary>
		/// Puts the bar back to 0 instead of leaving it part-filled after a failed run.
		/// </summary>
		private void WriteEncryptError()
		{
			this.ResetProgress();
			this.logTextBox.Text += DateTime.Now.ToString() + "." + Environment.NewLine;
			this.ScrollToLastLine();
		}

		/// <summary>
		/// Mirrors WriteEncryptStart for decryption runs, with the same clearing and the same
		/// sizing of the bar.
		/// </summary>
		private void WriteDecryptStart(int size)
		{
			this.logTextBox.Clear();
			this.SetProgressMaximum(size);
			this.logTextBox.Text += Environment.NewLine + DateTime.Now.ToString() + "..." + Environment.NewLine;
		}

		private void WriteDecryptFile(string file)
		{
			this.logTextBox.Text += DateTime.Now.ToString() + "..." + file + "..." + Environment.NewLine;
			this.progressBar.PerformStep();
			this.ScrollToLastLine();
		}

		private void WriteDecryptDone(int size)
		{
			this.logTextBox.Text += DateTime.Now.ToString() + "..." + size.ToString() + "..." + Environment.NewLine;
			this.ScrollToLastLine();
		}

		private void WriteDecryptError()
		{
			this.ResetProgress();
			this.logTextBox.Text += DateTime.Now.ToString() + "." + Environment.NewLine;
			this.ScrollToLastLine();
		}

		/// <summary>
		/// Called from Shown. The alignment switch only updates the check marks in the menu.
		/// Because alignmentToolStripMenuItem_Click returns early for an item that is already
		/// checked, and Left starts checked, a saved Left changes nothing. A saved Right checks
		/// Right and unchecks Left.
		/// </summary>
		private void LoadSettings()
		{
			this.logTextBox.TextAlign = AppSettings.Default.TextAlignment;
			this.logTextBox.WordWrap = AppSettings.Default.IsWordWrap;
			this.progressBar.Visible = AppSettings.Default.ShowProgressBar;
			this.wordWrapToolStripMenuItem.Checked = this.logTextBox.WordWrap;
			this.showBottomProgressToolStripMenuItem.Checked = this.progressBar.Visible;
			this.showBottomProgressContextToolStripMenuItem.Checked = this.progressBar.Visible;
			switch (AppSettings.Default.TextAlignment)
			{
				case HorizontalAlignment.Left:
					this.alignmentToolStripMenuItem_Click(this.leftToolStripMenuItem, null);
					return;
				case HorizontalAlignment.Right:
					this.alignmentToolStripMenuItem_Click(this.rightToolStripMenuItem, null);
					return;
				case HorizontalAlignment.Center:
					this.alignmentToolStripMenuItem_Click(this.centerToolStripMenuItem, null);
					return;
				default:
					return;
			}
		}

		/// <summary>
		/// Reads the current control state rather than the menu checks, so it saves what the user
		/// last applied.
		/// </summary>
		private void SaveSettings()
		{
			AppSettings.Default.IsWordWrap = this.logTextBox.WordWrap;
			AppSettings.Default.ShowProgressBar = this.progressBar.Visible;
			AppSettings.Default.TextAlignment = this.logTextBox.TextAlign;
			AppSettings.Default.Save();
		}

		/// <summary>
		/// Each log write ends with NewLine, so the last entry of Lines is empty and Length - 2 is
		/// the last written line. For "a\r\nb\r\n", Lines is ["a","b",""] and index 1 gives "b".
		/// Selecting that text moves the caret there, ScrollToCaret brings it into view, and
		/// Select(0, 0) clears the highlight.
		/// </summary>
		private void ScrollToLastLine()
		{
			int index = this.logTextBox.Text.IndexOf(this.logTextBox.Lines[this.logTextBox.Lines.Length - 2]);
			this.logTextBox.Select(index, this.logTextBox.Lines[this.logTextBox.Lines.Length - 2].Length);
			this.logTextBox.ScrollToCaret();
			this.logTextBox.Select(0, 0);
		}

		private void ResetProgress()
		{
			this.progressBar.Value = 0;
		}

		/// <summary>
		/// The value is reset before the new Maximum is applied so each run starts from an empty
		/// bar.
		/// </summary>
		private void SetProgressMaximum(int size)
		{
			this.ResetProgress();
			this.progressBar.Maximum = size;
		}

		/// <summary>
		/// Writes the whole log text to the chosen file. Any exception, including one from
		/// ShowDialog or the file stream, is shown through NotifyManager, and the dialog is
		/// disposed in finally on every path.
		/// </summary>
		private void SaveInformation()
		{
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			try
			{
				saveFileDialog.Title = "Save File(s) Information...";
				saveFileDialog.FileName = "EncryptLibNet";
				saveFileDialog.DefaultExt = ".txt";
				saveFileDialog.Filter = "Text Documents (.txt)|*.txt|All Files (*.*)|*.*";
				if (saveFileDialog.ShowDialog() == DialogResult.OK)
				{
					using (StreamWriter streamWriter = new StreamWriter(saveFileDialog.OpenFile()))
					{
						streamWriter.Write(this.logTextBox.Text);
					}
				}
			}
			catch (Exception ex)
			{
				AppServices.NotifyManager.NotifyError("Save File(s) Information Error: " + ex.Message);
			}
			finally
			{
				saveFileDialog.Dispose();
			}
		}

		/// <summary>
		/// Only the chosen path is handed to UpdateManager.GetMobileSetup, which produces the file.
		/// Its exceptions are reported the same way as in SaveInformation.
		/// </summary>
		private void SaveMobileSetup()
		{
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			try
			{
				saveFileDialog.Title = "Save Getting Setup For Mobile...";
				saveFileDialog.FileName = "EncryptLibNet_Setup_Mobile";
				saveFileDialog.DefaultExt = ".txt";
				saveFileDialog.Filter = "Text Documents (.txt,.dat,.anet,.enet,.etxt,.enorm,.encrypted)|*.txt;*.dat;*.anet;*.enet;*.etxt;*.enorm;*.encrypted|All Files (*.*)|*.*";
				if (saveFileDialog.ShowDialog() == DialogResult.OK)
				{
					AppServices.UpdateManager.GetMobileSetup(saveFileDialog.FileName);
				}
			}
			catch (Exception ex)
			{
				AppServices.NotifyManager.NotifyError("Save Getting Setup Error: " + ex.Message);
			}
			finally
			{
				saveFileDialog.Dispose();
			}
		}

		private void CheckForUpdates()
		{
			AppServices.UpdateManager.CheckForUpdates();
		}

		/// <summary>
		/// Keeps Left, Right and Center acting as one radio group. These items do not have
		/// CheckOnClick, so this handler sets Checked itself and clears the other two. Clicking the
		/// item that is already checked, or passing a sender that is not a menu item, does nothing.
		/// </summary>
		private void alignmentToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem item = sender as ToolStripMenuItem;
			if (item == null || item.Checked)
			{
				return;
			}
			item.Checked = true;
			if (item == this.leftToolStripMenuItem)
			{
				this.logTextBox.TextAlign = HorizontalAlignment.Left;
				if (this.rightToolStripMenuItem.Checked)
				{
					this.rightToolStripMenuItem.Checked = false;
				}
				if (this.centerToolStripMenuItem.Checked)
				{
					this.centerToolStripMenuItem.Checked = false;
				}
			}
			else if (item == this.rightToolStripMenuItem)
			{
				this.logTextBox.TextAlign = HorizontalAlignment.Right;
				if (this.leftToolStripMenuItem.Checked)
				{
					this.leftToolStripMenuItem.Checked = false;
				}
				if (this.centerToolStripMenuItem.Checked)
				{
					this.centerToolStripMenuItem.Checked = false;
				}
			}
			else if (item == this.centerToolStripMenuItem)
			{
				this.logTextBox.TextAlign = HorizontalAlignment.Center;
				if (this.rightToolStripMenuItem.Checked)
				{
					this.rightToolStripMenuItem.Checked = false;
				}
				if (this.leftToolStripMenuItem.Checked)
				{
					this.leftToolStripMenuItem.Checked = false;
				}
			}
		}

		private void aboutToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			AppServices.FormManager.ShowAboutForm();
		}

		private void exitToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			base.Close();
		}

		private void encryptToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			AppServices.EncryptManager.EncryptFile();
		}

		private void decryptToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			AppServices.EncryptManager.DecryptFile();
		}

		private void encryptFolderToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			AppServices.EncryptManager.EncryptFolder();
		}

		private void decryptFolderToolStripMenuItem_Click(object sender, EventArgs e)
		{
			AppServices.EncryptManager.DecryptFolder();
		}

		private void saveInformationToolStripMenuItem_Click(object sender, EventArgs e)
		{
			SaveInformation();
		}

		/// <summary>
		/// CheckOnClick has already toggled Checked before Click fires, so this reads the new
		/// state.
		/// </summary>
		private void wordWrapToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.logTextBox.WordWrap = this.wordWrapToolStripMenuItem.Checked;
		}

		private void clearLogToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.logTextBox.Clear();
			this.ResetProgress();
		}

		private void helpToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			AppServices.FormManager.ShowHelpForm();
		}

		/// <summary>
		/// The setup file is saved only after the user confirms in NotifyComplex.
		/// </summary>
		private void getSetupForMobileToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			if(AppServices.NotifyManager.NotifyComplex("Save Getting Setup For Mobile?"))
					this.SaveMobileSetup();
		}

		private void MainForm_Shown(object sender, System.EventArgs e)
		{
			this.LoadSettings();
		}

		private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			this.SaveSettings();
		}

		private void settingsToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			AppServices.FormManager.ShowOptionsForm();
		}

		/// <summary>
		/// Shared by the View menu item and the progress bar's context menu item. The sender's
		/// check mark is already toggled by CheckOnClick, and both items are then set to match the
		/// bar's visibility so they stay in step.
		/// </summary>
		private void showBottomProgressToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.progressBar.Visible = (sender as ToolStripMenuItem).Checked;
			this.showBottomProgressToolStripMenuItem.Checked = this.progressBar.Visible;
			this.showBottomProgressContextToolStripMenuItem.Checked = this.progressBar.Visible;
		}

		private void checkForUpdatesToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.CheckForUpdates();
		}

		/// <summary>
		/// Only file drops set a drop effect. Other data leaves the effect at None, so DragDrop is
		/// not raised for it.
		/// </summary>
		private void logTextBox_DragEnter(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
			{
				e.Effect = DragDropEffects.All;
			}
		}

		/// <summary>
		/// Passes every dropped path, files and folders alike, to ProcessPaths in a single call.
		/// The form takes focus after the drop.
		/// </summary>
		private void logTextBox_DragDrop(object sender, DragEventArgs e)
		{
			string[] fileList = e.Data.GetData(DataFormats.FileDrop) as string[];
			base.Focus();
			AppServices.EncryptManager.ProcessPaths(fileList);
		}
	}
}
