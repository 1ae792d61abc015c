/*
 * Shows the CAD control's current prompt as a bar over the master form, takes typed command text
 * and shows live cursor coordinates. CAD_Prompt handles each new prompt: it removes the undo and
 * close suffixes and shows them as clickable labels instead, decides whether typed input is
 * expected, and shows the bar or schedules it to hide. Keys pressed in the CAD view are moved into
 * CommandText, and Enter posts that text to the active document as a command string. While the
 * input box is empty, mouse moves fill TrackText with world coordinates. The flags active, hidden,
 * closing and input are shared by all handlers to decide visibility and focus.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using VectorDraw.Geometry;
using VectorDraw.Professional.Actions;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.Control;
using KeyPressEventHandler = VectorDraw.Professional.Control.KeyPressEventHandler;
using DevComponents.DotNetBar;

namespace mm
{
internal class CommandBar : System.Windows.Forms.UserControl
{
    /// <summary>
    /// Owner form; the constructor adds the bar to its Controls and subscribes to its Resize event
    /// and its CAD control's events.
    /// </summary>
    private MasterForm master = null;
    /// <summary>
    /// Hover colours for the label buttons; normal matches the control's BackColor.
    /// </summary>
    private Color normal = Color.FromArgb(241, 241, 241);
    private Color selected = Color.FromArgb(205, 220, 240);
    /// <summary>
    /// True while a non-empty prompt is shown; Master_Resize only changes visibility while this is
    /// set.
    /// </summary>
    private bool active = false;
    /// <summary>
    /// Set by SetBounds when the bar would be narrower than 560 pixels; a hidden bar stays
    /// invisible even while active.
    /// </summary>
    private bool hidden = false;
    /// <summary>
    /// closing and ticks drive the delayed hide in ExecuteHide; a new prompt clears closing, which
    /// cancels a pending hide.
    /// </summary>
    private bool closing = false;
    private long ticks = 0;
    /// <summary>
    /// True when the prompt expects typed input, meaning it does not end in '.'.
    /// </summary>
    private bool input = false;
    /// <summary>
    /// True when the last entered command had a comma and no '@'; cleared at the start of each
    /// action.
    /// </summary>
    private bool manual = false;
    #region Konstruktorit ja metodit
    private System.ComponentModel.IContainer components = null;

public CommandBar(MasterForm masterform)
    : base()
{
    InitializeComponent();
    // Stays invisible until the first non-empty prompt arrives.
    this.Visible = false;

    this.master = masterform;
    this.master.Controls.Add(this);

    // Keeps the bar drawn above the CAD view, which shares the same parent.
    this.BringToFront();
    this.master.Resize += new System.EventHandler(this.Master_Resize);

    this.master.CAD.Prompt += new VectorDraw.Professional.Control.PromptEventHandler(this.CAD_Prompt);
    this.master.CAD.MouseMove += new MouseEventHandler(this.CAD_MouseMove);
    this.master.CAD.vdKeyDown += new KeyDownEventHandler(this.CAD_vdKeyDown);
    this.master.CAD.vdKeyPress += new KeyPressEventHandler(this.CAD_vdKeyPress);
    this.master.CAD.ActionStart += new ActionStartEventHandler(this.CAD_ActionStart);
}

~CommandBar()
{
    this.master.Resize -= new System.EventHandler(this.Master_Resize);

    this.master.CAD.Prompt -= new VectorDraw.Professional.Control.PromptEventHandler(this.CAD_Prompt);
    this.master.CAD.MouseMove -= new MouseEventHandler(this.CAD_MouseMove);
    this.master.CAD.vdKeyDown -= new KeyDownEventHandler(this.CAD_vdKeyDown);
    this.master.CAD.vdKeyPress -= new KeyPressEventHandler(this.CAD_vdKeyPress);
    this.master.CAD.ActionStart -= new ActionStartEventHandler(this.CAD_ActionStart);

    this.master = null;
}

protected override CreateParams CreateParams
{
    get
    {
        // Poistetaan WS_CLIPCHILDREN-tyyli.
        CreateParams result = base.CreateParams;
        // Without this style, the parent's painting is not clipped around the TextPanel and Bar
        // children.
        result.Style &= ~0x02000000;
        return result;
    }
}

protected override void OnPaintBackground(PaintEventArgs e)
{
    base.OnPaintBackground (e);

    // Width-1 and Height-1 keep the right and bottom edges of the border inside the client area.
    e.Graphics.DrawRectangle(new Pen(Color.Gray),
        0, 0, this.Width-1, this.Height-1);
}

/// <summary>
/// Key handlers use this as a gate: false means the prompt takes no input. Otherwise it hides the
/// coordinate overlay and focuses CommandText so that later keystrokes land there.
/// </summary>
private bool InputMode()
{
    if (!this.input) return false;

    if (this.TrackText.Visible)
    {
        this.TrackText.Visible = false;
        this.CommandText.Refresh();
    }

    if (!this.CommandText.Focused)
        this.CommandText.Select();

    return true;
}

/// <summary>
/// Returns true only when input is expected and the box is empty; CAD_MouseMove then writes
/// coordinates into the overlay this shows.
/// </summary>
private bool TrackMode()
{
    if (!this.input) return false;

    if (Utility.StringEmpty(this.CommandText.Text))
    {
        this.TrackText.Visible= true;
        this.TrackText.Refresh();
        return true;
    }
    return false;
}

/// <summary>
/// Re-queues itself through BeginInvoke until more than 2000 DateTime ticks (0.2 ms) have passed
/// since the empty prompt. It does nothing once closing has been cleared.
/// </summary>
private void ExecuteHide()
{
    if (this.closing)
    {
        if (System.DateTime.Now.Ticks - this.ticks > 2000)
        {
            this.closing = false;
            this.Visible = false;
            System.Windows.Forms.Application.DoEvents();
        }
        else
        {
            this.BeginInvoke(new MethodInvoker(ExecuteHide));
        }
    }
}

private void SetBounds()
{
    // Example: ViewTools width 40 gives Left 72; with a CAD width of 700, Width is 700 - 72 - 16 =
    // 612, so the bar is not hidden.
    this.Location = new Point(
        this.master.ViewTools.Bounds.Width + 32,
        this.master.Ribbon.Height + this.master.ViewTools.Bounds.Top);
    this.Width = this.master.CAD.Width - this.Left - 16;

    // With a Bar height of 32, a TrackText height of 23 and ScreenScale 1, integer division gives
    // 9/2 = 4, then 4 - 3.0 = 1, so the top padding is 1.
    int newpad = (int)((this.Bar.Height - this.TrackText.Height) / 2 - 3.0/this.master.ScreenScale);
    this.Bar.PaddingTop = newpad;

    this.hidden = (this.Width < 560);
}

private void Text_MouseEnter(object sender, System.EventArgs e)
{
    InputMode();
}
private void Text_MouseLeave(object sender, System.EventArgs e)
{
    TrackMode();
}

private void Button_MouseEnter(object sender, System.EventArgs e)
{
    (sender as LabelItem).BackColor = this.selected;
}

private void Button_MouseLeave(object sender, System.EventArgs e)
{
    (sender as LabelItem).BackColor = this.normal;
}

private void CommandText_KeyPress(object sender, KeyPressEventArgs e)
{
    if (e.KeyChar == '\r')
    {
        // A read-only box posts an empty command. For the manual flag, "10,20" sets it and
        // "@10,20" does not.
        string cmd = this.CommandText.ReadOnly ? "" : this.CommandText.Text;
        this.CommandText.Clear();
        this.manual = ((cmd.IndexOf("@") == -1) && (cmd.IndexOf(",") != -1));
        this.master.CAD.ActiveDocument.PostCommandActionString(
            this.master.CAD, cmd);
        e.Handled = true;
    }
    else if(e.KeyChar == 27)
    {   // Escape
        // Escape with an empty box goes to the running action; with text present it only clears
        // the text.
        if (Utility.StringEmpty(this.CommandText.Text))
        {
            this.master.CAD.ActiveDocument.ActiveLayOut.OverAllActiveAction.KeyDown(
                new KeyEventArgs(Keys.Escape));
        }
        else
        {
            this.CommandText.Clear();
        }
        e.Handled = true;
    }
    else
    {
        InputMode();
    }
}

private void EscButton_Click(object sender, System.EventArgs e)
{
    // Goes through the same Escape path as pressing the key in CommandText.
    CommandText_KeyPress(sender, new KeyPressEventArgs((char)27));
}

private void UndoButton_Click(object sender, System.EventArgs e)
{
    // Posts the button's caption as a command, exactly as if it had been typed.
    this.master.CAD.ActiveDocument.PostCommandActionString(
        this.master.CAD, this.UndoButton.Text);
}

private void CloseButton_Click(object sender, System.EventArgs e)
{
    this.master.CAD.ActiveDocument.PostCommandActionString(
        this.master.CAD, this.CloseButton.Text);
}

private void Master_Resize(object sender, System.EventArgs e)
{
    SetBounds();

    // Visibility only changes while a prompt is active, so resizing never reveals a bar that has
    // no prompt.
    if (this.active && !this.hidden && !this.Visible)
    {
        this.Visible = true;
    }
    else if (this.active && this.hidden && this.Visible)
    {
        this.Visible = false;
    }

    if (this.Visible)
        this.Refresh();
}

private void CAD_Prompt(object sender, ref string prompt)
{
    // During these actions the prompt is blanked, which takes the hide path below.
    if (this.master.Action("FileOpen") || this.master.Action("FileRecent"))
        prompt = "";

    if (prompt != null)
    {
        prompt = prompt.Replace("¤", " ");
        // After '¤' is replaced, a prompt that is a single space counts as empty.
        if (prompt == " ") prompt = "";
    }
    else
        prompt = "";

    if (Utility.StringEmpty(prompt))
    {
        // The hide is deferred through ExecuteHide so that a prompt arriving before it runs can
        // cancel it by clearing closing.
        this.active = false;
        this.ticks = System.DateTime.Now.Ticks;
        this.closing = true;
        this.BeginInvoke(new MethodInvoker(ExecuteHide));
        return;
    }

    this.closing = false;
    this.input = (!prompt.EndsWith("."));

    string undo = " tai Peruuta";
    bool   hasundo = prompt.Contains(undo);
    // Removes only the first occurrence of the suffix; UndoButton and its "tai" label stand in for
    // it.
    if (hasundo)
       prompt = prompt.Remove(prompt.IndexOf(undo), undo.Length);
    this.UndoLabel.Visible = hasundo;
    this.UndoButton.Visible = hasundo;

    string close = " tai Sulje";
    bool hasclose = prompt.Contains(close);
    if (hasclose)
        prompt = prompt.Remove(prompt.IndexOf(close), close.Length);
    this.CloseButton.Visible = hasclose;
    this.CloseLabel.Visible = hasclose;

    this.EndLabel.Visible = this.input;
    this.PromptLabel.Text = prompt;

    this.CommandText.Clear();

    // Exactly one of TextContainer and Separator stretches, depending on whether input is
    // expected.
    this.TextContainer.Stretch = this.input;
    this.Separator.Stretch = !this.TextContainer.Stretch;
    // Sizes the panel to the container's current display width before SetBounds recalculates the
    // bounds.
    this.TextPanel.Width = this.TextContainer.DisplayRectangle.Width;
    SetBounds();
    this.TextContainer.Visible = this.input;
    this.active = true;
    this.Visible = !this.hidden;
    this.Bar.RecalcLayout();
}

private void CAD_MouseMove(object sender, MouseEventArgs e)
{
    if (!this.Visible) return;

    if (this.TrackMode())
    {
        vdDocument doc = this.master.CAD.ActiveDocument;
        // Converts the cursor position from CCS to world coordinates and formats each axis in
        // drawing units, joined by commas.
        gPoint cp = doc.User2WorldMatrix.Transform(doc.CCS_CursorPos());
        this.TrackText.Text =
            Utility.NumberFormat(this.master, cp.x, Utility.NumberUnit.Drawing) + "," +
            Utility.NumberFormat(this.master, cp.y, Utility.NumberUnit.Drawing) + "," +
            Utility.NumberFormat(this.master, cp.z, Utility.NumberUnit.Drawing);
        this.TrackText.Refresh();
    }
}

private void CAD_vdKeyDown(KeyEventArgs e, ref bool cancel)
{
    if (!this.Visible) return;

    // Enter in the CAD view is taken over only when input is expected; cancel stops the CAD
    // control from handling it as well.
    if (e.KeyCode == Keys.Return && this.InputMode())
    {
        CommandText_KeyPress(null, new KeyPressEventArgs((char)13));
        cancel = true;
    }
}

private void CAD_vdKeyPress(KeyPressEventArgs e, ref bool cancel)
{
    if (!this.Visible) return;

    // Only these characters are redirected into the box; every other key stays with the CAD
    // control.
    if (
        (Char.IsLetterOrDigit(e.KeyChar)) ||
        (Char.IsSeparator(e.KeyChar)) ||
        (e.KeyChar == '.') ||
        (e.KeyChar == ',') ||
        (e.KeyChar == '@') ||
        (e.KeyChar == ':') ||
        (e.KeyChar == '-')
       )
    {
        if (this.InputMode())
        {
            this.CommandText.Text += e.KeyChar.ToString();
            // Moves the caret to the end after appending, so further keys continue the text in
            // order.
            this.CommandText.Select(this.CommandText.Text.Length, 0);
            this.CommandText.Select();
            this.CommandText.Refresh();
            cancel = true;
        }
    }

}

private void CAD_ActionStart(object sender, string actionName, ref bool cancel)
{
    this.manual = false; // Nollataan joka toiminnon alussa.
}

public bool ManualCoordinates
{
    get { return this.manual; }
}

/// <summary>
/// Depends on the exact prompt text, so changing that prompt string makes this return false.
/// </summary>
public bool TextEdit
{
    get { return (this.PromptLabel.Text == "Käsittele teksti kuvassa."); }
}

#endregion
protected override void Dispose( bool disposing )
{
    // Disposes only designer-created components; event subscriptions on master are not removed
    // here.
    if( disposing && components != null)
        components.Dispose();
    base.Dispose( disposing );
}
#region Component Designer generated code
    private global::DevComponents.DotNetBar.LabelItem PromptLabel;
    private global::DevComponents.DotNetBar.ControlContainerItem CommandControlContainer;
    private ButtonItem EscButton;
    private global::System.Windows.Forms.Panel TextPanel;
    private LabelItem CloseLabel;
    /// <summary>
    /// labelItem2 and labelItem3 are sub-items of CloseLabel, not items of the bar itself.
    /// </summary>
    private global::DevComponents.DotNetBar.LabelItem labelItem2;
    private LabelItem labelItem3;
    private LabelItem UndoLabel;
        private LabelItem EndLabel;
        private ControlContainerItem TextContainer;
    private LabelItem UndoButton;
    private LabelItem CloseButton;
    private Bar Bar;
    /// <summary>
    /// Disabled overlay that shares TextPanel with CommandText, both docked Fill; visibility
    /// decides which one shows.
    /// </summary>
    private TextBox TrackText;
    private TextBox CommandText;
    private LabelItem Separator;

/// <summary>
/// Required method for Designer support - do not modify
/// the contents of this method
/// with the code editor.
/// </summary>
private void InitializeComponent()
{
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CommandBar));
    this.Bar = new DevComponents.DotNetBar.Bar();
    this.TextPanel = new System.Windows.Forms.Panel();
    this.TrackText = new System.Windows.Forms.TextBox();
    this.CommandText = new System.Windows.Forms.TextBox();
    this.PromptLabel = new DevComponents.DotNetBar.LabelItem();
    this.CloseLabel = new DevComponents.DotNetBar.LabelItem();
    this.labelItem2 = new DevComponents.DotNetBar.LabelItem();
    this.labelItem3 = new DevComponents.DotNetBar.LabelItem();
    this.CloseButton = new DevComponents.DotNetBar.LabelItem();
    this.UndoLabel = new DevComponents.DotNetBar.LabelItem();
    this.UndoButton = new DevComponents.DotNetBar.LabelItem();
    this.EndLabel = new DevComponents.DotNetBar.LabelItem();
    this.TextContainer = new DevComponents.DotNetBar.ControlContainerItem();
    this.Separator = new DevComponents.DotNetBar.LabelItem();
    this.EscButton = new DevComponents.DotNetBar.ButtonItem();
    this.CommandControlContainer = new DevComponents.DotNetBar.ControlContainerItem();
    ((System.ComponentModel.ISupportInitialize)(this.Bar)).BeginInit();
    this.Bar.SuspendLayout();
    this.TextPanel.SuspendLayout();
    this.SuspendLayout();
    // 
    // Bar
    // 
    this.Bar.AccessibleDescription = "DotNetBar Bar (PromptBar)";
    this.Bar.AccessibleName = "DotNetBar Bar";
    this.Bar.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
    this.Bar.BarType = DevComponents.DotNetBar.eBarType.StatusBar;
    this.Bar.CanAutoHide = false;
    this.Bar.CanCustomize = false;
    this.Bar.CanDockBottom = false;
    this.Bar.CanDockLeft = false;
    this.Bar.CanDockRight = false;
    this.Bar.CanDockTab = false;
    this.Bar.CanDockTop = false;
    this.Bar.CanMaximizeFloating = false;
    this.Bar.CanMove = false;
    this.Bar.CanReorderTabs = false;
    this.Bar.CanUndock = false;
    this.Bar.Controls.Add(this.TextPanel);
    this.Bar.Dock = System.Windows.Forms.DockStyle.Fill;
    this.Bar.DoubleClickBehavior = DevComponents.DotNetBar.eDoubleClickBarBehavior.None;
    this.Bar.Font = new System.Drawing.Font("Segoe UI", 9F);
    this.Bar.HideFloatingInactive = false;
    this.Bar.IsMaximized = false;
    this.Bar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.PromptLabel,
            this.CloseLabel,
            this.CloseButton,
            this.UndoLabel,
            this.UndoButton,
            this.EndLabel,
            this.TextContainer,
            this.Separator,
            this.EscButton});
    this.Bar.Location = new System.Drawing.Point(7, 3);
    this.Bar.Margin = new System.Windows.Forms.Padding(0);
    this.Bar.Name = "Bar";
    this.Bar.PaddingBottom = 0;
    this.Bar.PaddingLeft = 0;
    this.Bar.PaddingRight = 0;
    this.Bar.PaddingTop = 2;
    this.Bar.RoundCorners = false;
    this.Bar.SaveLayoutChanges = false;
    this.Bar.Size = new System.Drawing.Size(628, 32);
    this.Bar.Stretch = true;
    this.Bar.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
    this.Bar.TabIndex = 9;
    this.Bar.TabStop = false;
    // 
    // TextPanel
    // 
    this.TextPanel.Controls.Add(this.TrackText);
    this.TextPanel.Controls.Add(this.CommandText);
    this.TextPanel.Location = new System.Drawing.Point(172, 4);
    this.TextPanel.Name = "TextPanel";
    this.TextPanel.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
    this.TextPanel.Size = new System.Drawing.Size(419, 24);
    this.TextPanel.TabIndex = 11;
        // 
        // TrackText
        // 
        this.TrackText.BackColor = System.Drawing.Color.FromArgb(243, 243, 243);
        this.TrackText.CausesValidation = false;
        this.TrackText.Dock = System.Windows.Forms.DockStyle.Fill;
        this.TrackText.Enabled = false;
        this.TrackText.HideSelection = false;
        this.TrackText.Location = new System.Drawing.Point(0, 1);
        this.TrackText.Margin = new System.Windows.Forms.Padding(0);
        this.TrackText.Name = "TrackText";
        this.TrackText.Size = new System.Drawing.Size(419, 23);
        this.TrackText.TabIndex = 12;
        this.TrackText.TabStop = false;
        this.TrackText.Text = "12345678.1234, 12345678.1234, 12345678.1234";
        this.TrackText.MouseEnter += new System.EventHandler(this.Text_MouseEnter);
        this.TrackText.MouseLeave += new System.EventHandler(this.Text_MouseLeave);
        // 
        // CommandText
        // 
        this.CommandText.CausesValidation = false;
        this.CommandText.Dock = System.Windows.Forms.DockStyle.Fill;
        this.CommandText.HideSelection = false;
        this.CommandText.Location = new System.Drawing.Point(0, 1);
        this.CommandText.Margin = new System.Windows.Forms.Padding(0);
        this.CommandText.Name = "CommandText";
        this.CommandText.Size = new System.Drawing.Size(419, 23);
        this.CommandText.TabIndex = 11;
        this.CommandText.TabStop = false;
        this.CommandText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CommandText_KeyPress);
        this.CommandText.MouseEnter += new System.EventHandler(this.Text_MouseEnter);
        this.CommandText.MouseLeave += new System.EventHandler(this.Text_MouseLeave);
        // 
        // PromptLabel
        // 
        this.PromptLabel.Name = "PromptLabel";
        this.PromptLabel.PaddingBottom = 3;
        this.PromptLabel.PaddingLeft = 5;
        // 
        // CloseLabel
        // 
        this.CloseLabel.Name = "CloseLabel";
        this.CloseLabel.PaddingBottom = 3;
        this.CloseLabel.PaddingLeft = 1;
        this.CloseLabel.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.labelItem2,
            this.labelItem3});
        this.CloseLabel.Text = "tai";
        // 
        // labelItem2
        // 
        this.labelItem2.Name = "labelItem2";
        this.labelItem2.PaddingRight = 8;
        this.labelItem2.Stretch = true;
        // 
        // labelItem3
        // 
        this.labelItem3.Name = "labelItem3";
        this.labelItem3.PaddingRight = 8;
        this.labelItem3.Stretch = true;
        // 
        // CloseButton
        // 
        this.CloseButton.Image = ((System.Drawing.Image)(resources.GetObject("CloseButton.Image")));
        this.CloseButton.Name = "CloseButton";
        this.CloseButton.PaddingBottom = 3;
        this.CloseButton.PaddingLeft = 3;
        this.CloseButton.PaddingRight = 3;
        this.CloseButton.Text = "Sulje";
        this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
        this.CloseButton.MouseEnter += new System.EventHandler(this.Button_MouseEnter);
        this.CloseButton.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
        // 
        // UndoLabel
        // 
        this.UndoLabel.Name = "UndoLabel";
        this.UndoLabel.PaddingBottom = 3;
        this.UndoLabel.PaddingLeft = 1;
        this.UndoLabel.Text = "tai";
        // 
        // UndoButton
        // 
        this.UndoButton.Image = ((System.Drawing.Image)(resources.GetObject("UndoButton.Image")));
        this.UndoButton.Name = "UndoButton";
        this.UndoButton.PaddingBottom = 3;
        this.UndoButton.PaddingLeft = 3;
        this.UndoButton.PaddingRight = 3;
        this.UndoButton.Text = "Peruuta";
        this.UndoButton.Click += new System.EventHandler(this.UndoButton_Click);
        this.UndoButton.MouseEnter += new System.EventHandler(this.Button_MouseEnter);
        this.UndoButton.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
        // 
        // EndLabel
        // 
        this.EndLabel.Name = "EndLabel";
        this.EndLabel.PaddingBottom = 3;
        this.EndLabel.PaddingLeft = 1;
        this.EndLabel.Text = ":";
        // 
        // TextContainer
        // 
        this.TextContainer.AllowItemResize = true;
        this.TextContainer.Control = this.TextPanel;
        this.TextContainer.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
        this.TextContainer.Name = "TextContainer";
        this.TextContainer.Stretch = true;
        // 
        // Separator
        // 
        this.Separator.Name = "Separator";
        this.Separator.Width = 3;
        // 
        // EscButton
        // 
        this.EscButton.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
        this.EscButton.Image = ((System.Drawing.Image)(resources.GetObject("EscButton.Image")));
        this.EscButton.ImagePaddingHorizontal = 11;
        this.EscButton.ImagePaddingVertical = 11;
        this.EscButton.Name = "EscButton";
        this.EscButton.Click += new System.EventHandler(this.EscButton_Click);
        // 
        // CommandControlContainer
        // 
        this.CommandControlContainer.AllowItemResize = true;
        this.CommandControlContainer.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
        this.CommandControlContainer.Name = "CommandControlContainer";
        this.CommandControlContainer.Stretch = true;
        // 
        // CommandBar
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.BackColor = System.Drawing.Color.FromArgb(241, 241, 241);
        this.Controls.Add(this.Bar);
        this.Font = new System.Drawing.Font("Segoe UI", 9F);
        this.Margin = new System.Windows.Forms.Padding(0);
        this.Name = "CommandBar";
        this.Padding = new System.Windows.Forms.Padding(7, 3, 5, 3);
        this.Size = new System.Drawing.Size(640, 39);
        ((System.ComponentModel.ISupportInitialize)(this.Bar)).EndInit();
        this.Bar.ResumeLayout(false);
        this.TextPanel.ResumeLayout(false);
        this.TextPanel.PerformLayout();
        this.ResumeLayout(false);
}
#endregion
}
}
