/*
 * Builds a fixed-size settings panel for three script options: the domain logon script and the
 * connected and disconnected batch files. Each option has a companion checkbox that hides its
 * console window. The owner loads stored flags through InitFromProperties. Every checkbox toggle
 * goes back out through ccScriptsChangeEvent as a PropertiesEventArgs tagged with the setting it
 * changed. Each run checkbox sets the enabled state of its hide checkbox, both on load and when
 * the user toggles it. The two edit buttons create the matching batch file if it is missing, stop
 * if a junction is detected on the path, and otherwise open the file in Notepad unless
 * GetNetLogonStatus returns true.
 */
using NetExtender.Properties;
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace NetExtender
{
    /// <summary>
    /// Settings page for connection scripts. It stores nothing itself. Every checkbox change goes
    /// out through ccScriptsChangeEvent, and InitFromProperties loads the stored flags back in.
    /// </summary>
    public class NEScriptsForm : UserControl
    {
        /// <summary>
        /// Designer container, released in Dispose only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Label nameLabel;
        /// <summary>
        /// Used only as a 2x9 pixel bar, drawn by its BackColor, placed just left of
        /// becomesConnectedLabel.
        /// </summary>
        private Label label1;
        private Label becomesConnectedLabel;
        /// <summary>
        /// This run checkbox and the hide checkbox below form a pair: the hide checkbox's
        /// userEnable always follows this one's checked state.
        /// </summary>
        private NEClientCheckbox domainLogonCheckbox;
        private NEClientCheckbox hideDomainCheckbox;
        /// <summary>
        /// Paired the same way as the domain checkboxes, for the connected batch file.
        /// </summary>
        private NEClientCheckbox connectCheckbox;
        private NEClientCheckbox hideConnectCheckbox;
        /// <summary>
        /// The same 2x9 bar as label1, placed beside becomesDisconnectedLabel.
        /// </summary>
        private Label label2;
        private Label becomesDisconnectedLabel;
        /// <summary>
        /// Paired the same way, for the disconnected batch file.
        /// </summary>
        private NEClientCheckbox disconnectCheckbox;
        private NEClientCheckbox hideDisconnectCheckbox;
        /// <summary>
        /// InitializeComponent wires its ccMouseUpEvent to connectButton_ccMouseUpEvent, which
        /// creates or opens the connected batch file.
        /// </summary>
        private NEClientButton connectButton;
        private NEClientButton disconnectButton;

        public NEScriptsForm()
        {
            // Must come first, because it creates every control the following lines use; moving
            // these assignments above it would throw NullReferenceException.
            InitializeComponent();
            // Runs after InitializeComponent, so these fonts, colors and localized texts replace
            // the designer values such as "Default Button".
            this.nameLabel.Font = NECommonUtil.m_nunitoBold28;
            this.becomesConnectedLabel.Font = NECommonUtil.m_nunitoBold14;
            this.becomesDisconnectedLabel.Font = NECommonUtil.m_nunitoBold14;
            // All three hide checkboxes get the same HideConsoleWindow text, so they are told
            // apart only by their position under each run checkbox.
            this.domainLogonCheckbox.userText = Localization.AttemptDomainLogonScript;
            this.hideDomainCheckbox.userText = Localization.HideConsoleWindow;
            this.connectCheckbox.userText = Localization.ExecuteConnectedBatchFile;
            this.hideConnectCheckbox.userText = Localization.HideConsoleWindow;
            this.disconnectCheckbox.userText = Localization.ExecuteDisconnectedBatchFile;
            this.hideDisconnectCheckbox.userText = Localization.HideConsoleWindow;
            this.connectButton.buttonText = Localization.EditConnectedBatchFile;
            this.disconnectButton.buttonText = Localization.EditDisconnectedBatchFile;
            // Replaces the designer's ARGB(74, 75, 84) fill with the shared form color.
            this.connectButton.buttonColor = NECommonUtil.s_formTopBackColor;
            this.disconnectButton.buttonColor = NECommonUtil.s_formTopBackColor;
            this.connectButton.buttonFont = NECommonUtil.m_nunitoRegular14;
            this.disconnectButton.buttonFont = NECommonUtil.m_nunitoRegular14;
            this.nameLabel.Text = Localization.ConnectionScriptTitle;
            this.becomesConnectedLabel.Text = Localization.WhenBecomesConnected;
            this.becomesDisconnectedLabel.Text = Localization.WhenBecomesDisconnected;
        }

        /// <summary>
        /// Raised once per checkbox toggle by each of the six checkbox handlers, carrying the
        /// ControlType and the new checked value; it stays null until a subscriber attaches, so
        /// every raise is guarded.
        /// </summary>
        public event ccScriptsChangeDel ccScriptsChangeEvent;
        public delegate void ccScriptsChangeDel(object sender, PropertiesEventArgs e);

        /// <summary>
        /// Each hide checkbox is enabled only while its run checkbox is checked. Its checked state
        /// is restored either way, so a saved hide choice survives while the run option is off.
        /// Whether setting userChecked here raises ccCheckBoxSelectEvent depends on
        /// NEClientCheckbox.
        /// </summary>
        internal void InitFromProperties(NetExtender.Settings.PropertyArgs property)
        {
            // 接続前ログオンスクリプト
            if (property.domainScript)
            {
                this.domainLogonCheckbox.userChecked = true;
                // The enable state is decided here, from the run flag alone; the hide block below
                // only sets the checked state, so the two blocks can be changed independently.
                this.hideDomainCheckbox.userEnable = true;
            }
            else
            {
                this.domainLogonCheckbox.userChecked = false;
                this.hideDomainCheckbox.userEnable = false;
            }
            // ドメインスクリプト非表示
            if (property.hideDomainScript)
            {
                // Example: domainScript false and hideDomainScript true leaves the hide checkbox
                // checked but disabled.
                this.hideDomainCheckbox.userChecked = true;
            }
            else
            {
                this.hideDomainCheckbox.userChecked = false;
            }
            // 接続済みスクリプト
            if (property.connectedScript)
            {
                this.connectCheckbox.userChecked = true;
                // Same rule for the connected pair: connectedScript false with hideConnectedScript
                // true gives an unchecked run box and a checked, disabled hide box.
                this.hideConnectCheckbox.userEnable = true;
            }
            else
            {
                this.connectCheckbox.userChecked = false;
                this.hideConnectCheckbox.userEnable = false;
            }
            // 接続済みスクリプト非表示
            if(property.hideConnectedScript)
            {
                this.hideConnectCheckbox.userChecked = true;
            }
            else
            {
                this.hideConnectCheckbox.userChecked = false;
            }
            // 切断済みスクリプト
            if (property.disconnectedScript)
            {
                this.disconnectCheckbox.userChecked = true;
                // Same rule for the disconnected pair.
                this.hideDisconnectCheckbox.userEnable = true;
            }
            else
            {
                this.disconnectCheckbox.userChecked = false;
                this.hideDisconnectCheckbox.userEnable = false;
            }
            // 切断済みスクリプト非表示
            if(property.hideDisconnectedScript)
            {
                this.hideDisconnectCheckbox.userChecked = true;
            }
            else
            {
                this.hideDisconnectCheckbox.userChecked = false;
            }
        }

        /// <summary>
        /// Applies the same enable rule as InitFromProperties. The hide checkbox keeps its checked
        /// value when disabled, so turning the script off sends no hideDomainScript change.
        /// </summary>
        private void domainLogonCheckbox_ccCheckBoxSelectEvent(object sender, CheckEventArgs e)
        {
            // e.m_checked is the run checkbox's new state, copied straight into the hide
            // checkbox's userEnable.
            if (e.m_checked == false)
            {
                hideDomainCheckbox.userEnable = false;        
            }
            else
            {
                hideDomainCheckbox.userEnable = true;        
            }

            // No subscriber may be attached yet, so the event is raised only when it is non-null.
            if(ccScriptsChangeEvent != null)
            {
                // The string argument is empty because this setting carries only a boolean.
                ccScriptsChangeEvent(sender, new PropertiesEventArgs(PropertiesEventArgs.ControlType.domainScript, e.m_checked, ""));
            }
        }

        private void hideDomainCheckbox_ccCheckBoxSelectEvent(object sender, CheckEventArgs e)
        {
            if(ccScriptsChangeEvent != null)
            {
                // Only forwards the change; a hide checkbox has no dependent control, so no enable
                // rule applies. The sender is passed through unchanged.
                ccScriptsChangeEvent(sender, new PropertiesEventArgs(PropertiesEventArgs.ControlType.hideDomainScript, e.m_checked, ""));
            }
        }

        /// <summary>
        /// Same enable rule as the domain script, applied to the connected-script hide checkbox.
        /// </summary>
        private void connectCheckbox_ccCheckBoxSelectEvent(object sender, CheckEventArgs e)
        {
            // The hide checkbox's enable state is updated before the event is raised, so it
            // already matches when subscribers run.
            if (e.m_checked == false)
            {
                hideConnectCheckbox.userEnable = false;        
            }
            else
            {
                hideConnectCheckbox.userEnable = true;        
            }
            if(ccScriptsChangeEvent != null)
                {
                    // ControlType.connectedScript matches property.connectedScript in
                    // InitFromProperties; the tag sent here and the flag loaded there must name
                    // the same setting.
                    ccScriptsChangeEvent(sender, new PropertiesEventArgs(PropertiesEventArgs.ControlType.connectedScript, e.m_checked, ""));
                }
        }

        private void hideConnectCheckbox_ccCheckBoxSelectEvent(object sender, CheckEventArgs e)
        {
            if(ccScriptsChangeEvent != null)
                {
                    // Matches property.hideConnectedScript read in InitFromProperties.
                    ccScriptsChangeEvent(sender, new PropertiesEventArgs(PropertiesEventArgs.ControlType.hideConnectedScript, e.m_checked, ""));
                }
        }

        /// <summary>
        /// Same enable rule, applied to the disconnected-script hide checkbox.
        /// </summary>
        private void disconnectCheckbox_ccCheckBoxSelectEvent(object sender, CheckEventArgs e)
        {
            // Same order as the connected handler: enable state first, then the event.
            if (e.m_checked == false)
            {
                hideDisconnectCheckbox.userEnable = false;        
            }
            else
            {
                hideDisconnectCheckbox.userEnable = true;        
            }
            if(ccScriptsChangeEvent != null)
                {
                    // Matches property.disconnectedScript read in InitFromProperties.
                    ccScriptsChangeEvent(sender, new PropertiesEventArgs(PropertiesEventArgs.ControlType.disconnectedScript, e.m_checked, ""));
                }
        }

        private void hideDisconnectCheckbox_ccCheckBoxSelectEvent(object sender, CheckEventArgs e)
        {
            if(ccScriptsChangeEvent != null)
                {
                    // Matches property.hideDisconnectedScript read in InitFromProperties.
                    ccScriptsChangeEvent(sender, new PropertiesEventArgs(PropertiesEventArgs.ControlType.hideDisconnectedScript, e.m_checked, ""));
                }
        }

        /// <summary>
        /// Opens the connected batch file in Notepad, creating it first if it is missing. When the
        /// file does not exist yet, only its parent folder can be checked for a junction. When it
        /// exists, both the file and the folder are checked. A junction stops the click with the
        /// open-failed message, and nothing is created or opened.
        /// </summary>
        private void connectButton_ccMouseUpEvent(object sender, EventArgs e)
        {
            // A false result from CheckFileExist takes the create branch; the else branch handles
            // an existing file.
            if (!NECommonUtil.CheckFileExist(NECommonUtil.CONNECTED_SCRIPT_PATH_STR))
            {
                // GetDirectoryName yields the parent folder of the script path, which is the only
                // part that can be tested before the file exists.
                if (NECommonUtil.IsJunctionFolder(System.IO.Path.GetDirectoryName(NECommonUtil.CONNECTED_SCRIPT_PATH_STR)) )
                {
                    MainForm.ShowMessageForm(Localization.OpenFileFailed, NEFloatingMsg.FloatingType.Error);
                    NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NELogs, $"Junction detected when create file {NECommonUtil.CONNECTED_SCRIPT_PATH_STR}");
                    return;
                }
                // The result of CreateBatchFile decides the branch: true tries to open the new
                // file, false reports CreateBatchFailed.
                if(NECommonUtil.CreateBatchFile(NECommonUtil.CONNECTED_SCRIPT_PATH_STR))
                {
                    try
                    {
                        // Notepad starts only when GetNetLogonStatus returns false. Otherwise the
                        // click ends with no message and no log entry.
                        if(NetExtenderUtil.GetNetLogonStatus() == false)
                        {
                            // The Process object that is returned is not kept, so the handler
                            // returns at once and does not wait for Notepad to close.
                            Process.Start("notepad.exe", NECommonUtil.CONNECTED_SCRIPT_PATH_STR);
                        }
                    }
                    catch(Exception ex)
                    {
                        // A failed Process.Start is reported and logged here rather than escaping
                        // the UI event handler. The file created above stays in place.
                        MainForm.ShowMessageForm(Localization.OpenFileFailed, NEFloatingMsg.FloatingType.Error);
                        NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NELogs, $"Failed to open {NECommonUtil.CONNECTED_SCRIPT_PATH_STR} file, error is {ex.ToString()}");
                    }
                }
                else
                {
                    // When CreateBatchFile returns false there is nothing to edit, so Notepad is
                    // not started.
                    MainForm.ShowMessageForm(Localization.CreateBatchFailed, NEFloatingMsg.FloatingType.Error);
                    NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NELogs, $"Failed to create file {NECommonUtil.CONNECTED_SCRIPT_PATH_STR}");
                }
            }
            else
            {
                // The folder is computed once and used only in the junction test below.
                string batchFolder = System.IO.Path.GetDirectoryName(NECommonUtil.CONNECTED_SCRIPT_PATH_STR);
                // The || short-circuits, so the folder check runs only when the file is not a
                // junction. Example: a plain file inside a junction folder still gives true, and
                // the click ends with OpenFileFailed.
                if (NECommonUtil.IsJunctionFile(NECommonUtil.CONNECTED_SCRIPT_PATH_STR) || NECommonUtil.IsJunctionFolder(batchFolder))
                {
                    MainForm.ShowMessageForm(Localization.OpenFileFailed, NEFloatingMsg.FloatingType.Error);
                    NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NELogs, $"Junction detected when open file {NECommonUtil.CONNECTED_SCRIPT_PATH_STR}");
                    return;
                }
                try
                {
                    // Same logon-status gate as in the create branch.
                    if(NetExtenderUtil.GetNetLogonStatus() == false)
                    {
                        Process.Start("notepad.exe", NECommonUtil.CONNECTED_SCRIPT_PATH_STR);
                    }
                }
                catch(Exception ex)
                {
                    // In this branch nothing was created, so a failure leaves the existing file
                    // untouched.
                    MainForm.ShowMessageForm(Localization.OpenFileFailed, NEFloatingMsg.FloatingType.Error);
                    NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NELogs, $"Failed to open {NECommonUtil.CONNECTED_SCRIPT_PATH_STR} file, error is {ex.ToString()}");
                }
            }
        }

        /// <summary>
        /// Mirror of connectButton_ccMouseUpEvent for the disconnected batch file. The junction
        /// checks, logon-status gate and messages must stay in step between the two.
        /// </summary>
        private void disconnectButton_ccMouseUpEvent(object sender, EventArgs e)
        {
            // Same branching as connectButton_ccMouseUpEvent, using DISCONNECTED_SCRIPT_PATH_STR.
            if(!NECommonUtil.CheckFileExist(NECommonUtil.DISCONNECTED_SCRIPT_PATH_STR))
            {
                // Only the parent folder can be tested here, because the file does not exist yet.
                if (NECommonUtil.IsJunctionFolder(System.IO.Path.GetDirectoryName(NECommonUtil.DISCONNECTED_SCRIPT_PATH_STR)))
                {
                    MainForm.ShowMessageForm(Localization.OpenFileFailed, NEFloatingMsg.FloatingType.Error);
                    NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NELogs, $"Junction detected when create file {NECommonUtil.DISCONNECTED_SCRIPT_PATH_STR}");
                    return;
                }
                // A false result skips Notepad and reports CreateBatchFailed.
                if(NECommonUtil.CreateBatchFile(NECommonUtil.DISCONNECTED_SCRIPT_PATH_STR))
                {
                    try
                    {
                        if(NetExtenderUtil.GetNetLogonStatus() == false)
                        {
                            // As in the connect handler, the started process is neither kept nor
                            // awaited.
                            Process.Start("notepad.exe", NECommonUtil.DISCONNECTED_SCRIPT_PATH_STR);
                        }
                    }
                    catch(Exception ex)
                    {
                        MainForm.ShowMessageForm(Localization.OpenFileFailed, NEFloatingMsg.FloatingType.Error);
                        NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NELogs, $"Failed to open {NECommonUtil.DISCONNECTED_SCRIPT_PATH_STR} file, error is {ex.ToString()}");
                    }
                }
                else
                {
                    MainForm.ShowMessageForm(Localization.CreateBatchFailed, NEFloatingMsg.FloatingType.Error);
                    NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NELogs, $"Failed to create file {NECommonUtil.DISCONNECTED_SCRIPT_PATH_STR}");
                }
            }
            else
            {
                string batchFolder = System.IO.Path.GetDirectoryName(NECommonUtil.DISCONNECTED_SCRIPT_PATH_STR);
                // Either a junction file or a junction folder stops the open; the folder check
                // runs only when the file test is false.
                if (NECommonUtil.IsJunctionFile(NECommonUtil.DISCONNECTED_SCRIPT_PATH_STR) || NECommonUtil.IsJunctionFolder(batchFolder) )
                {
                    MainForm.ShowMessageForm(Localization.OpenFileFailed, NEFloatingMsg.FloatingType.Error);
                    NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NELogs, $"Junction detected when open file {NECommonUtil.DISCONNECTED_SCRIPT_PATH_STR}");
                    return;
                }
                try
                {
                    // If GetNetLogonStatus returns true, the click ends silently here too.
                    if(NetExtenderUtil.GetNetLogonStatus() == false)
                    {
                        Process.Start("notepad.exe", NECommonUtil.DISCONNECTED_SCRIPT_PATH_STR);
                    }
                }
                catch(Exception ex)
                {
                    MainForm.ShowMessageForm(Localization.OpenFileFailed, NEFloatingMsg.FloatingType.Error);
                    NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NELogs, $"Failed to open {NECommonUtil.DISCONNECTED_SCRIPT_PATH_STR} file, error is {ex.ToString()}");
                }
            }
        }

        /// <summary>
        /// Disposes the designer container only on an explicit dispose, then lets the base class
        /// release the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components check runs only on an explicit dispose, because during finalization
            // the other managed objects may already be gone.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Always called, whether disposing is true or false, so the base control still frees
            // its own resources.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates all controls, sets designer defaults that the constructor later overrides, and
        /// subscribes the six checkbox handlers and two button handlers. Layout is suspended while
        /// the controls are added. Setting MinimumSize and MaximumSize both to 640x520 locks the
        /// panel at that size.
        /// </summary>
        private void InitializeComponent()
        {
            this.nameLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.becomesConnectedLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.becomesDisconnectedLabel = new System.Windows.Forms.Label();
            this.disconnectButton = new NEClientButton();
            this.connectButton = new NEClientButton();
            this.hideDisconnectCheckbox = new NEClientCheckbox();
            this.disconnectCheckbox = new NEClientCheckbox();
            this.hideConnectCheckbox = new NEClientCheckbox();
            this.connectCheckbox = new NEClientCheckbox();
            this.hideDomainCheckbox = new NEClientCheckbox();
            this.domainLogonCheckbox = new NEClientCheckbox();
            this.SuspendLayout();
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nameLabel.ForeColor = System.Drawing.Color.White;
            this.nameLabel.Location = new System.Drawing.Point(4, 4);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(305, 29);
            this.nameLabel.TabIndex = 1;
            this.nameLabel.Text = "CONNECTION SCRIPTS";
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(121)))), ((int)(((byte)(26)))));
            this.label1.Location = new System.Drawing.Point(13, 69);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(2, 9);
            this.label1.TabIndex = 9;
            // 
            // becomesConnectedLabel
            // 
            this.becomesConnectedLabel.AutoSize = true;
            this.becomesConnectedLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.becomesConnectedLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(163)))), ((int)(((byte)(163)))));
            this.becomesConnectedLabel.Location = new System.Drawing.Point(21, 63);
            this.becomesConnectedLabel.Name = "becomesConnectedLabel";
            this.becomesConnectedLabel.Size = new System.Drawing.Size(385, 18);
            this.becomesConnectedLabel.TabIndex = 8;
            this.becomesConnectedLabel.Text = "WHEN NETEXTENDER BECOMES CONNECTED";
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(121)))), ((int)(((byte)(26)))));
            this.label2.Location = new System.Drawing.Point(13, 322);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(2, 9);
            this.label2.TabIndex = 15;
            // 
            // becomesDisconnectedLabel
            // 
            this.becomesDisconnectedLabel.AutoSize = true;
            this.becomesDisconnectedLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.becomesDisconnectedLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(163)))), ((int)(((byte)(163)))));
            this.becomesDisconnectedLabel.Location = new System.Drawing.Point(21, 316);
            this.becomesDisconnectedLabel.Name = "becomesDisconnectedLabel";
            this.becomesDisconnectedLabel.Size = new System.Drawing.Size(412, 18);
            this.becomesDisconnectedLabel.TabIndex = 14;
            this.becomesDisconnectedLabel.Text = "WHEN NETEXTENDER BECOMES DISCONNECTED";
            // 
            // disconnectButton
            // 
            this.disconnectButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.disconnectButton.BackColor = System.Drawing.Color.Transparent;
            this.disconnectButton.buttonColor = System.Drawing.Color.FromArgb(((int)(((byte)(74)))), ((int)(((byte)(75)))), ((int)(((byte)(84)))));
            this.disconnectButton.buttonEvent = true;
            this.disconnectButton.buttonFocusEnable = false;
            this.disconnectButton.buttonText = "Default Button";
            this.disconnectButton.buttonType = NEClientButton.ButtonType.normalEmpty;
            this.disconnectButton.ForeColor = System.Drawing.Color.Transparent;
            this.disconnectButton.Location = new System.Drawing.Point(88, 389);
            this.disconnectButton.Margin = new System.Windows.Forms.Padding(0);
            this.disconnectButton.Name = "disconnectButton";
            this.disconnectButton.Size = new System.Drawing.Size(187, 35);
            this.disconnectButton.TabIndex = 19;
            this.disconnectButton.TabStop = false;
            this.disconnectButton.ccMouseUpEvent += new NEClientButton.ccBtnMouseUpDel(this.disconnectButton_ccMouseUpEvent);
            // 
            // connectButton
            // 
            this.connectButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.connectButton.BackColor = System.Drawing.Color.Transparent;
            this.connectButton.buttonColor = System.Drawing.Color.FromArgb(((int)(((byte)(74)))), ((int)(((byte)(75)))), ((int)(((byte)(84)))));
            this.connectButton.buttonEvent = true;
            this.connectButton.buttonFocusEnable = false;
            this.connectButton.buttonText = "Default Button";
            this.connectButton.buttonType = NEClientButton.ButtonType.normalEmpty;
            this.connectButton.ForeColor = System.Drawing.Color.Transparent;
            this.connectButton.Location = new System.Drawing.Point(88, 216);
            this.connectButton.Margin = new System.Windows.Forms.Padding(0);
            this.connectButton.Name = "connectButton";
            this.connectButton.Size = new System.Drawing.Size(187, 35);
            this.connectButton.TabIndex = 18;
            this.connectButton.TabStop = false;
            this.connectButton.ccMouseUpEvent += new NEClientButton.ccBtnMouseUpDel(this.connectButton_ccMouseUpEvent);
            // 
            // hideDisconnectCheckbox
            // 
            this.hideDisconnectCheckbox.BackColor = System.Drawing.Color.Transparent;
            this.hideDisconnectCheckbox.Location = new System.Drawing.Point(88, 440);
            this.hideDisconnectCheckbox.Name = "hideDisconnectCheckbox";
            this.hideDisconnectCheckbox.Size = new System.Drawing.Size(213, 22);
            this.hideDisconnectCheckbox.TabIndex = 17;
            this.hideDisconnectCheckbox.userChecked = false;
            this.hideDisconnectCheckbox.userEnable = true;
            this.hideDisconnectCheckbox.ccCheckBoxSelectEvent += new NEClientCheckbox.ccCheckBoxSelectDel(this.hideDisconnectCheckbox_ccCheckBoxSelectEvent);
            // 
            // disconnectCheckbox
            // 
            this.disconnectCheckbox.BackColor = System.Drawing.Color.Transparent;
            this.disconnectCheckbox.Location = new System.Drawing.Point(48, 352);
            this.disconnectCheckbox.Name = "disconnectCheckbox";
            this.disconnectCheckbox.Size = new System.Drawing.Size(399, 22);
            this.disconnectCheckbox.TabIndex = 16;
            this.disconnectCheckbox.userChecked = false;
            this.disconnectCheckbox.userEnable = true;
            this.disconnectCheckbox.ccCheckBoxSelectEvent += new NEClientCheckbox.ccCheckBoxSelectDel(this.disconnectCheckbox_ccCheckBoxSelectEvent);
            // 
            // hideConnectCheckbox
            // 
            this.hideConnectCheckbox.BackColor = System.Drawing.Color.Transparent;
            this.hideConnectCheckbox.Location = new System.Drawing.Point(88, 267);
            this.hideConnectCheckbox.Name = "hideConnectCheckbox";
            this.hideConnectCheckbox.Size = new System.Drawing.Size(213, 22);
            this.hideConnectCheckbox.TabIndex = 13;
            this.hideConnectCheckbox.userChecked = false;
            this.hideConnectCheckbox.userEnable = true;
            this.hideConnectCheckbox.ccCheckBoxSelectEvent += new NEClientCheckbox.ccCheckBoxSelectDel(this.hideConnectCheckbox_ccCheckBoxSelectEvent);
            // 
            // connectCheckbox
            // 
            this.connectCheckbox.BackColor = System.Drawing.Color.Transparent;
            this.connectCheckbox.Location = new System.Drawing.Point(48, 180);
            this.connectCheckbox.Name = "connectCheckbox";
            this.connectCheckbox.Size = new System.Drawing.Size(395, 22);
            this.connectCheckbox.TabIndex = 12;
            this.connectCheckbox.userChecked = false;
            this.connectCheckbox.userEnable = true;
            this.connectCheckbox.ccCheckBoxSelectEvent += new NEClientCheckbox.ccCheckBoxSelectDel(this.connectCheckbox_ccCheckBoxSelectEvent);
            // 
            // hideDomainCheckbox
            // 
            this.hideDomainCheckbox.BackColor = System.Drawing.Color.Transparent;
            this.hideDomainCheckbox.Location = new System.Drawing.Point(88, 140);
            this.hideDomainCheckbox.Name = "hideDomainCheckbox";
            this.hideDomainCheckbox.Size = new System.Drawing.Size(213, 22);
            this.hideDomainCheckbox.TabIndex = 11;
            this.hideDomainCheckbox.userChecked = false;
            this.hideDomainCheckbox.userEnable = true;
            this.hideDomainCheckbox.ccCheckBoxSelectEvent += new NEClientCheckbox.ccCheckBoxSelectDel(this.hideDomainCheckbox_ccCheckBoxSelectEvent);
            // 
            // domainLogonCheckbox
            // 
            this.domainLogonCheckbox.BackColor = System.Drawing.Color.Transparent;
            this.domainLogonCheckbox.Location = new System.Drawing.Point(48, 100);
            this.domainLogonCheckbox.Name = "domainLogonCheckbox";
            this.domainLogonCheckbox.Size = new System.Drawing.Size(303, 22);
            this.domainLogonCheckbox.TabIndex = 10;
            this.domainLogonCheckbox.userChecked = false;
            this.domainLogonCheckbox.userEnable = true;
            this.domainLogonCheckbox.ccCheckBoxSelectEvent += new NEClientCheckbox.ccCheckBoxSelectDel(this.domainLogonCheckbox_ccCheckBoxSelectEvent);
            // 
            // NEScriptsForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.disconnectButton);
            this.Controls.Add(this.connectButton);
            this.Controls.Add(this.hideDisconnectCheckbox);
            this.Controls.Add(this.disconnectCheckbox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.becomesDisconnectedLabel);
            this.Controls.Add(this.hideConnectCheckbox);
            this.Controls.Add(this.connectCheckbox);
            this.Controls.Add(this.hideDomainCheckbox);
            this.Controls.Add(this.domainLogonCheckbox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.becomesConnectedLabel);
            this.Controls.Add(this.nameLabel);
            this.DoubleBuffered = true;
            this.MaximumSize = new System.Drawing.Size(640, 520);
            this.MinimumSize = new System.Drawing.Size(640, 520);
            this.Name = "NEScriptsForm";
            this.Size = new System.Drawing.Size(640, 520);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
