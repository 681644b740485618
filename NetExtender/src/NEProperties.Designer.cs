namespace NetExtender
{
    partial class NEProperties
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private NetExtender.NEBasicControl.NEClientControlLabel settingsLeftLabel;
        private NetExtender.NEBasicControl.NEClientControlLabel scriptLeftLabel;
        private NetExtender.NEBasicControl.NEClientControlLabel proxyLeftLabel;
        private NetExtender.NEBasicControl.NEClientControlLabel captureLabel;
        private NEProxyForm neProxyForm;
        private NESettingsForm neSettingsForm;
        private NEScriptsForm neScriptsForm;
        private NEPacketCaptureForm nePacketCaptureForm;
        private NEBasicControl.NEClientControlLabel connectSettingsLabel;
        private NEConnectSettingsForm neConnectSettingsForm;
        private NEBasicControl.NEClientControlLabel diagnosticsLabel;
        private NEDiagnosticsForm neDiagnosticsForm;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.diagnosticsLabel = new NetExtender.NEBasicControl.NEClientControlLabel();
            this.neSettingsForm = new NetExtender.NESettingsForm();
            this.connectSettingsLabel = new NetExtender.NEBasicControl.NEClientControlLabel();
            this.captureLabel = new NetExtender.NEBasicControl.NEClientControlLabel();
            this.proxyLeftLabel = new NetExtender.NEBasicControl.NEClientControlLabel();
            this.scriptLeftLabel = new NetExtender.NEBasicControl.NEClientControlLabel();
            this.settingsLeftLabel = new NetExtender.NEBasicControl.NEClientControlLabel();
            this.neScriptsForm = new NetExtender.NEScriptsForm();
            this.nePacketCaptureForm = new NetExtender.NEPacketCaptureForm();
            this.neConnectSettingsForm = new NetExtender.NEConnectSettingsForm();
            this.neProxyForm = new NetExtender.NEProxyForm();
            this.neDiagnosticsForm = new NetExtender.NEDiagnosticsForm();
            this.SuspendLayout();
            // 
            // diagnosticsLabel
            // 
            this.diagnosticsLabel.BackColor = System.Drawing.Color.Transparent;
            this.diagnosticsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.diagnosticsLabel.Location = new System.Drawing.Point(20, 273);
            this.diagnosticsLabel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.diagnosticsLabel.Name = "diagnosticsLabel";
            this.diagnosticsLabel.Size = new System.Drawing.Size(175, 43);
            this.diagnosticsLabel.TabIndex = 12;
            this.diagnosticsLabel.UserControlType = NetExtender.LabelEventArgs.ControlType.diagnostics;
            this.diagnosticsLabel.ccClickEvent += LeftLabel_ccClickEvent;
            this.diagnosticsLabel.ccHoverEvent += LeftLabel_ccHoverEvent;
            // 
            // neSettingsForm
            // 
            this.neSettingsForm.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.neSettingsForm.BackColor = System.Drawing.Color.Transparent;
            this.neSettingsForm.Location = new System.Drawing.Point(233, 20);
            this.neSettingsForm.MaximumSize = new System.Drawing.Size(640, 520);
            this.neSettingsForm.MinimumSize = new System.Drawing.Size(640, 520);
            this.neSettingsForm.Name = "neSettingsForm";
            this.neSettingsForm.Size = new System.Drawing.Size(640, 520);
            this.neSettingsForm.TabIndex = 8;
            this.neSettingsForm.ccSettingsChangeEvent += nePropertyForms_ccCommonChangeEvent;
            // 
            // connectSettingsLabel
            // 
            this.connectSettingsLabel.BackColor = System.Drawing.Color.Transparent;
            this.connectSettingsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.connectSettingsLabel.Location = new System.Drawing.Point(20, 70);
            this.connectSettingsLabel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.connectSettingsLabel.Name = "connectSettingsLabel";
            this.connectSettingsLabel.Size = new System.Drawing.Size(175, 43);
            this.connectSettingsLabel.TabIndex = 2;
            this.connectSettingsLabel.UserControlType = NetExtender.LabelEventArgs.ControlType.connectsettings;
            this.connectSettingsLabel.ccClickEvent += LeftLabel_ccClickEvent;
            this.connectSettingsLabel.ccHoverEvent += LeftLabel_ccHoverEvent;
            // 
            // captureLabel
            // 
            this.captureLabel.BackColor = System.Drawing.Color.Transparent;
            this.captureLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.captureLabel.Location = new System.Drawing.Point(20, 220);
            this.captureLabel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.captureLabel.Name = "captureLabel";
            this.captureLabel.Size = new System.Drawing.Size(175, 43);
            this.captureLabel.TabIndex = 5;
            this.captureLabel.UserControlType = NetExtender.LabelEventArgs.ControlType.capture;
            this.captureLabel.ccClickEvent += LeftLabel_ccClickEvent;
            this.captureLabel.ccHoverEvent += LeftLabel_ccHoverEvent;
            // 
            // proxyLeftLabel
            // 
            this.proxyLeftLabel.BackColor = System.Drawing.Color.Transparent;
            this.proxyLeftLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.proxyLeftLabel.Location = new System.Drawing.Point(20, 170);
            this.proxyLeftLabel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.proxyLeftLabel.Name = "proxyLeftLabel";
            this.proxyLeftLabel.Size = new System.Drawing.Size(175, 43);
            this.proxyLeftLabel.TabIndex = 4;
            this.proxyLeftLabel.UserControlType = NetExtender.LabelEventArgs.ControlType.proxy;
            this.proxyLeftLabel.ccClickEvent += LeftLabel_ccClickEvent;
            this.proxyLeftLabel.ccHoverEvent += LeftLabel_ccHoverEvent;
            // 
            // scriptLeftLabel
            // 
            this.scriptLeftLabel.BackColor = System.Drawing.Color.Transparent;
            this.scriptLeftLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.scriptLeftLabel.Location = new System.Drawing.Point(20, 120);
            this.scriptLeftLabel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.scriptLeftLabel.Name = "scriptLeftLabel";
            this.scriptLeftLabel.Size = new System.Drawing.Size(175, 43);
            this.scriptLeftLabel.TabIndex = 3;
            this.scriptLeftLabel.UserControlType = NetExtender.LabelEventArgs.ControlType.scripts;
            this.scriptLeftLabel.ccClickEvent += LeftLabel_ccClickEvent;
            this.scriptLeftLabel.ccHoverEvent += LeftLabel_ccHoverEvent;
            // 
            // settingsLeftLabel
            // 
            this.settingsLeftLabel.BackColor = System.Drawing.Color.Transparent;
            this.settingsLeftLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.settingsLeftLabel.Location = new System.Drawing.Point(20, 20);
            this.settingsLeftLabel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.settingsLeftLabel.Name = "settingsLeftLabel";
            this.settingsLeftLabel.Size = new System.Drawing.Size(175, 43);
            this.settingsLeftLabel.TabIndex = 1;
            this.settingsLeftLabel.UserControlType = NetExtender.LabelEventArgs.ControlType.settings;
            this.settingsLeftLabel.ccClickEvent += LeftLabel_ccClickEvent;
            this.settingsLeftLabel.ccHoverEvent += LeftLabel_ccHoverEvent;
            // 
            // neScriptsForm
            // 
            this.neScriptsForm.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.neScriptsForm.BackColor = System.Drawing.Color.Transparent;
            this.neScriptsForm.Location = new System.Drawing.Point(233, 20);
            this.neScriptsForm.MaximumSize = new System.Drawing.Size(640, 520);
            this.neScriptsForm.MinimumSize = new System.Drawing.Size(640, 520);
            this.neScriptsForm.Name = "neScriptsForm";
            this.neScriptsForm.Size = new System.Drawing.Size(640, 520);
            this.neScriptsForm.TabIndex = 9;
            this.neScriptsForm.ccScriptsChangeEvent += nePropertyForms_ccCommonChangeEvent;
            // 
            // nePacketCaptureForm
            // 
            this.nePacketCaptureForm.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.nePacketCaptureForm.BackColor = System.Drawing.Color.Transparent;
            this.nePacketCaptureForm.Location = new System.Drawing.Point(233, 20);
            this.nePacketCaptureForm.MaximumSize = new System.Drawing.Size(640, 520);
            this.nePacketCaptureForm.MinimumSize = new System.Drawing.Size(640, 520);
            this.nePacketCaptureForm.Name = "nePacketCaptureForm";
            this.nePacketCaptureForm.Size = new System.Drawing.Size(640, 520);
            this.nePacketCaptureForm.TabIndex = 10;
            this.nePacketCaptureForm.ccPacketCaptureChangeEvent += nePropertyForms_ccCommonChangeEvent;
            // 
            // neConnectSettingsForm
            // 
            this.neConnectSettingsForm.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.neConnectSettingsForm.BackColor = System.Drawing.Color.Transparent;
            this.neConnectSettingsForm.Location = new System.Drawing.Point(233, 20);
            this.neConnectSettingsForm.MaximumSize = new System.Drawing.Size(640, 520);
            this.neConnectSettingsForm.MinimumSize = new System.Drawing.Size(640, 520);
            this.neConnectSettingsForm.Name = "neConnectSettingsForm";
            this.neConnectSettingsForm.Size = new System.Drawing.Size(640, 520);
            this.neConnectSettingsForm.TabIndex = 11;
            this.neConnectSettingsForm.ccSettingsChangeEvent += nePropertyForms_ccCommonChangeEvent;
            // 
            // neProxyForm
            // 
            this.neProxyForm.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.neProxyForm.BackColor = System.Drawing.Color.Transparent;
            this.neProxyForm.Location = new System.Drawing.Point(233, 20);
            this.neProxyForm.MaximumSize = new System.Drawing.Size(640, 520);
            this.neProxyForm.MinimumSize = new System.Drawing.Size(640, 520);
            this.neProxyForm.Name = "neProxyForm";
            this.neProxyForm.Size = new System.Drawing.Size(640, 520);
            this.neProxyForm.TabIndex = 7;
            this.neProxyForm.ccProxySaveEvent += neProxyForm_ccProxySaveEvent;
            this.neProxyForm.ccProxyReloadEvent += neProxyForm_ccProxyReloadEvent;
            // 
            // neDiagnosticsForm
            // 
            this.neDiagnosticsForm.BackColor = System.Drawing.Color.Transparent;
            this.neDiagnosticsForm.Location = new System.Drawing.Point(233, 20);
            this.neDiagnosticsForm.MaximumSize = new System.Drawing.Size(640, 520);
            this.neDiagnosticsForm.MinimumSize = new System.Drawing.Size(640, 520);
            this.neDiagnosticsForm.Name = "neDiagnosticsForm";
            this.neDiagnosticsForm.Size = new System.Drawing.Size(640, 520);
            this.neDiagnosticsForm.TabIndex = 13;
            // 
            // NEProperties
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.diagnosticsLabel);
            this.Controls.Add(this.neSettingsForm);
            this.Controls.Add(this.connectSettingsLabel);
            this.Controls.Add(this.captureLabel);
            this.Controls.Add(this.proxyLeftLabel);
            this.Controls.Add(this.scriptLeftLabel);
            this.Controls.Add(this.settingsLeftLabel);
            this.Controls.Add(this.neScriptsForm);
            this.Controls.Add(this.nePacketCaptureForm);
            this.Controls.Add(this.neConnectSettingsForm);
            this.Controls.Add(this.neProxyForm);
            this.Controls.Add(this.neDiagnosticsForm);
            this.MaximumSize = new System.Drawing.Size(888, 562);
            this.MinimumSize = new System.Drawing.Size(888, 562);
            this.Name = "NEProperties";
            this.Size = new System.Drawing.Size(888, 562);
            this.VisibleChanged += NEProperties_VisibleChanged;
            this.MouseEnter += NEProperties_MouseEnter;
            this.ResumeLayout(false);

        }
        #endregion
    }
}
