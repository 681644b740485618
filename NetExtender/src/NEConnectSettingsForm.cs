/*
 * Loads connection options from a PropertyArgs into three checkboxes and an MTU textbox, and
 * reports each later change through ccSettingsChangeEvent as a PropertiesEventArgs holding a
 * control type, a flag and a string. Entering the MTU box sets its flag in m_textBoxFocusEx, and
 * the Paint handler reads that flag to choose the border colour. Leaving the box clears the flag,
 * normalises the text through getValidMTU and raises the event. Clicks outside the box, caught in
 * WndProc, and the Return key both clear ActiveControl, so every way of ending an edit goes
 * through that same Leave path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Media;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using NetExtender.Properties;
using NetExtender.Settings;
namespace NetExtender;
public class NEConnectSettingsForm : UserControl
{
    #region variables
    /// <summary>
    /// WndProc compares incoming messages against these Win32 ids. A WM_PARENTNOTIFY message
    /// arrives when a child control is clicked, and its WParam is compared against the button-down
    /// ids.
    /// </summary>
    private const int WM_LBUTTONDOWN = 0x0201;
    private const int WM_RBUTTONDOWN = 0x0204;
    private const int WM_PARENTNOTIFY = 0x0210;
    /// <summary>
    /// These are the bounds getValidMTU enforces, inclusive at both ends. DEFAULT_MTU replaces any
    /// value outside them and matches the designer's initial "1420".
    /// </summary>
    private const int DEFAULT_MTU = 1420;
    private const int MIN_MTU = 1000;
    private const int MAX_MTU = 9000;

    private MessageHandler m_vpnMsgHandler = MessageHandler.Instance;
    private static ParseVpnMessage m_vpnResponseParser = new ParseVpnMessage();
    private List<ParseVpnMessage.vpnProfiles> m_currentProfiles = new List<ParseVpnMessage.vpnProfiles>();
    /// <summary>
    /// This starts as a new instance, and GetCurrentStartupProfile returns it. No shown code
    /// reassigns it.
    /// </summary>
    private ParseVpnMessage.vpnFullProfiles m_currentProfile = new ParseVpnMessage.vpnFullProfiles();
    /// <summary>
    /// Maps each custom textbox to whether it has focus. The form paints the borders itself, based
    /// on this flag.
    /// </summary>
    private Dictionary<NEClientTextbox, bool> m_textBoxFocusEx = new Dictionary<NEClientTextbox, bool>();
    #endregion

    #region events
    /// <summary>
    /// Handlers receive the sender plus a PropertiesEventArgs naming which setting changed.
    /// </summary>
    public delegate void ccSettingsChangeDel(object sender, PropertiesEventArgs e);
    /// <summary>
    /// For mtu the flag is always false and the string carries the value. For the checkboxes the
    /// flag is the checked state and the string is empty.
    /// </summary>
    public event ccSettingsChangeDel ccSettingsChangeEvent;
    #endregion
    #region constructor
    /// <summary>
    /// InitializeComponent must run first, because the lines after it set fonts and texts on
    /// controls it creates. Those lines override the designer's fonts and English captions.
    /// </summary>
    public NEConnectSettingsForm()
    {
        InitializeComponent();

        nameLabel.Font = NECommonUtil.m_nunitoBold28;
        tunnelAllLable.Font = NECommonUtil.m_nunitoBold14;
        connectServerLabel.Font = NECommonUtil.m_nunitoBold14;
        MTULabel.Font = NECommonUtil.m_nunitoRegular14;
        neMTUTextbox.Font = NECommonUtil.m_nunitoRegular14;
        validLabel.Font = NECommonUtil.m_nunitoRegular14;
        AllowConnectingLabel.Font = NECommonUtil.m_nunitoBold14;

        // The custom checkboxes take their caption through userText rather than Text.
        excludeCheckbox.userText = Localization.ExcludeLocalNetwork;
        nameLabel.Text = Localization.ConnectSettingsTitle;
        tunnelAllLable.Text = Localization.ConnectedWithTunnelAll;
        connectServerLabel.Text = Localization.WhenConnecttingToServer;
        prelogonCheckbox.userText = Localization.PreLogon;
        validLabel.Text = Localization.ValidValue;
        AllowConnectingLabel.Text = Localization.AllowConnectBeforeLogin;
        samlCheckBox.userText = Localization.SamlLogin;
        UseDefaultLabel.Text = Localization.WhenUsingBrowser;
        infoPictureBox.Image = Resources.info_active;
        notifyLabel.Text = Localization.EnableDefaultBrowser;
        notifyLabel.Font = NECommonUtil.m_nunitoRegular12;



        neMTUTextbox.UserNumber = true;
        // Only registered textboxes get a border painted around them.
        m_textBoxFocusEx.Add(neMTUTextbox, false);
        // label1 and label2 are both placed at (13,69), so the marker beside the first heading
        // stays visible through label2.
        label1.Visible = false;
    }

    /// <summary>
    /// Routes mouse clicks anywhere on the panel into the focus logic for the MTU box.
    /// </summary>
    protected override void WndProc(ref Message m)
    {
        // A click anywhere on this control, or on a child control (which arrives as
        // WM_PARENTNOTIFY), counts as a click for the MTU box. Clicks on the checkboxes and labels
        // therefore also take focus away from it.
        if ((m.Msg == WM_LBUTTONDOWN) ||
            (((m.Msg == WM_PARENTNOTIFY) && ((int)m.WParam == WM_LBUTTONDOWN))) ||
            ((m.Msg == WM_RBUTTONDOWN) ||
            ((m.Msg == WM_PARENTNOTIFY) && ((int)m.WParam == WM_RBUTTONDOWN))))
        {
            // The screen cursor position is mapped into the textbox's client coordinates. A click
            // inside the box leaves focus where it is, so the user can keep typing.
            if (!neMTUTextbox.ClientRectangle.Contains(neMTUTextbox.PointToClient(Cursor.Position)))
            {
                if (!neMTUTextbox.ClientRectangle.Contains(neMTUTextbox.PointToClient(Cursor.Position)))
                {
                    // Clearing the active control fires neMTUTextbox_Leave, which normalises and
                    // reports the MTU. A click outside the box therefore commits the edit.
                    ActiveControl = null;
                }
            }

        }

        // The base call runs for every message, so clicks still reach the normal control handling
        // after focus has been cleared.
        base.WndProc(ref m);
    }

    /// <summary>
    /// Marks every registered textbox as unfocused. Callers must repaint afterwards to update the
    /// borders.
    /// </summary>
    private void ResetFocus()
    {
        // The keys are copied first, because assigning through the indexer while enumerating the
        // dictionary throws InvalidOperationException.
        List<NEClientTextbox> keyList = new List<NEClientTextbox>(m_textBoxFocusEx.Keys);
        foreach (NEClientTextbox key in keyList)
        {
            m_textBoxFocusEx[key] = false;
        }
    }


    /// <summary>
    /// Stores the caller's list reference itself, not a copy.
    /// </summary>
    internal void SetCurrentProfiles(List<ParseVpnMessage.vpnProfiles> profiles)
    {
        m_currentProfiles = profiles;
    }

    internal ParseVpnMessage.vpnFullProfiles GetCurrentStartupProfile()
    {
        return m_currentProfile;
    }

    #endregion

    #region NESettingsForm_Paint
    /// <summary>
    /// Draws the borders of the registered textboxes onto the panel surface behind them, since the
    /// boxes do not paint their own frames.
    /// </summary>
    private void NESettingsForm_Paint(object sender, PaintEventArgs e)
    {
        Graphics g = e.Graphics;
        g.SmoothingMode = SmoothingMode.HighQuality;
        g.PixelOffsetMode = PixelOffsetMode.HighQuality;
        // Both pens are built on every paint, from the shared normal and select border colours.
        Pen normalPen = new Pen(new SolidBrush(NECommonUtil.s_controlNormalBorderColor), 1);
        Pen selectPen = new Pen(new SolidBrush(NECommonUtil.s_controlSelectBorderColor), 1);
        
        Rectangle rect = Rectangle.Empty;
        foreach(var kvp in m_textBoxFocusEx)
        {
            // The border sits one pixel outside the textbox on every side. For example, the 60x23
            // box at (92,180) gives a 62x25 rectangle at (91,179).
            rect.Location = kvp.Key.Location;
            rect.Size = kvp.Key.Size;
            rect.X -= 1;
            rect.Y -= 1;
            rect.Height += 2;
            rect.Width += 2;
            using (GraphicsPath path = NECommonUtil.GetRoundedRectangle(rect, 2, true, true, true, true))
            {
                // An unfocused box gets the normal border colour, a focused one gets the select
                // colour.
                if (!kvp.Value)
                {
                    if (normalPen != null)
                    {
                        g.DrawPath(normalPen, path);
                    }

                    continue;
                }

                if (kvp.Value)
                {
                    if (selectPen != null)
                    {
                        g.DrawPath(selectPen, path);
                    }

                    continue;
                }
            }
        }
    }
    #endregion

    #region public method
    /// <summary>
    /// Pushes stored settings into the controls. It normalises the MTU and reports that value only
    /// if normalising changed its text.
    /// </summary>
    internal void InitFromProperties(PropertyArgs property)
    {
        // The exclude box is only ever set here, never cleared.
        if (property.excludeLocalNetwork)
        {
            this.excludeCheckbox.userChecked = true;
        }
        // The comparison is on strings, so any rewrite is reported back, even "01500" becoming
        // "1500". This keeps the stored setting equal to what the box shows.
        string validMtu = getValidMTU(property.mtu);
        this.neMTUTextbox.UserText = validMtu;
        if (validMtu != property.mtu)
        {
            if (ccSettingsChangeEvent != null)
            {
                ccSettingsChangeEvent(new object(), new PropertiesEventArgs(PropertiesEventArgs.ControlType.mtu, false, validMtu));
            }
        }

        // Unlike the exclude box, the pre-logon and SAML boxes are set both ways, so they always
        // match the properties passed in.
        if (property.allowConnectBeforeLogin)
        {
            this.prelogonCheckbox.userChecked = true;
        }
        else
        {
            this.prelogonCheckbox.userChecked = false;
        }

        if (property.useDefaultBrowserForSAML)
        {
            this.samlCheckBox.userChecked = true;
        }
        else
        {
            this.samlCheckBox.userChecked = false;
        }
    }
    #endregion

    #region event
    /// <summary>
    /// Forwards the new checked state. The string part of the event stays empty for checkbox
    /// settings.
    /// </summary>
    private void excludeCheckbox_ccCheckBoxSelectEvent(object sender, CheckEventArgs e)
    {
        if (ccSettingsChangeEvent != null)
        {
            ccSettingsChangeEvent(sender, new PropertiesEventArgs(PropertiesEventArgs.ControlType.excludeLocalNetwork, e.m_checked, ""));
        }
    }

    /// <summary>
    /// Normalises MTU text to a value within MIN_MTU..MAX_MTU. Null or empty gives DEFAULT_MTU.
    /// Unparseable text is logged and becomes 0, so the range check turns it into DEFAULT_MTU.
    /// Examples: "900" gives "1420", "9000" gives "9000", "abc" gives "1420", "01500" gives "1500".
    /// </summary>
    private string getValidMTU(string input)
    {
        int mtu = 0;
        if (string.IsNullOrEmpty(input))
        {
            mtu = DEFAULT_MTU;
        }
        else
        {
            try
            {
                // int.Parse accepts surrounding whitespace and a sign. " 1500 " becomes "1500",
                // while "-5" parses and is then replaced by the range check.
                mtu = int.Parse(input);
            }
            catch 
            {
                // Format and overflow errors both land here. For example, "99999999999" overflows,
                // becomes 0 and ends as "1420".
                NETraceLogs.Write(NETraceLogs.LogLevel.Error, NETraceLogs.FormType.NELogin, "can not parse mtu:" + input);
                mtu = 0;
            }
        }

        // 1000 and 9000 are kept, while 999 and 9001 both become 1420.
        if (mtu < MIN_MTU || mtu > MAX_MTU)
        {
            mtu = DEFAULT_MTU;
        }

        return mtu.ToString();
    }

    /// <summary>
    /// Runs whenever the MTU box loses focus, whether through a click elsewhere, Return or tabbing
    /// away.
    /// </summary>
    private void neMTUTextbox_Leave(object sender, EventArgs e)
    {
        // The focus flag is cleared and repainted before the text is normalised, so the border
        // returns to the normal colour. The change is reported on every leave, even when the value
        // did not change.
        ResetFocus();
        this.Refresh();
        // Writing the normalised text back means the box always shows what is reported.
        neMTUTextbox.UserText = getValidMTU(neMTUTextbox.UserText);
        if (ccSettingsChangeEvent != null)
        {
            ccSettingsChangeEvent(sender, new PropertiesEventArgs(PropertiesEventArgs.ControlType.mtu, false, neMTUTextbox.UserText));
        }
    }

    /// <summary>
    /// Only Return is handled here. Other keys just edit the text.
    /// </summary>
    private void neMTUTextbox_ccKeyUpEvent(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Return)
        {
            // Dropping focus runs neMTUTextbox_Leave, so Return commits the value the same way a
            // click elsewhere does.
            ActiveControl = null;
        }
    }

    /// <summary>
    /// Runs when the MTU box gains focus.
    /// </summary>
    private void neMTUTextbox_Enter(object sender, EventArgs e)
    {
        // This flag makes NESettingsForm_Paint draw the selected border colour around the box.
        m_textBoxFocusEx[neMTUTextbox] = true;
        // Refresh repaints at once, so the highlighted border appears as soon as focus arrives.
        this.Refresh();
    }

    /// <summary>
    /// Reports the pre-logon checkbox state under the allowConnectBeforeLogin type.
    /// </summary>
    private void prelogonCheckbox_ccCheckBoxSelectEvent(object sender, CheckEventArgs e)
    {
        if (ccSettingsChangeEvent != null)
        {
            ccSettingsChangeEvent(sender, new PropertiesEventArgs(PropertiesEventArgs.ControlType.allowConnectBeforeLogin, e.m_checked, ""));
        }
    }

    /// <summary>
    /// Reports the SAML checkbox state under the useDefaultBrowserForSAML type.
    /// </summary>
    private void samlCheckBox_ccCheckBoxSelectEvent(object sender, CheckEventArgs e)
    {
        if (ccSettingsChangeEvent != null)
        {
            ccSettingsChangeEvent(sender, new PropertiesEventArgs(PropertiesEventArgs.ControlType.useDefaultBrowserForSAML, e.m_checked, ""));
        }
    }
    #endregion

    #region designer
    private IContainer components = null;
    private Label nameLabel;
    private Label label1;
    private Label label2;
    private Label label4;
    private Label label3;
    private Label tunnelAllLable;
    private NEClientCheckbox excludeCheckbox;
    private Label connectServerLabel;
    private Label MTULabel;
    private NEClientTextbox neMTUTextbox;
    private Label validLabel;
    private Label AllowConnectingLabel;
    private NEClientCheckbox prelogonCheckbox;
    private NEClientCheckbox samlCheckBox;
    private Label UseDefaultLabel;
    private Label label6;
    private PictureBox infoPictureBox;
    private Label notifyLabel;

    /// <summary>
    /// Disposes the designer container only when disposing is true and it exists, then defers to
    /// the base class.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the fixed 640x520 layout and wires the checkbox and textbox events to the handlers
    /// above. Each 2x9 orange marker label sits 6 pixels below its section heading, so it lines up
    /// with the text. For example, the heading at y=140 has its marker at y=146.
    /// </summary>
    private void InitializeComponent()
    {
        this.nameLabel = new Label();
        this.label1 = new Label();
        this.label2 = new Label();
        this.label4 = new Label();
        this.label3 = new Label();
        this.tunnelAllLable = new Label();
        this.connectServerLabel = new Label();
        this.MTULabel = new Label();
        this.validLabel = new Label();
        this.AllowConnectingLabel = new Label();
        this.UseDefaultLabel = new Label();
        this.label6 = new Label();
        this.infoPictureBox = new PictureBox();
        this.notifyLabel = new Label();
        this.samlCheckBox = new NEClientCheckbox();
        this.prelogonCheckbox = new NEClientCheckbox();
        this.neMTUTextbox = new NEClientTextbox();
        this.excludeCheckbox = new NEClientCheckbox();
        ((ISupportInitialize)(this.infoPictureBox)).BeginInit();
        this.SuspendLayout();
        // 
        // nameLabel
        // 
        this.nameLabel.AutoSize = true;
        this.nameLabel.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Bold);
        this.nameLabel.ForeColor = Color.White;
        this.nameLabel.Location = new Point(4, 4);
        this.nameLabel.Name = "nameLabel";
        this.nameLabel.Size = new Size(278, 29);
        this.nameLabel.TabIndex = 1;
        this.nameLabel.Text = "CONNECT SETTINGS";
        // 
        // label1
        // 
        this.label1.BackColor = Color.FromArgb(255, 121, 26);
        this.label1.Location = new Point(13, 69);
        this.label1.Name = "label1";
        this.label1.Size = new Size(2, 9);
        this.label1.TabIndex = 7;
        // 
        // label2
        // 
        this.label2.BackColor = Color.FromArgb(255, 121, 26);
        this.label2.Location = new Point(13, 69);
        this.label2.Name = "label2";
        this.label2.Size = new Size(2, 9);
        this.label2.TabIndex = 9;
        // 
        // label4
        // 
        this.label4.BackColor = Color.FromArgb(255, 121, 26);
        this.label4.Location = new Point(13, 146);
        this.label4.Name = "label4";
        this.label4.Size = new Size(2, 9);
        this.label4.TabIndex = 11;
        // 
        // label3
        // 
        this.label3.BackColor = Color.FromArgb(255, 121, 26);
        this.label3.Location = new Point(13, 226);
        this.label3.Name = "label3";
        this.label3.Size = new Size(2, 9);
        this.label3.TabIndex = 21;
        // 
        // tunnelAllLable
        // 
        this.tunnelAllLable.AutoSize = true;
        this.tunnelAllLable.Font = new Font("Microsoft Sans Serif", 11F, FontStyle.Bold);
        this.tunnelAllLable.ForeColor = Color.FromArgb(163, 163, 163);
        this.tunnelAllLable.Location = new Point(21, 63);
        this.tunnelAllLable.Name = "tunnelAllLable";
        this.tunnelAllLable.Size = new Size(370, 18);
        this.tunnelAllLable.TabIndex = 20;
        this.tunnelAllLable.Text = "WHEN CONNECTED WITH TUNNELALL MODE";
        // 
        // connectServerLabel
        // 
        this.connectServerLabel.AutoSize = true;
        this.connectServerLabel.Font = new Font("Microsoft Sans Serif", 11F, FontStyle.Bold);
        this.connectServerLabel.ForeColor = Color.FromArgb(163, 163, 163);
        this.connectServerLabel.Location = new Point(21, 140);
        this.connectServerLabel.Name = "connectServerLabel";
        this.connectServerLabel.Size = new Size(275, 18);
        this.connectServerLabel.TabIndex = 24;
        this.connectServerLabel.Text = "WHEN CONNECTING TO SERVER";
        // 
        // MTULabel
        // 
        this.MTULabel.AutoSize = true;
        this.MTULabel.ForeColor = Color.White;
        this.MTULabel.Location = new Point(48, 184);
        this.MTULabel.Name = "MTULabel";
        this.MTULabel.Size = new Size(34, 13);
        this.MTULabel.TabIndex = 26;
        this.MTULabel.Text = "MTU:";
        // 
        // validLabel
        // 
        this.validLabel.AutoSize = true;
        this.validLabel.ForeColor = Color.White;
        this.validLabel.Location = new Point(155, 184);
        this.validLabel.Name = "validLabel";
        this.validLabel.Size = new Size(123, 13);
        this.validLabel.TabIndex = 28;
        this.validLabel.Text = "* Valid value: 1000-9000";
        // 
        // AllowConnectingLabel
        // 
        this.AllowConnectingLabel.AutoSize = true;
        this.AllowConnectingLabel.Font = new Font("Microsoft Sans Serif", 11F, FontStyle.Bold);
        this.AllowConnectingLabel.ForeColor = Color.FromArgb(163, 163, 163);
        this.AllowConnectingLabel.Location = new Point(21, 220);
        this.AllowConnectingLabel.Name = "AllowConnectingLabel";
        this.AllowConnectingLabel.Size = new Size(361, 18);
        this.AllowConnectingLabel.TabIndex = 29;
        this.AllowConnectingLabel.Text = "ALLOW CONNECTING BEFORE USER LOGIN";
        // 
        // UseDefaultLabel
        // 
        this.UseDefaultLabel.AutoSize = true;
        this.UseDefaultLabel.Font = new Font("Microsoft Sans Serif", 11F, FontStyle.Bold);
        this.UseDefaultLabel.ForeColor = Color.FromArgb(163, 163, 163);
        this.UseDefaultLabel.Location = new Point(21, 300);
        this.UseDefaultLabel.Name = "UseDefaultLabel";
        this.UseDefaultLabel.Size = new Size(230, 18);
        this.UseDefaultLabel.TabIndex = 34;
        this.UseDefaultLabel.Text = "USING DEFAULT BROWSER";
        // 
        // label6
        // 
        this.label6.BackColor = Color.FromArgb(255, 121, 26);
        this.label6.Location = new Point(13, 306);
        this.label6.Name = "label6";
        this.label6.Size = new Size(2, 9);
        this.label6.TabIndex = 33;
        // 
        // infoPictureBox
        // 
        this.infoPictureBox.Location = new Point(48, 380);
        this.infoPictureBox.Name = "infoPictureBox";
        this.infoPictureBox.Size = new Size(18, 18);
        this.infoPictureBox.TabIndex = 36;
        this.infoPictureBox.TabStop = false;
        // 
        // notifyLabel
        // 
        this.notifyLabel.ForeColor = Color.White;
        this.notifyLabel.Location = new Point(72, 380);
        this.notifyLabel.Name = "notifyLabel";
        this.notifyLabel.Size = new Size(480, 42);
        this.notifyLabel.TabIndex = 35;
        this.notifyLabel.Text = "Enable to use default browser for SAML authentication or viewing web content in connecting process";
        // 
        // samlCheckBox
        // 
        this.samlCheckBox.BackColor = Color.Transparent;
        this.samlCheckBox.Location = new Point(48, 340);
        this.samlCheckBox.Name = "samlCheckBox";
        this.samlCheckBox.Size = new Size(480, 22);
        this.samlCheckBox.TabIndex = 32;
        this.samlCheckBox.userChecked = false;
        this.samlCheckBox.userEnable = true;
        this.samlCheckBox.ccCheckBoxSelectEvent += new NEClientCheckbox.ccCheckBoxSelectDel(this.samlCheckBox_ccCheckBoxSelectEvent);
        // 
        // prelogonCheckbox
        // 
        this.prelogonCheckbox.BackColor = Color.Transparent;
        this.prelogonCheckbox.Location = new Point(48, 260);
        this.prelogonCheckbox.Name = "prelogonCheckbox";
        this.prelogonCheckbox.Size = new Size(300, 22);
        this.prelogonCheckbox.TabIndex = 31;
        this.prelogonCheckbox.userChecked = false;
        this.prelogonCheckbox.userEnable = true;
        this.prelogonCheckbox.ccCheckBoxSelectEvent += new NEClientCheckbox.ccCheckBoxSelectDel(this.prelogonCheckbox_ccCheckBoxSelectEvent);
        // 
        // neMTUTextbox
        // 
        this.neMTUTextbox.BackColor = Color.FromArgb(42, 42, 42);
        this.neMTUTextbox.Location = new Point(92, 180);
        this.neMTUTextbox.Name = "neMTUTextbox";
        this.neMTUTextbox.Size = new Size(60, 23);
        this.neMTUTextbox.TabIndex = 27;
        this.neMTUTextbox.UserText = "1420";
        this.neMTUTextbox.ccKeyUpEvent += new NEClientTextbox.ccKeyUpDel(this.neMTUTextbox_ccKeyUpEvent);
        this.neMTUTextbox.Enter += new EventHandler(this.neMTUTextbox_Enter);
        this.neMTUTextbox.Leave += new EventHandler(this.neMTUTextbox_Leave);
        // 
        // excludeCheckbox
        // 
        this.excludeCheckbox.BackColor = Color.Transparent;
        this.excludeCheckbox.Location = new Point(48, 100);
        this.excludeCheckbox.Name = "excludeCheckbox";
        this.excludeCheckbox.Size = new Size(480, 22);
        this.excludeCheckbox.TabIndex = 22;
        this.excludeCheckbox.userChecked = false;
        this.excludeCheckbox.userEnable = true;
        this.excludeCheckbox.ccCheckBoxSelectEvent += new NEClientCheckbox.ccCheckBoxSelectDel(this.excludeCheckbox_ccCheckBoxSelectEvent);
        // 
        // NEConnectSettingsForm
        // 
        this.AutoScaleMode = AutoScaleMode.None;
        this.AutoValidate = AutoValidate.EnablePreventFocusChange;
        this.BackColor = Color.Transparent;
        this.Controls.Add(this.infoPictureBox);
        this.Controls.Add(this.notifyLabel);
        this.Controls.Add(this.UseDefaultLabel);
        this.Controls.Add(this.label6);
        this.Controls.Add(this.samlCheckBox);
        this.Controls.Add(this.prelogonCheckbox);
        this.Controls.Add(this.AllowConnectingLabel);
        this.Controls.Add(this.validLabel);
        this.Controls.Add(this.neMTUTextbox);
        this.Controls.Add(this.MTULabel);
        this.Controls.Add(this.connectServerLabel);
        this.Controls.Add(this.excludeCheckbox);
        this.Controls.Add(this.label3);
        this.Controls.Add(this.tunnelAllLable);
        this.Controls.Add(this.label4);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.nameLabel);
        this.DoubleBuffered = true;
        this.MaximumSize = new Size(640, 520);
        this.MinimumSize = new Size(640, 520);
        this.Name = "NEConnectSettingsForm";
        this.Size = new Size(640, 520);
        this.Paint += new PaintEventHandler(this.NESettingsForm_Paint);
        ((ISupportInitialize)(this.infoPictureBox)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
    #endregion
}
