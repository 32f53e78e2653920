namespace T_Boot_10
{
    partial class T_Boot_UIEvent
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(T_Boot_UIEvent));
            this.ComPortSelect = new System.Windows.Forms.ComboBox();
            this.ComPortSelectLable = new System.Windows.Forms.Label();
            this.FileSelectLable = new System.Windows.Forms.Label();
            this.FirmwareUpdate = new System.Windows.Forms.Button();
            this.StatusBox = new System.Windows.Forms.GroupBox();
            this.StatusTextBox = new System.Windows.Forms.RichTextBox();
            this.FirmwareBox = new System.Windows.Forms.GroupBox();
            this.LoadFirmware = new System.Windows.Forms.Button();
            this.FirewareFile = new System.Windows.Forms.TextBox();
            this.StatusSystem = new System.Windows.Forms.StatusStrip();
            this.SystemStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.LoadFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.Com = new System.IO.Ports.SerialPort(this.components);
            this.DownloadProcess = new System.Windows.Forms.ProgressBar();
            this.Menu = new System.Windows.Forms.MenuStrip();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.StatusBox.SuspendLayout();
            this.FirmwareBox.SuspendLayout();
            this.StatusSystem.SuspendLayout();
            this.Menu.SuspendLayout();
            this.SuspendLayout();
            // 
            // ComPortSelect
            // 
            this.ComPortSelect.BackColor = System.Drawing.Color.White;
            this.ComPortSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComPortSelect.FormattingEnabled = true;
            this.ComPortSelect.Items.AddRange(new object[] {
            ""});
            this.ComPortSelect.Location = new System.Drawing.Point(424, 35);
            this.ComPortSelect.MaxDropDownItems = 10;
            this.ComPortSelect.Name = "ComPortSelect";
            this.ComPortSelect.Size = new System.Drawing.Size(129, 20);
            this.ComPortSelect.TabIndex = 21;
            this.ComPortSelect.DropDown += new System.EventHandler(this.ScanSerialPort);
            this.ComPortSelect.DropDownClosed += new System.EventHandler(this.ConnectSerialPort);
            // 
            // ComPortSelectLable
            // 
            this.ComPortSelectLable.AutoSize = true;
            this.ComPortSelectLable.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ComPortSelectLable.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.ComPortSelectLable.Location = new System.Drawing.Point(422, 19);
            this.ComPortSelectLable.Name = "ComPortSelectLable";
            this.ComPortSelectLable.Size = new System.Drawing.Size(131, 12);
            this.ComPortSelectLable.TabIndex = 22;
            this.ComPortSelectLable.Text = "Serial Port Select";
            // 
            // FileSelectLable
            // 
            this.FileSelectLable.AutoSize = true;
            this.FileSelectLable.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FileSelectLable.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.FileSelectLable.Location = new System.Drawing.Point(6, 19);
            this.FileSelectLable.Name = "FileSelectLable";
            this.FileSelectLable.Size = new System.Drawing.Size(110, 12);
            this.FileSelectLable.TabIndex = 24;
            this.FileSelectLable.Text = "Firmware Select";
            // 
            // FirmwareUpdate
            // 
            this.FirmwareUpdate.Cursor = System.Windows.Forms.Cursors.Default;
            this.FirmwareUpdate.Enabled = false;
            this.FirmwareUpdate.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FirmwareUpdate.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.FirmwareUpdate.Location = new System.Drawing.Point(8, 68);
            this.FirmwareUpdate.Name = "FirmwareUpdate";
            this.FirmwareUpdate.Size = new System.Drawing.Size(545, 30);
            this.FirmwareUpdate.TabIndex = 25;
            this.FirmwareUpdate.Text = "Firmware Update";
            this.FirmwareUpdate.UseVisualStyleBackColor = true;
            this.FirmwareUpdate.Click += new System.EventHandler(this.FirmwareUpdate_Click);
            // 
            // StatusBox
            // 
            this.StatusBox.Controls.Add(this.StatusTextBox);
            this.StatusBox.Location = new System.Drawing.Point(12, 153);
            this.StatusBox.Name = "StatusBox";
            this.StatusBox.Size = new System.Drawing.Size(560, 130);
            this.StatusBox.TabIndex = 30;
            this.StatusBox.TabStop = false;
            this.StatusBox.Text = "Status";
            // 
            // StatusTextBox
            // 
            this.StatusTextBox.BackColor = System.Drawing.Color.White;
            this.StatusTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.StatusTextBox.HideSelection = false;
            this.StatusTextBox.Location = new System.Drawing.Point(8, 20);
            this.StatusTextBox.Name = "StatusTextBox";
            this.StatusTextBox.ReadOnly = true;
            this.StatusTextBox.Size = new System.Drawing.Size(545, 102);
            this.StatusTextBox.TabIndex = 0;
            this.StatusTextBox.Text = "";
            // 
            // FirmwareBox
            // 
            this.FirmwareBox.BackColor = System.Drawing.Color.WhiteSmoke;
            this.FirmwareBox.Controls.Add(this.LoadFirmware);
            this.FirmwareBox.Controls.Add(this.FirewareFile);
            this.FirmwareBox.Controls.Add(this.ComPortSelectLable);
            this.FirmwareBox.Controls.Add(this.FileSelectLable);
            this.FirmwareBox.Controls.Add(this.ComPortSelect);
            this.FirmwareBox.Controls.Add(this.FirmwareUpdate);
            this.FirmwareBox.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FirmwareBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FirmwareBox.Location = new System.Drawing.Point(12, 34);
            this.FirmwareBox.Name = "FirmwareBox";
            this.FirmwareBox.Size = new System.Drawing.Size(560, 110);
            this.FirmwareBox.TabIndex = 31;
            this.FirmwareBox.TabStop = false;
            this.FirmwareBox.Text = "Firmware";
            // 
            // LoadFirmware
            // 
            this.LoadFirmware.Image = ((System.Drawing.Image)(resources.GetObject("LoadFirmware.Image")));
            this.LoadFirmware.Location = new System.Drawing.Point(382, 33);
            this.LoadFirmware.Name = "LoadFirmware";
            this.LoadFirmware.Size = new System.Drawing.Size(23, 23);
            this.LoadFirmware.TabIndex = 27;
            this.LoadFirmware.UseVisualStyleBackColor = true;
            this.LoadFirmware.Click += new System.EventHandler(this.LoadFirmware_Click);
            // 
            // FirewareFile
            // 
            this.FirewareFile.BackColor = System.Drawing.Color.White;
            this.FirewareFile.ForeColor = System.Drawing.Color.Black;
            this.FirewareFile.HideSelection = false;
            this.FirewareFile.Location = new System.Drawing.Point(8, 34);
            this.FirewareFile.Name = "FirewareFile";
            this.FirewareFile.Size = new System.Drawing.Size(397, 21);
            this.FirewareFile.TabIndex = 26;
            // 
            // StatusSystem
            // 
            this.StatusSystem.BackColor = System.Drawing.Color.WhiteSmoke;
            this.StatusSystem.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.StatusSystem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SystemStatus});
            this.StatusSystem.Location = new System.Drawing.Point(0, 290);
            this.StatusSystem.Name = "StatusSystem";
            this.StatusSystem.Size = new System.Drawing.Size(584, 22);
            this.StatusSystem.SizingGrip = false;
            this.StatusSystem.TabIndex = 32;
            this.StatusSystem.Text = "Not connected";
            // 
            // SystemStatus
            // 
            this.SystemStatus.BackColor = System.Drawing.Color.WhiteSmoke;
            this.SystemStatus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.SystemStatus.Name = "SystemStatus";
            this.SystemStatus.Size = new System.Drawing.Size(44, 17);
            this.SystemStatus.Text = "Ready";
            // 
            // LoadFileDialog
            // 
            this.LoadFileDialog.Filter = "|*.tfu";
            // 
            // Com
            // 
            this.Com.BaudRate = 115200;
            this.Com.ReadTimeout = 1;
            this.Com.RtsEnable = true;
            this.Com.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(this.UartBootIsr);
            // 
            // DownloadProcess
            // 
            this.DownloadProcess.Location = new System.Drawing.Point(54, 294);
            this.DownloadProcess.Name = "DownloadProcess";
            this.DownloadProcess.Size = new System.Drawing.Size(250, 13);
            this.DownloadProcess.TabIndex = 33;
            // 
            // Menu
            // 
            this.Menu.BackColor = System.Drawing.SystemColors.Menu;
            this.Menu.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Menu.BackgroundImage")));
            this.Menu.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Menu.GripMargin = new System.Windows.Forms.Padding(2, 5, 0, 10);
            this.Menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpToolStripMenuItem});
            this.Menu.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.Menu.Location = new System.Drawing.Point(0, 0);
            this.Menu.Name = "Menu";
            this.Menu.Size = new System.Drawing.Size(584, 25);
            this.Menu.TabIndex = 29;
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(47, 21);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.BackColor = System.Drawing.SystemColors.Control;
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(111, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // T_Boot_UIEvent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(584, 312);
            this.Controls.Add(this.Menu);
            this.Controls.Add(this.DownloadProcess);
            this.Controls.Add(this.StatusSystem);
            this.Controls.Add(this.FirmwareBox);
            this.Controls.Add(this.StatusBox);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.Menu;
            this.MaximizeBox = false;
            this.Name = "T_Boot_UIEvent";
            this.Text = "T-Boot";
            this.StatusBox.ResumeLayout(false);
            this.FirmwareBox.ResumeLayout(false);
            this.FirmwareBox.PerformLayout();
            this.StatusSystem.ResumeLayout(false);
            this.StatusSystem.PerformLayout();
            this.Menu.ResumeLayout(false);
            this.Menu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ComboBox ComPortSelect;
        private System.Windows.Forms.Label ComPortSelectLable;
        private System.Windows.Forms.Label FileSelectLable;
        private System.Windows.Forms.Button FirmwareUpdate;
        private System.Windows.Forms.GroupBox StatusBox;
        private System.Windows.Forms.GroupBox FirmwareBox;
        private System.Windows.Forms.StatusStrip StatusSystem;
        private System.Windows.Forms.ToolStripStatusLabel SystemStatus;
        private System.Windows.Forms.OpenFileDialog LoadFileDialog;
        private System.IO.Ports.SerialPort Com;
        public System.Windows.Forms.RichTextBox StatusTextBox;
        private System.Windows.Forms.ProgressBar DownloadProcess;
        private System.Windows.Forms.TextBox FirewareFile;
        private System.Windows.Forms.Button LoadFirmware;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.MenuStrip Menu;
    }
}
