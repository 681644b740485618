/*
 * A navigation tile that stacks an icon over a localized caption inside a fixed 110x69 panel, with
 * the icon and caption chosen by the tile's ControlType. It draws one of three looks: normal,
 * hover and selected. The fields m_select and m_hover are read by InitControl, which shows the
 * highlighted icon when either is set, so each state change sets its flag and colors first and
 * then calls InitControl and Refresh. Clicking the tile or any of its children selects it and
 * raises ccClickEvent with the tile's type, and entering it raises ccHoverEvent. The icon and
 * caption only become right once UserControlType has been assigned.
 */
using System;
using System.Drawing;
using System.Security.Permissions;
using System.Windows.Forms;
using System.ComponentModel;

namespace NetExtender.NEBasicControl
{
    public class NEClientControlPanel : UserControl
    {
        #region Variables

        /// <summary>
        /// Which tile this is; InitControl maps it to an icon pair and a localized caption.
        /// </summary>
        private ControlEventArgs.ControlType m_type;
        /// <summary>
        /// Selected state; while true, hover enter and leave leave the colors and icon alone.
        /// </summary>
        private bool m_select;
        /// <summary>
        /// Pointer-over state; together with m_select it decides whether InitControl shows the
        /// highlighted or the Default icon.
        /// </summary>
        private bool m_hover;

        /// <summary>
        /// Disposed in Dispose when it is non-null.
        /// </summary>
        private IContainer components;
        private Panel controlPanel;
        private Label controlLabel;
        private PictureBox controlPicturebox;

        #endregion

        #region Events

        public delegate void ccClickedDel(object sender, ControlEventArgs e);
        public delegate void ccHoverDel(object sender, ControlEventArgs e);

        /// <summary>
        /// Raised by a left click on the tile or by SetControlSelect, after the tile has already
        /// been marked selected.
        /// </summary>
        public event ccClickedDel ccClickEvent;
        /// <summary>
        /// Raised on every mouse enter of the panel, label or picture box, whether or not the tile
        /// is selected.
        /// </summary>
        public event ccHoverDel ccHoverEvent;

        #endregion

        #region Constructor

        public NEClientControlPanel()
        {
            // Must run first: it creates the panel, label and picture box that the following lines
            // use.
            InitializeComponent();

            // set font
            controlLabel.Font = NECommonUtil.m_nunitoRegular12;

            // set parent 
            controlPicturebox.Parent = controlPanel;
            controlLabel.Parent = controlPanel;
            // Keeps the label above the picture box in z-order, because the resize layout makes
            // the two overlap.
            controlLabel.BringToFront();
        }

        #endregion

        #region UserControl Handler

        /// <summary>
        /// Ignores the new size and reapplies a fixed layout: panel 110x69, picture box 110x40 at
        /// y=3, and label 110x20 at y=40. The label's top comes from the picture box's Height (40),
        /// not its Bottom (43), so the two share three pixel rows.
        /// </summary>
        private void UserControl_Resize(object sender, EventArgs e)
        {
            controlPanel.Size = new Size(110, 69);
            controlPicturebox.Size = new Size(controlPanel.Width, 40);
            controlPicturebox.Location = new Point(0, 3);
            controlLabel.Size = new Size(controlPanel.Width, 20);
            controlLabel.Location = new Point(0, controlPicturebox.Height);
        }

        #endregion

        #region Set user control type

        /// <summary>
        /// Assigning a type reloads the icon and caption through InitControl and repaints, so this
        /// is what gives a new tile its content.
        /// </summary>
        public ControlEventArgs.ControlType UserControlType
        {
            get { return m_type; }
            set
            {
                m_type = value;
                InitControl();
                Refresh();
            }
        }
        #endregion

        #region Set user select

        /// <summary>
        /// True applies the selected back and fore colors and false the normal ones, then the icon
        /// is reloaded. If the tile is deselected while m_hover is still true, the colors return to
        /// normal but InitControl keeps the highlighted icon.
        /// </summary>
        public bool UserSelect
        {
            get { return m_select; }
            set
            {
                m_select = value;
                if (m_select)
                {
                    controlPanel.BackColor = NECommonUtil.s_controlPanelBackColor;
                    controlLabel.ForeColor = NECommonUtil.s_controlPanelForeColor;
                }
                else
                {
                    controlPanel.BackColor = NECommonUtil.s_controlPanelNormalColor;
                    controlLabel.ForeColor = NECommonUtil.s_controlPanelNormalForeColor;
                }
                InitControl();
                Refresh();
            }
        }

        #endregion

        #region Set user hover

        /// <summary>
        /// Write-only. When the tile is not selected it sets the normal colors whatever the value;
        /// only the icon follows m_hover through InitControl.
        /// </summary>
        public bool UserHover
        {
            set
            {
                m_hover = value;

                if (!m_select)
                {
                    controlPanel.BackColor = NECommonUtil.s_controlPanelNormalColor;
                    controlLabel.ForeColor = NECommonUtil.s_controlPanelNormalForeColor;
                    InitControl();
                    Refresh();
                }
            }
        }

        #endregion

        /// <summary>
        /// Selects the tile from code and raises ccClickEvent with a null sender; unlike a mouse
        /// click, there is no right-click check.
        /// </summary>
        public void SetControlSelect()
        {
            UserSelect = true;

            if (ccClickEvent != null)
                ccClickEvent(null, new ControlEventArgs(m_type));
        }

        #region Init user control 

        /// <summary>
        /// Picks the highlighted resource when the tile is selected or hovered, and the matching
        /// Default resource otherwise, then sets the localized caption. A type with no case here
        /// leaves the icon and caption as they were.
        /// </summary>
        public void InitControl()
        {
            switch (m_type)
            {
                case ControlEventArgs.ControlType.connection:
                    {
                        if (m_select || m_hover)
                        {
                            controlPicturebox.Image = Properties.Resources.connection;
                        }
                        else
                        {
                            controlPicturebox.Image = Properties.Resources.connectionDefault;
                        }
                        controlLabel.Text = Properties.Localization.Connection;
                    }
                    break;

                case ControlEventArgs.ControlType.status:
                    {
                        if (m_select || m_hover)
                        {
                            controlPicturebox.Image = Properties.Resources.status;
                        }
                        else
                        {
                            controlPicturebox.Image = Properties.Resources.statusDefault;
                        }
                        controlLabel.Text = Properties.Localization.Status;
                    }
                    break;

                case ControlEventArgs.ControlType.routes:
                    {
                        if (m_select || m_hover)
                        {
                            controlPicturebox.Image = Properties.Resources.routes;
                        }
                        else
                        {
                            controlPicturebox.Image = Properties.Resources.routesDefault;
                        }
                        controlLabel.Text = Properties.Localization.Routes;
                    }
                    break;

                case ControlEventArgs.ControlType.dns:
                    {
                        if (m_select || m_hover)
                        {
                            controlPicturebox.Image = Properties.Resources.dns;
                        }
                        else
                        {
                            controlPicturebox.Image = Properties.Resources.dnsDefault;
                        }
                        controlLabel.Text = Properties.Localization.DNS;
                    }
                    break;

                case ControlEventArgs.ControlType.logs:
                    {
                        if (m_select || m_hover)
                        {
                            controlPicturebox.Image = Properties.Resources.logs;
                        }
                        else
                        {
                            controlPicturebox.Image = Properties.Resources.logsDefault;
                        }
                        controlLabel.Text = Properties.Localization.Logs;
                    }
                    break;

                case ControlEventArgs.ControlType.properties:
                    {
                        if (m_select || m_hover)
                        {
                            controlPicturebox.Image = Properties.Resources.properties;
                        }
                        else
                        {
                            controlPicturebox.Image = Properties.Resources.propertiesDefault;
                        }
                        controlLabel.Text = Properties.Localization.Properties;
                    }
                    break;

                case ControlEventArgs.ControlType.about:
                    {
                        if (m_select || m_hover)
                        {
                            controlPicturebox.Image = Properties.Resources.about;
                        }
                        else
                        {
                            controlPicturebox.Image = Properties.Resources.aboutDefault;
                        }
                        controlLabel.Text = Properties.Localization.About;
                    }
                    break;
            }
        }
        #endregion

        #region UserControl Click Handler

        private void UserControl_Click(object sender, EventArgs e)
        {
            // Returns before any state change whenever NECommonUtil.CheckRightClick reports true
            // for this event.
            if (NECommonUtil.CheckRightClick(e))
                return;

            UserSelect = true;

            if (ccClickEvent != null)
                ccClickEvent(sender, new ControlEventArgs(m_type));
        }

        /// <summary>
        /// The child controls forward their clicks here, so a click anywhere on the tile behaves
        /// the same.
        /// </summary>
        private void controlPanel_Click(object sender, EventArgs e)
        {
            UserControl_Click(sender, e);
        }

        private void controlPicturebox_Click(object sender, EventArgs e)
        {
            UserControl_Click(sender, e);
        }

        private void controlLabel_Click(object sender, EventArgs e)
        {
            UserControl_Click(sender, e);
        }

        #endregion

        #region Mouse Hover - Mouse Leave Handler

        /// <summary>
        /// Shared MouseEnter handler for the panel, label and picture box. It applies the hover
        /// colors only when the tile is not selected, but always sets m_hover and raises
        /// ccHoverEvent.
        /// </summary>
        private void controlPicturebox_MouseEnter(object sender, EventArgs e)
        {
            m_hover = true;

            if (!m_select)
            {
                controlPanel.BackColor = NECommonUtil.s_controlPanelHoverColor;
                controlLabel.ForeColor = NECommonUtil.s_controlPanelForeColor;
                InitControl();
                Refresh();
            }

            if (ccHoverEvent != null)
                ccHoverEvent(sender, new ControlEventArgs(m_type));
        }

        private void controlPicturebox_MouseLeave(object sender, EventArgs e)
        {
            // Moving from one child to another fires a leave on the first before the enter on the
            // second. Checking the cursor against the whole tile's client area stops the hover
            // look from dropping while the pointer is still inside the tile, for example when it
            // moves from the icon down to the caption.
            if (ClientRectangle.Contains(PointToClient(Cursor.Position)))
                return;

            m_hover = false;

            if (!m_select)
            {
                controlPanel.BackColor = NECommonUtil.s_controlPanelNormalColor;
                controlLabel.ForeColor = NECommonUtil.s_controlPanelNormalForeColor;
                InitControl();
                Refresh();
            }
        }

        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout and event wiring. The font, caption and logs image set here are replaced
        /// by the constructor and InitControl, and the Resize handler sets the sizes again.
        /// </summary>
        private void InitializeComponent()
        {
            this.controlPanel = new System.Windows.Forms.Panel();
            this.controlLabel = new System.Windows.Forms.Label();
            this.controlPicturebox = new System.Windows.Forms.PictureBox();
            this.controlPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.controlPicturebox)).BeginInit();
            this.SuspendLayout();
            // 
            // controlPanel
            // 
            this.controlPanel.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.controlPanel.Controls.Add(this.controlLabel);
            this.controlPanel.Controls.Add(this.controlPicturebox);
            this.controlPanel.Location = new System.Drawing.Point(0, 0);
            this.controlPanel.Name = "controlPanel";
            this.controlPanel.Size = new System.Drawing.Size(110, 69);
            this.controlPanel.TabIndex = 0;
            this.controlPanel.Click += new System.EventHandler(this.controlPanel_Click);
            this.controlPanel.MouseEnter += new System.EventHandler(this.controlPicturebox_MouseEnter);
            this.controlPanel.MouseLeave += new System.EventHandler(this.controlPicturebox_MouseLeave);
            // 
            // controlLabel
            // 
            this.controlLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.controlLabel.BackColor = System.Drawing.Color.Transparent;
            this.controlLabel.Font = new System.Drawing.Font("Nunito", 9F, System.Drawing.FontStyle.Bold);
            this.controlLabel.ForeColor = System.Drawing.Color.FromArgb(178, 178, 178);
            this.controlLabel.Location = new System.Drawing.Point(3, 49);
            this.controlLabel.Name = "controlLabel";
            this.controlLabel.Size = new System.Drawing.Size(107, 20);
            this.controlLabel.TabIndex = 1;
            this.controlLabel.Text = "Connection";
            this.controlLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.controlLabel.Click += new System.EventHandler(this.controlLabel_Click);
            this.controlLabel.MouseEnter += new System.EventHandler(this.controlPicturebox_MouseEnter);
            this.controlLabel.MouseLeave += new System.EventHandler(this.controlPicturebox_MouseLeave);
            // 
            // controlPicturebox
            // 
            this.controlPicturebox.BackColor = System.Drawing.Color.Transparent;
            this.controlPicturebox.Image = Properties.Resources.logs;
            this.controlPicturebox.Location = new System.Drawing.Point(17, 0);
            this.controlPicturebox.Name = "controlPicturebox";
            this.controlPicturebox.Size = new System.Drawing.Size(74, 40);
            this.controlPicturebox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.controlPicturebox.TabIndex = 0;
            this.controlPicturebox.TabStop = false;
            this.controlPicturebox.Click += new System.EventHandler(this.controlPicturebox_Click);
            this.controlPicturebox.MouseEnter += new System.EventHandler(this.controlPicturebox_MouseEnter);
            this.controlPicturebox.MouseLeave += new System.EventHandler(this.controlPicturebox_MouseLeave);
            // 
            // NEClientControlPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.controlPanel);
            this.DoubleBuffered = true;
            this.Name = "NEClientControlPanel";
            this.Size = new System.Drawing.Size(110, 69);
            this.Click += new System.EventHandler(this.UserControl_Click);
            this.Resize += new System.EventHandler(this.UserControl_Resize);
            this.controlPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.controlPicturebox)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
