/*
 * Draws one fault entry as a fixed-layout card: a colored heading band with the controller name, a
 * single-line description, an optional parameter row whose value box can be repainted alone, a
 * right-aligned line of fault attributes, and a colored divider band at the bottom. Each visual
 * setter stores its value and invalidates, and OnPaint renders the card into an offscreen bitmap
 * before copying only the clip region to the screen. The height is not free: UpdateSize sums fixed
 * section heights that depend on IsActive and CanSelfClear, and reapplies them on every resize. An
 * optional clear button at the bottom right forwards its clicks through the ClearButtonClicked
 * event.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Dorvodor.CE.Drawing;
using Dorvodor.CE.Windows.Forms;
using Dorvodor.IQ.Common;
using TextFormatFlags = Dorvodor.CE.Windows.Forms.TextFormatFlags;
using TextRenderer = Dorvodor.CE.Windows.Forms.TextRenderer;

namespace Dorvodor.Prolink.Controls
{
    public class FaultItem : Control
    {
        /// <summary>
        /// Section sizes in pixels, stacked top to bottom: heading rows 0-19, description 20-59,
        /// optional parameter row 60-89, then fault info. OnPaint and ParameterValueBounds repeat
        /// the derived offsets 59, 60 and 89 as literals, so changing these constants means
        /// updating those values too.
        /// </summary>
        const int ControllerAreaHeight = 20;
        const int DescriptionAreaHeight = 40;
        const int ParameterAreaHeight = 30;
        const int ParameterValueAreaWidth = 100;
        const int FaultInfoAreaHeight = 20;
        const int DividerHeight = 4;
        const int TextIndent = 6;
        const int ButtonPadding = 4;
        const int ButtonAreaHeight = 40;

        /// <summary>
        /// Identifiers held for callers; none of them affects drawing or layout, so their setters
        /// never invalidate.
        /// </summary>
        int modHandle;
        int faultId;
        int groupId;
        int key;

        /// <summary>
        /// Layout flags: canSelfClear adds the button area and shows the clear button, and isActive
        /// adds the parameter row; both change Height through UpdateSize.
        /// </summary>
        bool canSelfClear = false;
        bool canDisplayExtendedInfo = false;
        bool isActive = false;
        
        string controllerName;
        string faultDescription;
        string id;
        string idType;
        string fmi;
        string flashCode;
        string group;
        string status;
        string parameterDescription;
        string parameterValue;

        /// <summary>
        /// Colors and fonts are set in the parameterless constructor, so every instance, including
        /// those built by the field-initializing constructor, starts with the same look.
        /// </summary>
        Color dividerColor;
        Color headingColor;
        Font descriptionFont;
        Font infoFont;
        Font parameterFont;
        /// <summary>
        /// Labels placed before the FMI and flash code values in the attribute line; a null label
        /// reads as empty.
        /// </summary>
        string fmiText;
        string flashCodeText;
        private IContainer components;
        /// <summary>
        /// Created and wired to buttonClear_Click in InitializeComponent; its position depends on
        /// the current client size.
        /// </summary>
        private FaultButton buttonClear;

        public event EventHandler ClearButtonClicked;

        /// <summary>
        /// Localizes through CustomResourceManager only when the current culture is not the default
        /// one, after InitializeComponent has created the button it may update. The HandleCreated
        /// hook makes UpdateClearButton run again once the button has a handle.
        /// </summary>
        public FaultItem()
        {
            InitializeComponent();

            if (!CustomResourceManager.Instance.IsDefaultCulture)
            {
                CustomResourceManager.Instance.UpdateControls(this);
            }

            buttonClear.HandleCreated += buttonClear_HandleCreated;

            dividerColor = Color.Gainsboro;
            headingColor = Color.Gainsboro;
            descriptionFont = new Font("Tahoma", 12, FontStyle.Bold);
            infoFont = new Font("Tahoma", 10, FontStyle.Bold);
            parameterFont = new Font("Tahoma", 14, FontStyle.Regular);
        }

        /// <summary>
        /// Chains to the parameterless constructor for setup, then writes the backing fields
        /// directly, so none of the setters' invalidation runs.
        /// </summary>
        public FaultItem(string controllerName, string faultDescription, string id, string idType, string flashCode,
            string fmi, string group, string status)
            : this()
        {
            this.controllerName = controllerName;
            this.faultDescription = faultDescription;
            this.id = id;
            this.idType = idType;
            this.flashCode = flashCode;
            this.fmi = fmi;
            this.group = group;
            this.status = status;
        }

        public bool CanDisplayExtendedInfo
        {
            get { return canDisplayExtendedInfo; }
            set { canDisplayExtendedInfo = value; }
        }
        /// <summary>
        /// Toggling shows or hides the clear button and adds or removes the 40 px button area from
        /// Height.
        /// </summary>
        public bool CanSelfClear
        {
            get { return canSelfClear; }
            set
            {
                if (canSelfClear != value)
                {
                    canSelfClear = value;

                    UpdateClearButton();
                    UpdateSize();

                    Invalidate();
                }
            }
        }
        /// <summary>
        /// Like the other string properties here, the getter turns a null field into an empty
        /// string, and the setter repaints only when the value actually changes by string equality.
        /// </summary>
        public string ControllerName
        {
            get
            {
                if (controllerName == null)
                {
                    return string.Empty;
                }

                return controllerName;
            }
            set
            {
                if (controllerName != value)
                {
                    controllerName = value;

                    Invalidate();
                }
            }
        }
        public Color DividerColor
        {
            get { return dividerColor; }
            set
            {
                if (dividerColor != value)
                {
                    dividerColor = value;

                    Invalidate();
                }
            }
        }
        public string FaultDescription
        {
            get
            {
                if (faultDescription == null)
                {
                    return string.Empty;
                }

                return faultDescription;
            }
            set
            {
                if (faultDescription != value)
                {
                    faultDescription = value;

                    Invalidate();
                }
            }
        }
        public int FaultId
        {
            get { return faultId; }
            set { faultId = value; }
        }
        public string FlashCode
        {
            get
            {
                if (flashCode == null)
                {
                    return string.Empty;
                }

                return flashCode;
            }
            set
            {
                if (flashCode != value)
                {
                    flashCode = value;

                    Invalidate();
                }
            }
        }
        public string FlashCodeText
        {
            get
            {
                if (flashCodeText == null)
                {
                    return string.Empty;
                }

                return flashCodeText;
            }
            set
            {
                if (flashCodeText != value)
                {
                    flashCodeText = value;

                    Invalidate();
                }
            }
        }
        public string Fmi
        {
            get
            {
                if (fmi == null)
                {
                    return string.Empty;
                }

                return fmi;
            }
            set
            {
                if (fmi != value)
                {
                    fmi = value;

                    Invalidate();
                }
            }
        }
        public string FmiText
        {
            get
            {
                if (fmiText == null)
                {
                    return string.Empty;
                }

                return fmiText;
            }
            set
            {
                if (fmiText != value)
                {
                    fmiText = value;

                    Invalidate();
                }
            }
        }
        public string Group
        {
            get
            {
                if (group == null)
                {
                    return string.Empty;
                }

                return group;
            }
            set
            {
                if (group != value)
                {
                    group = value;

                    Invalidate();
                }
            }
        }
        public int GroupId
        {
            get { return groupId; }
            set
            {
                if (groupId != value)
                {
                    groupId = value;
                }
            }
        }
        public Color HeadingColor
        {
            get { return headingColor; }
            set
            {
                if (headingColor != value)
                {
                    headingColor = value;

                    Invalidate();
                }
            }
        }
        public string Id
        {
            get
            {
                if (id == null)
                {
                    return string.Empty;
                }

                return id;
            }
            set
            {
                if (id != value)
                {
                    id = value;

                    Invalidate();
                }
            }
        }
        public string IdType
        {
            get
            {
                if (idType == null)
                {
                    return string.Empty;
                }

                return idType;
            }
            set
            {
                if (idType != value)
                {
                    idType = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// Switching on adds the 30 px parameter row; with CanSelfClear false the height goes from
        /// 84 to 114.
        /// </summary>
        public bool IsActive
        {
            get { return isActive; }
            set
            {
                if (isActive != value)
                {
                    isActive = value;

                    UpdateSize();
                    Invalidate();
                }
            }
        }
        public int Key
        {
            get { return key; }
            set
            {
                if (key != value)
                {
                    key = value;
                }
            }
        }
        public int ModHandle
        {
            get { return modHandle; }
            set
            {
                if (modHandle != value)
                {
                    modHandle = value;
                }
            }
        }
        public string ParameterDescription
        {
            get
            {
                if (parameterDescription == null)
                {
                    return string.Empty;
                }

                return parameterDescription;
            }
            set
            {
                if (parameterDescription != value)
                {
                    parameterDescription = value;

                    Invalidate();
                }
            }
        }
        /// <summary>
        /// Only the value box is invalidated, and only while active; when inactive the new value is
        /// stored and first drawn by a later full repaint with IsActive true.
        /// </summary>
        public string ParameterValue
        {
            get
            {
                if (parameterValue == null)
                {
                    return string.Empty;
                }

                return parameterValue;
            }
            set
            {
                if (parameterValue != value)
                {
                    parameterValue = value;

                    if (isActive)
                    {
                        Invalidate(ParameterValueBounds);
                    }
                }
            }
        }
        /// <summary>
        /// The rightmost 100 px of the parameter row: for a 320 px wide control, x 220 to 319 and y
        /// 60 to 88, a height of 29 that keeps the divider at y 89 outside the box.
        /// </summary>
        private Rectangle ParameterValueBounds { get { return new Rectangle(ClientRectangle.Right - ParameterValueAreaWidth, 60, ParameterValueAreaWidth, ParameterAreaHeight - 1); } }
        public string Status
        {
            get
            {
                if (status == null)
                {
                    return string.Empty;
                }

                return status;
            }
            set
            {
                if (status != value)
                {
                    status = value;

                    Invalidate();
                }
            }
        }

        /// <summary>
        /// When the clip is exactly ParameterValueBounds, as after a ParameterValue change, only
        /// the value box is drawn onto the fresh bitmap; the rest of that bitmap is never copied to
        /// the screen.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Disabled controls draw text and lines in the system gray; OnEnabledChanged
            // invalidates so this choice is reevaluated.
            Color foreColor = (Enabled ? ForeColor : SystemColors.GrayText);
            TextFormatFlags flags = TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter;

            using (Pen pen = new Pen(foreColor))
            using (SolidBrush headingBrush = new SolidBrush(headingColor))
            using (SolidBrush foreBrush = new SolidBrush(foreColor))
            {
                using (Bitmap surface = new Bitmap(Width, Height))
                using (Graphics g = Graphics.FromImage(surface))
                {
                    if (e.ClipRectangle == ParameterValueBounds)
                    {
                        DrawParameterValue(g, ParameterValueBounds, BackColor, foreColor);
                    }
                    else
                    {
                        // Full repaint: clear the bitmap, then draw the sections top to bottom.
                        g.Clear(BackColor);

                        g.FillRectangle(headingBrush, 0, 0, ClientRectangle.Width, ControllerAreaHeight);
                        g.DrawLine(pen, 0, ControllerAreaHeight - 1, ClientRectangle.Width - 1, ControllerAreaHeight - 1);

                        foreBrush.Color = foreColor;

                        // The controller name is centered vertically in the 20 px band by
                        // offsetting half the leftover height; text 14 px tall starts at y 3.
                        SizeF size = g.MeasureString(ControllerName, infoFont);
                        g.DrawString(ControllerName, infoFont, foreBrush, TextIndent,
                            (ControllerAreaHeight - size.Height) / 2.0f);

                        Rectangle r = new Rectangle(TextIndent, ControllerAreaHeight, ClientRectangle.Width - TextIndent,
                            DescriptionAreaHeight);

                        // Single-line, end-ellipsis, vertically centered flags mean long text is
                        // truncated rather than wrapped within the 40 px area.
                        TextRenderer.DrawText(g, FaultDescription, descriptionFont, r, foreColor, flags);

                        // Line on the last pixel row of the description area (20 + 40 - 1).
                        g.DrawLine(pen, 0, 59, ClientRectangle.Width - 1, 59);

                        if (isActive)
                        {
                            // The parameter description gets the row width minus the 100 px value
                            // box, so it never overlaps the value.
                            r = new Rectangle(TextIndent, 60, ClientRectangle.Width - ParameterValueAreaWidth - TextIndent,
                                ParameterAreaHeight - 1);

                            TextRenderer.DrawText(g, ParameterDescription, parameterFont, r, foreColor, flags);

                            DrawParameterValue(g, ParameterValueBounds, BackColor, foreColor);

                            g.DrawLine(pen, 0, 89, ClientRectangle.Width - 1, 89);
                        }

                        // The attribute line starts right under the description, or under the
                        // parameter row when active: y 60 or 90.
                        int y = 60;
                        if (isActive)
                        {
                            y += ParameterAreaHeight;
                        }

                        string faultAttributeString = GetFaultAttributeString();
                        size = g.MeasureString(faultAttributeString, infoFont);
                        foreBrush.Color = foreColor;

                        // Right-aligned by subtracting the measured width from the right edge
                        // minus the indent.
                        g.DrawString(faultAttributeString, infoFont, foreBrush,
                            ClientRectangle.Right - TextIndent - size.Width, y);

                        foreBrush.Color = dividerColor;
                        // The bottom DividerHeight rows are filled with dividerColor, reusing the
                        // text brush after recoloring it.
                        g.FillRectangle(foreBrush, 0, ClientRectangle.Bottom - DividerHeight, ClientRectangle.Width, DividerHeight);
                    }

                    // Copying only the clip region keeps partial invalidations cheap and leaves
                    // pixels outside it untouched on screen.
                    e.Graphics.DrawImage(surface, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);
                }
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Perform no painting at this level in order 
            // to avoid flickering caused by frequent repaints.
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            UpdateSize();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);

            Invalidate();
        }

        /// <summary>
        /// Fills the box with the background first, which matters on the partial repaint path where
        /// the bitmap was never cleared. The font size comes from GraphicsEx.GetTextSizeToFit for
        /// this text and bounds, with TextIndent as its last argument; a temporary font of that
        /// size, same name and style, is created and disposed here, and WordBreak lets the value
        /// wrap inside the box.
        /// </summary>
        private void DrawParameterValue(Graphics graphics, Rectangle bounds, Color backColor, Color foreColor)
        {
            using (SolidBrush backBrush = new SolidBrush(backColor))
            {
                graphics.FillRectangle(backBrush, bounds);
            }

            float fontSize = GraphicsEx.GetTextSizeToFit(graphics, ParameterValue, parameterFont, bounds, ContentAlignmentEx.MiddleCenter, TextIndent);
            using (Font font = new Font(parameterFont.Name, fontSize, parameterFont.Style))
            {
                TextRenderer.DrawText(graphics, ParameterValue, font, bounds, foreColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
            }
        }

        /// <summary>
        /// Joins the non-empty parts with " - " in a fixed order: idType and id, FMI label and
        /// value, flash code label and value, group, status. Emptiness is tested on the raw fields
        /// while labels come through the properties. Example: idType "A", id "12", fmi "3", FmiText
        /// "F", status "S" gives "A 12 - F 3 - S".
        /// </summary>
        private string GetFaultAttributeString()
        {
            StringBuilder builder = new StringBuilder();

            if (!string.IsNullOrEmpty(idType))
            {
                builder.Append(idType);
                builder.Append(" ");
            }

            if (!string.IsNullOrEmpty(id))
            {
                builder.Append(id);
            }
            if (!string.IsNullOrEmpty(fmi))
            {
                if (builder.Length > 0)
                {
                    builder.Append(" - ");
                }
                builder.Append(FmiText);
                builder.Append(" ");
                builder.Append(fmi);
            }
            if (!string.IsNullOrEmpty(flashCode))
            {
                if (builder.Length > 0)
                {
                    builder.Append(" - ");
                }
                builder.Append(FlashCodeText);
                builder.Append(" ");
                builder.Append(flashCode);
            }
            if (!string.IsNullOrEmpty(group))
            {
                if (builder.Length > 0)
                {
                    builder.Append(" - ");
                }
                builder.Append(group);
            }
            if (!string.IsNullOrEmpty(status))
            {
                if (builder.Length > 0)
                {
                    builder.Append(" - ");
                }
                builder.Append(status);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Anchors the button to the bottom-right corner, 4 px from the right edge and 8 px above
        /// the bottom, clearing the 4 px divider band; for a 320 x 124 control and an 80 x 30
        /// button it sits at (236, 86).
        /// </summary>
        private void UpdateClearButton()
        {
            buttonClear.Location = new Point(ClientRectangle.Right - ButtonPadding - buttonClear.Width, ClientRectangle.Bottom - ButtonPadding - ButtonPadding - buttonClear.Height);
            buttonClear.Visible = canSelfClear;
        }

        /// <summary>
        /// Height is rebuilt from the fixed sections each time, overriding any height set by a
        /// caller or layout: 4 + 20 + 40 + 20 = 84 px, plus 40 with CanSelfClear and plus 30 when
        /// active, so 154 px with both.
        /// </summary>
        private void UpdateSize()
        {
            int height = DividerHeight + ControllerAreaHeight + DescriptionAreaHeight + FaultInfoAreaHeight;

            if (canSelfClear)
            {
                height += ButtonAreaHeight;
            }

            if (isActive)
            {
                height += ParameterAreaHeight;
            }

            Height = height;
        }

        /// <summary>
        /// Raises ClearButtonClicked with this control as sender, after checking for subscribers.
        /// </summary>
        private void OnClearButtonClicked(EventArgs e)
        {
            if (ClearButtonClicked != null)
            {
                ClearButtonClicked(this, e);
            }
        }

        #region Event Handlers
        /// <summary>
        /// The button's own click is re-raised with this FaultItem as sender, so subscribers can
        /// tell which item was cleared.
        /// </summary>
        private void buttonClear_Click(object sender, EventArgs e)
        {
            OnClearButtonClicked(EventArgs.Empty);
        }

        /// <summary>
        /// Runs once the button has a handle so its position is computed against the current client
        /// size.
        /// </summary>
        void buttonClear_HandleCreated(object sender, EventArgs e)
        {
            UpdateClearButton();
        }
        #endregion Event Handlers

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the clear button, applies its and this control's property values from the
        /// FaultItem resources, hooks its Click to buttonClear_Click and adds it as a child; layout
        /// is suspended meanwhile and resumed without an immediate layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FaultItem));
            this.buttonClear = new FaultButton();
            this.SuspendLayout();
            // 
            // buttonClear
            // 
            resources.ApplyResources(this.buttonClear, "buttonClear");
            this.buttonClear.ForeColor = Color.White;
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Click += new EventHandler(this.buttonClear_Click);
            // 
            // FaultItem
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.buttonClear);
            this.ResumeLayout(false);
        }
    }
}
