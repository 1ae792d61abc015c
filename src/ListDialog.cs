/*
 * Shows a modal dialog that renders a calculation list as RTF in a read-only rich text box, and
 * lets the user print it, save it, send it to a spreadsheet or insert it into the drawing.
 * InternalExecute builds the dialog, checks the current selection and drawing, syncs the toggle
 * buttons through MenuUpdate and fills the text through ListUpdate before showing it. Every toggle
 * click repeats that MenuUpdate-then-ListUpdate pair, because the list reads the buttons' checked
 * states. Each output path (print, save, spreadsheet and insert) reads from the same ListText
 * control.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdObjects;

namespace mm
{
    /// <summary>
    /// Calculation list dialog.
    /// </summary>
    internal class ListDialog : Form
    {
        /// <summary>
        /// Set only when the dialog is opened for a CalcCommands instance; null otherwise.
        /// </summary>
        private CalcCommands calc;
        MasterForm master;
        /// <summary>
        /// True when the drawing had a non-empty selection at open time; it decides whether the
        /// selected-only scope can be chosen.
        /// </summary>
        private bool selection;
        private bool calcall;
        /// <summary>
        /// Read by MenuUpdate to enable the point buttons when the whole drawing is listed; the
        /// sel-prefixed fields play the same role for the selected scope.
        /// </summary>
        private bool plan;
        private bool selplan;
        private bool selrelative;
        private bool control;
        private bool selcontrol;
        /// <summary>
        /// The initializer is overwritten in InternalExecute from whether a CalcCommands was
        /// passed.
        /// </summary>
        private bool iscalc = true;
        /// <summary>
        /// Set by the insert button; it is checked after ShowDialog returns to decide whether the
        /// list is turned into a drawing block.
        /// </summary>
        private bool info;

        /// <summary>
        /// One entry per list column, in column order, passed with the table to
        /// InfoDialog.InsertInfoBlock.
        /// </summary>
        private sbyte[] hjust;
        private string title;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ListDialog()
        {
            InitializeComponent();
        }

        #region Private

        private void ListForm_Load(object sender, EventArgs e)
        {
            // Sends message 1226 with both parameters set to 1 to the text box on load, when its
            // window handle exists.
            NativeMethods.SendMessage(ListText.Handle, 1226,
                                      new IntPtr(1), new IntPtr(1));
        }

        #endregion

        #region Fileds

        /// <summary>
        /// Static, so print progress lives on the class rather than the instance: each PrintPage
        /// resumes from this character index and EndPrint resets it to zero.
        /// </summary>
        private static IntPtr printpos = IntPtr.Zero;

        #endregion

        #region Public

        /// <summary>
        /// Executes calculation list dialog.
        /// </summary>
        /// <param name="calc"><see cref="CalcCommands"/>.</param>
        /// <returns><see langword="true"/>, if OK, otherwise <see langword="false"/>.</returns>
        public static bool Execute(CalcCommands calc)
        {
            return InternalExecute(calc);
        }

        /// <summary>
        /// The argument is typed as object and cast twice: as CalcCommands for the list data and as
        /// Commands for the owning MasterForm.
        /// </summary>
        private static bool InternalExecute(object master)
        {
            bool result = false;
            ListDialog d = new ListDialog();
            d.calc = master as CalcCommands;
            d.master = (master as Commands).Master;
            d.iscalc = d.calc != null;
            if (d.iscalc)
            {
                d.PointPlan.Visible = false;
                d.PointControl.Visible = false;
                d.PointRelative.Visible = false;
                vdSelection select = d.master.Selection;
                // selection only enables the scope button; the list itself is filtered later by
                // ListSelected.Checked.
                d.selection = select.Count != 0;
                vdEntities entities = d.master.Document.ActiveLayOut.Entities;
                // The scan stops at the first entity that is not deleted and carries an MM_CLC
                // extended property.
                for (int i = 0; i < entities.Count; i += 1)
                {
                    vdPrimary entity = entities[i];
                    if (!entity.Deleted
                        && ((object)entity.XProperties.FindName("MM_CLC") != null))
                    {
                        d.calcall = true;
                        break;
                    }
                }
                d.CalcGroup.Checked = true;
            }
            d.ListSelected.Enabled = d.selection;
            // With a selection the dialog opens on the selected scope; without one the scope
            // button is disabled and unchecked, so MenuUpdate checks ListAll.
            d.ListSelected.Checked = d.ListSelected.Enabled;
            // MenuUpdate must run before ListUpdate, because ListUpdate reads ListSelected and
            // CalcGroup to build the list.
            d.MenuUpdate();
            d.ListUpdate();
            result = d.ShowDialog(d.master) == DialogResult.OK;
            if (d.info)
            {
                string[] line = d.ListText.Text.Split('\n');
                int j = line[1].Split('\t').Length;
                string[,] data = new string[line.Length - 1, j];
                for (int i = 1; i < line.Length; i += 1)
                {
                    string[] value = new string[j];
                    // Blank lines, such as the separators written in detail mode, become rows of
                    // empty strings so the table keeps one row per text line.
                    if (line[i] == "")
                    {
                        for (int k = 0; k < value.Length; k += 1)
                            value[k] = "";
                    }
                    else
                    {
                        value = line[i].Split('\t');
                    }
                    for (int k = 0; k < j; k += 1)
                        data[i - 1, k] = value[k];
                }
                InfoDialog.InsertInfoBlock(d.master.Document, d.title, data, d.hjust);
            }
            // Dispose runs only after the insert path has read ListText, since that data lives in
            // the control.
            d.Dispose();
            return result;
        }

        /// <summary>
        /// Keeps each pair of toggle buttons mutually exclusive and, for point lists, moves the
        /// check off any button that has just become disabled.
        /// </summary>
        private void MenuUpdate()
        {
            ListAll.Checked = !ListSelected.Checked;
            if (iscalc)
            {
                CalcDetail.Checked = !CalcGroup.Checked;
            }
            else
            {
                if (ListSelected.Checked)
                {
                    PointPlan.Enabled = selplan;
                    PointControl.Enabled = selcontrol;
                    PointRelative.Enabled = selrelative;
                }
                else
                {
                    PointPlan.Enabled = plan;
                    PointControl.Enabled = control;
                    PointRelative.Enabled = false;
                }
                // These fallbacks run in order, so a fallback that checks a button is not
                // re-tested against an earlier rule.
                if (PointPlan.Checked && !PointPlan.Enabled)
                {
                    PointPlan.Checked = false;
                    PointControl.Checked = true;
                }
                if (PointControl.Checked && !PointControl.Enabled)
                {
                    PointControl.Checked = false;
                    PointPlan.Checked = true;
                }
                if (PointRelative.Checked && !PointRelative.Enabled)
                {
                    PointRelative.Checked = false;
                    PointPlan.Checked = true;
                }
            }
        }

        private void ListUpdate()
        {
            vdDocument document = master.Document;
            // The document starts as an open RTF group and is closed after the rows are added.
            // When no CalcCommands was given, the control receives an empty document.
            string sheet = @"{\rtf\ansi";
            if (iscalc)
            {
                CalcCommands.Calculation[] list;
                // list[0] is not a data row: its Name is spliced raw into the RTF right after the
                // header, before the title line, and the rows start at index 1.
                CalcCommands.ReadList(master, ListSelected.Checked, CalcGroup.Checked, out list);
                sheet += list[0].Name;
                // The title line uses one right tab at 8931 twips, and the column header sets six
                // right-aligned tab stops. Each row then emits six tab-separated numbers after the
                // name.
                sheet += @"\tqr\tx8931\b LASKENTALISTA\b0\tab " + RtfEscape(master.Text) + @"\par"
                         + @"\pard\tqr\tx3261\tqr\tx4395\tqr\tx5529\tqr\tx6663\tqr\tx7797\tqr\tx8931"
                         + @"\b Nimi\tab Kpl\tab Pit.\tab Ala\tab Kork.\tab Seinä\tab Tilav.\b0\par ";
                hjust = new sbyte[] {-1, 1, 1, 1, 1, 1, 1};
                title = "LASKENTALISTA";
                for (int i = 1; i < list.Length; i += 1)
                {
                    // In detail mode, entries with a null Name become empty paragraphs; in group
                    // mode they are dropped.
                    if (!CalcGroup.Checked && list[i].Name == null)
                    {
                        sheet += @"\par ";
                    }
                    else if (list[i].Name != null)
                    {
                        // \cf selects the entry's colour from the colour table and \cf0 restores
                        // the default, so only the name is coloured. Names are escaped, while
                        // formatted numbers are inserted as is.
                        sheet += @"\cf" + list[i].Color + " " + RtfEscape(list[i].Name)
                                 + @"\cf0\tab " + Utility.NumberFormat(master, list[i].Pcs, Utility.NumberUnit.Pcs)
                                 + @"\tab " + Utility.NumberFormat(master, list[i].Length, Utility.NumberUnit.m)
                                 + @"\tab " + Utility.NumberFormat(master, list[i].Area, Utility.NumberUnit.m2)
                                 + @"\tab " + Utility.NumberFormat(master, list[i].Height, Utility.NumberUnit.m)
                                 + @"\tab " + Utility.NumberFormat(master, list[i].Wall, Utility.NumberUnit.m2)
                                 + @"\tab " + Utility.NumberFormat(master, list[i].Volume, Utility.NumberUnit.m3)
                                 + @"\par ";
                    }
                }
            }
            sheet += "}";
            ListText.Rtf = sheet;
        }

        private static string RtfEscape(string text)
        {
            // Backslashes are doubled first so that the backslashes added before braces are not
            // doubled again. Example: "a{b}" becomes "a\{b\}".
            return text.Replace(@"\", @"\\").Replace("{", @"\{").Replace("}", @"\}");
        }

        private void ListCalc_Click(object sender, EventArgs e)
        {
            // ToolButtons have AutoCheck off, so Checked changes only here. A click on the already
            // checked button does nothing, and any other click checks the sender and unchecks its
            // partner.
            if (!((ToolButton) sender).Checked)
            {
                CalcGroup.Checked = (sender == CalcGroup);
                CalcDetail.Checked = (sender == CalcDetail);
                MenuUpdate();
                ListUpdate();
            }
        }

        private void ListPoint_Click(object sender, EventArgs e)
        {
            if (!((ToolButton) sender).Checked)
            {
                PointPlan.Checked = (sender == PointPlan);
                PointControl.Checked = (sender == PointControl);
                PointRelative.Checked = (sender == PointRelative);
                MenuUpdate();
                ListUpdate();
            }
        }

        private void ListScope_Click(object sender, EventArgs e)
        {
            if (!((ToolButton) sender).Checked)
            {
                ListAll.Checked = (sender == ListAll);
                ListSelected.Checked = (sender == ListSelected);
                MenuUpdate();
                ListUpdate();
            }
        }

        private void ListSave_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "RTF -tiedosto (*.rtf)|*.rtf";
            dialog.FilterIndex = 1;
            dialog.Title = "Tallenna";
            if (dialog.ShowDialog() == DialogResult.OK)
                ListText.SaveFile(dialog.FileName);
            dialog.Dispose();
        }

        private void ListExcel_Click(object sender, EventArgs e)
        {
            try
            {
                // The RTF copy placed on the clipboard has every period replaced by a comma; the
                // cells below are filled from the plain text instead.
                Clipboard.SetDataObject(new DataObject(DataFormats.Rtf, ListText.Rtf.Replace('.', ',')));
                // The spreadsheet application is driven through late-bound COM reflection, so any
                // failure, including a missing application, ends in the catch block's message box.
                object excel = Activator.CreateInstance(Type.GetTypeFromProgID("Excel.Application"));
                excel.GetType().InvokeMember("Visible", BindingFlags.SetProperty, null, excel, new object[] {true});
                object books = excel.GetType().InvokeMember("Workbooks", BindingFlags.GetProperty, null, excel, null);
                object book = books.GetType().InvokeMember("Add", BindingFlags.InvokeMethod, null, books,
                                                           new object[] {Missing.Value});
                object cells = book.GetType().InvokeMember("Worksheets", BindingFlags.GetProperty, null, book,
                                                           new object[] {1});

                string[] row = ListText.Text.Split('\n');
                int rowindex = 0;
                foreach (string value in row)
                {
                    string[] col = value.Split('\t');
                    int colindex = 0;
                    rowindex += 1;
                    foreach (string item in col)
                    {
                        // Rows and columns are 1-based: colindex is pre-incremented inside the
                        // argument list, and each tab-separated item goes into its own cell.
                        object cell = cells.GetType().InvokeMember("Cells", BindingFlags.GetProperty, null, cells,
                                                                   new object[] {rowindex, colindex += 1});
                        cell.GetType().InvokeMember("Value", BindingFlags.SetProperty, null, cell, new object[] {item});
                    }
                }
            }
            catch
            {
                MessageBox.Show(master, "Microsoft Excel ei vastaa.");
            }
        }

        private void ListInsert_Click(object sender, EventArgs e)
        {
            info = true;
            // Close on a modal form yields DialogResult.Cancel, so Execute returns false even
            // though the list is inserted after the dialog closes.
            Close();
        }

        private void ListPrint_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.PrintDialog dialog = new System.Windows.Forms.PrintDialog();
            dialog.AllowPrintToFile = false;
            dialog.AllowCurrentPage = false;
            dialog.AllowSomePages = false;
            dialog.ShowHelp = false;
            dialog.PrintToFile = false;
            dialog.UseEXDialog = true;
            // The dialog starts from the document's current printer settings, which are written
            // back only on OK before Print raises PrintPage for each page.
            dialog.PrinterSettings = ListPrinting.PrinterSettings;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                ListPrinting.PrinterSettings = dialog.PrinterSettings;
                ListPrinting.Print();
            }
            dialog.Dispose();
        }

        /// <summary>
        /// Renders one page of the rich text through EM_FORMATRANGE, starting at printpos and
        /// ending at the text length.
        /// </summary>
        private void ListPrinting_PrintPage(object sender, PrintPageEventArgs e)
        {
            NativeMethods.CHARRANGE cr;
            cr.cpMin = printpos.ToInt32();
            cr.cpMax = ListText.TextLength;
            NativeMethods.RECT rc;
            // Page bounds are in hundredths of an inch and EM_FORMATRANGE expects twips (1440 per
            // inch). For example, a top margin of 100 becomes 100*1440/100 = 1440 twips.
            rc.top = (int) ((float) e.MarginBounds.Top*1440/100);
            rc.bottom = (int) ((float) e.MarginBounds.Bottom*1440/100);
            rc.left = (int) ((float) e.MarginBounds.Left*1440/100);
            rc.right = (int) ((float) e.MarginBounds.Right*1440/100);
            NativeMethods.RECT rcPage;
            rcPage.top = (int) ((float) e.PageBounds.Top*1440/100);
            rcPage.bottom = (int) ((float) e.PageBounds.Bottom*1440/100);
            rcPage.left = (int) ((float) e.PageBounds.Left*1440/100);
            rcPage.right = (int) ((float) e.PageBounds.Right*1440/100);
            // The Graphics object cannot be used between GetHdc and ReleaseHdc; the native call is
            // made entirely inside that window.
            IntPtr hdc = e.Graphics.GetHdc();
            NativeMethods.FORMATRANGE fr;
            fr.chrg = cr;
            fr.hdc = hdc;
            fr.hdcTarget = hdc;
            fr.rc = rc;
            fr.rcPage = rcPage;
            // The struct is copied into unmanaged memory because the message takes a pointer, and
            // it is freed right after the call.
            IntPtr lparam = Marshal.AllocCoTaskMem(Marshal.SizeOf(fr));
            Marshal.StructureToPtr(fr, lparam, false);
            // With wParam 1 the control draws the range and returns the index of the first
            // character that did not fit; that index becomes the start of the next page.
            printpos = NativeMethods.SendMessage(ListText.Handle, NativeMethods.EM_FORMATRANGE, new IntPtr(1), lparam);
            Marshal.FreeCoTaskMem(lparam);
            e.Graphics.ReleaseHdc(hdc);
            e.HasMorePages = printpos.ToInt32() < ListText.TextLength;
        }

        private void ListPrinting_EndPrint(object sender, PrintEventArgs e)
        {
            printpos = IntPtr.Zero;
            // A final EM_FORMATRANGE with both arguments zero releases the control's cached
            // formatting information once printing ends.
            NativeMethods.SendMessage(ListText.Handle, NativeMethods.EM_FORMATRANGE, new IntPtr(0), new IntPtr(0));
        }

        #endregion

        #region Windows

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private System.Windows.Forms.Button CloseButton;
        private System.ComponentModel.IContainer components;
        private System.Drawing.Printing.PrintDocument ListPrinting;

        private System.Windows.Forms.RichTextBox ListText;
        private ToolButton ListPrint;
        private ToolButton ListSave;
        private ToolButton ListExcel;
        private ToolButton ListInsert;
        private ToolButton ListAll;
        private ToolButton ListSelected;
        private ToolButton CalcGroup;
        private ToolButton CalcDetail;
        private ToolButton PointPlan;
        private ToolButton PointControl;
        private ToolButton PointRelative;
        private System.Windows.Forms.TableLayoutPanel BottomPanel;
        private System.Windows.Forms.TableLayoutPanel TopPanel;

        /// <summary>
        /// CalcGroup and PointPlan share column 4, and CalcDetail and PointControl share column 6.
        /// InternalExecute hides the point buttons for calculation lists.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.Panel ListPanel;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ListDialog));
            this.ListText = new System.Windows.Forms.RichTextBox();
            this.CloseButton = new System.Windows.Forms.Button();
            this.ListPrinting = new System.Drawing.Printing.PrintDocument();
            this.CalcGroup = new mm.ToolButton();
            this.PointRelative = new mm.ToolButton();
            this.CalcDetail = new mm.ToolButton();
            this.PointPlan = new mm.ToolButton();
            this.ListInsert = new mm.ToolButton();
            this.ListExcel = new mm.ToolButton();
            this.PointControl = new mm.ToolButton();
            this.ListSelected = new mm.ToolButton();
            this.ListSave = new mm.ToolButton();
            this.ListAll = new mm.ToolButton();
            this.ListPrint = new mm.ToolButton();
            this.BottomPanel = new System.Windows.Forms.TableLayoutPanel();
            this.TopPanel = new System.Windows.Forms.TableLayoutPanel();
            ListPanel = new System.Windows.Forms.Panel();
            ListPanel.SuspendLayout();
            this.BottomPanel.SuspendLayout();
            this.TopPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // ListPanel
            // 
            ListPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            ListPanel.Controls.Add(this.ListText);
            ListPanel.Location = new System.Drawing.Point(16, 47);
            ListPanel.Name = "ListPanel";
            ListPanel.Size = new System.Drawing.Size(616, 354);
            ListPanel.TabIndex = 6;
            // 
            // ListText
            // 
            this.ListText.BackColor = System.Drawing.SystemColors.Window;
            this.ListText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ListText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ListText.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ListText.Location = new System.Drawing.Point(0, 0);
            this.ListText.Margin = new System.Windows.Forms.Padding(16);
            this.ListText.Name = "ListText";
            this.ListText.ReadOnly = true;
            this.ListText.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedVertical;
            this.ListText.Size = new System.Drawing.Size(614, 352);
            this.ListText.TabIndex = 5;
            this.ListText.Text = "";
            this.ListText.WordWrap = false;
            // 
            // CloseButton
            // 
            this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.CloseButton.Location = new System.Drawing.Point(555, 416);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(78, 25);
            this.CloseButton.TabIndex = 1;
            this.CloseButton.Text = "Sulje";
            this.CloseButton.UseVisualStyleBackColor = true;
            // 
            // ListPrinting
            // 
            this.ListPrinting.DocumentName = "";
            this.ListPrinting.EndPrint += new System.Drawing.Printing.PrintEventHandler(this.ListPrinting_EndPrint);
            this.ListPrinting.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.ListPrinting_PrintPage);
            // 
            // CalcGroup
            // 
            this.CalcGroup.Appearance = System.Windows.Forms.Appearance.Button;
            this.CalcGroup.AutoCheck = false;
            this.CalcGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CalcGroup.FlatAppearance.BorderSize = 0;
            this.CalcGroup.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.CalcGroup.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.CalcGroup.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.CalcGroup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CalcGroup.Image = ((System.Drawing.Image)(resources.GetObject("CalcGroup.Image")));
            this.CalcGroup.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.CalcGroup.Location = new System.Drawing.Point(149, 0);
            this.CalcGroup.Margin = new System.Windows.Forms.Padding(0);
            this.CalcGroup.Name = "CalcGroup";
            this.CalcGroup.Size = new System.Drawing.Size(71, 23);
            this.CalcGroup.TabIndex = 116;
            this.CalcGroup.TabStop = false;
            this.CalcGroup.Text = "      Tasot";
            this.CalcGroup.UseVisualStyleBackColor = true;
            this.CalcGroup.Click += new System.EventHandler(this.ListCalc_Click);
            // 
            // PointRelative
            // 
            this.PointRelative.Appearance = System.Windows.Forms.Appearance.Button;
            this.PointRelative.AutoCheck = false;
            this.PointRelative.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PointRelative.FlatAppearance.BorderSize = 0;
            this.PointRelative.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.PointRelative.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.PointRelative.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.PointRelative.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.PointRelative.Image = ((System.Drawing.Image)(resources.GetObject("PointRelative.Image")));
            this.PointRelative.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.PointRelative.Location = new System.Drawing.Point(321, 0);
            this.PointRelative.Margin = new System.Windows.Forms.Padding(0);
            this.PointRelative.Name = "PointRelative";
            this.PointRelative.Size = new System.Drawing.Size(101, 23);
            this.PointRelative.TabIndex = 120;
            this.PointRelative.TabStop = false;
            this.PointRelative.Text = "      Suhteellinen";
            this.PointRelative.UseVisualStyleBackColor = true;
            this.PointRelative.Click += new System.EventHandler(this.ListPoint_Click);
            // 
            // CalcDetail
            // 
            this.CalcDetail.Appearance = System.Windows.Forms.Appearance.Button;
            this.CalcDetail.AutoCheck = false;
            this.CalcDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CalcDetail.FlatAppearance.BorderSize = 0;
            this.CalcDetail.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.CalcDetail.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.CalcDetail.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.CalcDetail.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CalcDetail.Image = ((System.Drawing.Image)(resources.GetObject("CalcDetail.Image")));
            this.CalcDetail.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.CalcDetail.Location = new System.Drawing.Point(223, 0);
            this.CalcDetail.Margin = new System.Windows.Forms.Padding(0);
            this.CalcDetail.Name = "CalcDetail";
            this.CalcDetail.Size = new System.Drawing.Size(95, 23);
            this.CalcDetail.TabIndex = 117;
            this.CalcDetail.TabStop = false;
            this.CalcDetail.Text = "      Kappaleet";
            this.CalcDetail.UseVisualStyleBackColor = true;
            this.CalcDetail.Click += new System.EventHandler(this.ListCalc_Click);
            // 
            // PointPlan
            // 
            this.PointPlan.Appearance = System.Windows.Forms.Appearance.Button;
            this.PointPlan.AutoCheck = false;
            this.PointPlan.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PointPlan.FlatAppearance.BorderSize = 0;
            this.PointPlan.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.PointPlan.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.PointPlan.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.PointPlan.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.PointPlan.Image = ((System.Drawing.Image)(resources.GetObject("PointPlan.Image")));
            this.PointPlan.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.PointPlan.Location = new System.Drawing.Point(220, 0);
            this.PointPlan.Margin = new System.Windows.Forms.Padding(0);
            this.PointPlan.Name = "PointPlan";
            this.PointPlan.Size = new System.Drawing.Size(3, 23);
            this.PointPlan.TabIndex = 118;
            this.PointPlan.TabStop = false;
            this.PointPlan.Text = "      Pisteet";
            this.PointPlan.UseVisualStyleBackColor = true;
            this.PointPlan.Click += new System.EventHandler(this.ListPoint_Click);
            // 
            // ListInsert
            // 
            this.ListInsert.Appearance = System.Windows.Forms.Appearance.Button;
            this.ListInsert.AutoCheck = false;
            this.ListInsert.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ListInsert.FlatAppearance.BorderSize = 0;
            this.ListInsert.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.ListInsert.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.ListInsert.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.ListInsert.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ListInsert.Image = ((System.Drawing.Image)(resources.GetObject("ListInsert.Image")));
            this.ListInsert.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ListInsert.Location = new System.Drawing.Point(265, 0);
            this.ListInsert.Margin = new System.Windows.Forms.Padding(0);
            this.ListInsert.Name = "ListInsert";
            this.ListInsert.Size = new System.Drawing.Size(82, 23);
            this.ListInsert.TabIndex = 113;
            this.ListInsert.TabStop = false;
            this.ListInsert.Text = "Merkintä";
            this.ListInsert.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ListInsert.UseVisualStyleBackColor = true;
            this.ListInsert.Click += new System.EventHandler(this.ListInsert_Click);
            // 
            // ListExcel
            // 
            this.ListExcel.Appearance = System.Windows.Forms.Appearance.Button;
            this.ListExcel.AutoCheck = false;
            this.ListExcel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ListExcel.FlatAppearance.BorderSize = 0;
            this.ListExcel.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.ListExcel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.ListExcel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.ListExcel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ListExcel.Image = ((System.Drawing.Image)(resources.GetObject("ListExcel.Image")));
            this.ListExcel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ListExcel.Location = new System.Drawing.Point(187, 0);
            this.ListExcel.Margin = new System.Windows.Forms.Padding(0);
            this.ListExcel.Name = "ListExcel";
            this.ListExcel.Size = new System.Drawing.Size(75, 23);
            this.ListExcel.TabIndex = 113;
            this.ListExcel.TabStop = false;
            this.ListExcel.Text = "Excel ...";
            this.ListExcel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ListExcel.UseVisualStyleBackColor = true;
            this.ListExcel.Click += new System.EventHandler(this.ListExcel_Click);
            // 
            // PointControl
            // 
            this.PointControl.Appearance = System.Windows.Forms.Appearance.Button;
            this.PointControl.AutoCheck = false;
            this.PointControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PointControl.FlatAppearance.BorderSize = 0;
            this.PointControl.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.PointControl.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.PointControl.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.PointControl.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.PointControl.Image = ((System.Drawing.Image)(resources.GetObject("PointControl.Image")));
            this.PointControl.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.PointControl.Location = new System.Drawing.Point(318, 0);
            this.PointControl.Margin = new System.Windows.Forms.Padding(0);
            this.PointControl.Name = "PointControl";
            this.PointControl.Size = new System.Drawing.Size(3, 23);
            this.PointControl.TabIndex = 119;
            this.PointControl.TabStop = false;
            this.PointControl.Text = "      Tarkkeet";
            this.PointControl.UseVisualStyleBackColor = true;
            this.PointControl.Click += new System.EventHandler(this.ListPoint_Click);
            // 
            // ListSelected
            // 
            this.ListSelected.Appearance = System.Windows.Forms.Appearance.Button;
            this.ListSelected.AutoCheck = false;
            this.ListSelected.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ListSelected.FlatAppearance.BorderSize = 0;
            this.ListSelected.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.ListSelected.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.ListSelected.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.ListSelected.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ListSelected.Image = ((System.Drawing.Image)(resources.GetObject("ListSelected.Image")));
            this.ListSelected.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ListSelected.Location = new System.Drawing.Point(71, 0);
            this.ListSelected.Margin = new System.Windows.Forms.Padding(0);
            this.ListSelected.Name = "ListSelected";
            this.ListSelected.Size = new System.Drawing.Size(75, 23);
            this.ListSelected.TabIndex = 115;
            this.ListSelected.TabStop = false;
            this.ListSelected.Text = "      Valitut";
            this.ListSelected.UseVisualStyleBackColor = true;
            this.ListSelected.Click += new System.EventHandler(this.ListScope_Click);
            // 
            // ListSave
            // 
            this.ListSave.Appearance = System.Windows.Forms.Appearance.Button;
            this.ListSave.AutoCheck = false;
            this.ListSave.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ListSave.FlatAppearance.BorderSize = 0;
            this.ListSave.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.ListSave.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.ListSave.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.ListSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ListSave.Image = ((System.Drawing.Image)(resources.GetObject("ListSave.Image")));
            this.ListSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ListSave.Location = new System.Drawing.Point(92, 0);
            this.ListSave.Margin = new System.Windows.Forms.Padding(0);
            this.ListSave.Name = "ListSave";
            this.ListSave.Size = new System.Drawing.Size(92, 23);
            this.ListSave.TabIndex = 113;
            this.ListSave.TabStop = false;
            this.ListSave.Text = "Tallenna ...";
            this.ListSave.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ListSave.UseVisualStyleBackColor = true;
            this.ListSave.Click += new System.EventHandler(this.ListSave_Click);
            // 
            // ListAll
            // 
            this.ListAll.Appearance = System.Windows.Forms.Appearance.Button;
            this.ListAll.AutoCheck = false;
            this.ListAll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ListAll.FlatAppearance.BorderSize = 0;
            this.ListAll.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.ListAll.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.ListAll.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.ListAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ListAll.Image = ((System.Drawing.Image)(resources.GetObject("ListAll.Image")));
            this.ListAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ListAll.Location = new System.Drawing.Point(0, 0);
            this.ListAll.Margin = new System.Windows.Forms.Padding(0);
            this.ListAll.Name = "ListAll";
            this.ListAll.Size = new System.Drawing.Size(68, 23);
            this.ListAll.TabIndex = 114;
            this.ListAll.TabStop = false;
            this.ListAll.Text = "      Kaikki";
            this.ListAll.UseVisualStyleBackColor = true;
            this.ListAll.Click += new System.EventHandler(this.ListScope_Click);
            // 
            // ListPrint
            // 
            this.ListPrint.Appearance = System.Windows.Forms.Appearance.Button;
            this.ListPrint.AutoCheck = false;
            this.ListPrint.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ListPrint.FlatAppearance.BorderSize = 0;
            this.ListPrint.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.ListPrint.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.ListPrint.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.ListPrint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ListPrint.Image = ((System.Drawing.Image)(resources.GetObject("ListPrint.Image")));
            this.ListPrint.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ListPrint.Location = new System.Drawing.Point(0, 0);
            this.ListPrint.Margin = new System.Windows.Forms.Padding(0);
            this.ListPrint.Name = "ListPrint";
            this.ListPrint.Size = new System.Drawing.Size(89, 23);
            this.ListPrint.TabIndex = 113;
            this.ListPrint.TabStop = false;
            this.ListPrint.Text = "Tulosta ...";
            this.ListPrint.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ListPrint.UseVisualStyleBackColor = true;
            this.ListPrint.Click += new System.EventHandler(this.ListPrint_Click);
            // 
            // BottomPanel
            // 
            this.BottomPanel.ColumnCount = 8;
            this.BottomPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 89F));
            this.BottomPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.BottomPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 92F));
            this.BottomPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.BottomPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 75F));
            this.BottomPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.BottomPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 82F));
            this.BottomPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.BottomPanel.Controls.Add(this.ListPrint, 0, 0);
            this.BottomPanel.Controls.Add(this.ListSave, 2, 0);
            this.BottomPanel.Controls.Add(this.ListExcel, 4, 0);
            this.BottomPanel.Controls.Add(this.ListInsert, 6, 0);
            this.BottomPanel.Location = new System.Drawing.Point(16, 417);
            this.BottomPanel.Name = "BottomPanel";
            this.BottomPanel.RowCount = 2;
            this.BottomPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.BottomPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.BottomPanel.Size = new System.Drawing.Size(357, 29);
            this.BottomPanel.TabIndex = 121;
            // 
            // TopPanel
            // 
            this.TopPanel.ColumnCount = 10;
            this.TopPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 68F));
            this.TopPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.TopPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 75F));
            this.TopPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.TopPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 71F));
            this.TopPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.TopPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 95F));
            this.TopPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.TopPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 101F));
            this.TopPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.TopPanel.Controls.Add(this.ListAll, 0, 0);
            this.TopPanel.Controls.Add(this.ListSelected, 2, 0);
            this.TopPanel.Controls.Add(this.PointControl, 6, 0);
            this.TopPanel.Controls.Add(this.PointPlan, 4, 0);
            this.TopPanel.Controls.Add(this.PointRelative, 8, 0);
            this.TopPanel.Controls.Add(this.CalcGroup, 4, 0);
            this.TopPanel.Controls.Add(this.CalcDetail, 6, 0);
            this.TopPanel.Location = new System.Drawing.Point(16, 16);
            this.TopPanel.Name = "TopPanel";
            this.TopPanel.RowCount = 2;
            this.TopPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.TopPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.TopPanel.Size = new System.Drawing.Size(466, 28);
            this.TopPanel.TabIndex = 122;
            // 
            // ListDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.CloseButton;
            this.ClientSize = new System.Drawing.Size(648, 456);
            this.Controls.Add(this.TopPanel);
            this.Controls.Add(this.BottomPanel);
            this.Controls.Add(ListPanel);
            this.Controls.Add(this.CloseButton);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ListDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Lista";
            this.Load += new System.EventHandler(this.ListForm_Load);
            ListPanel.ResumeLayout(false);
            this.BottomPanel.ResumeLayout(false);
            this.TopPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
