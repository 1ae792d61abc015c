/*
 * Shows a modal dialog that lists the properties of one drawing figure and can stamp the chosen
 * rows into the drawing as a framed text block. The static Info method builds the dialog. It reads
 * layer, text, dimension, survey point, curve, block, face, polyface and IFC data from the figure
 * and calls Add once for each row. It then runs Execute and disposes the form. Add grows a
 * four-column table one row at a time and moves the buttons and the form's height down to fit,
 * while the click handlers keep the add button's state in step with the row toggles. On confirm,
 * Execute collects the toggled rows into a two-column string array and passes it to
 * InsertInfoBlock, which lays the strings out in a new block inside one undo group; the IFC button
 * instead forwards the stored IFC id to the main form's IFC list command.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VectorDraw;
using VectorDraw.Actions;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Serialize;
using Xbim.Ifc4.Interfaces;

namespace mm
{
    // Tietolaatikko käyttäjälle

    internal class InfoDialog : Form
    {
        /// <summary>
        /// Set by Info only when the figure carries an MMIFC_ID property; Execute hands it to the
        /// main form when the IFC button closes the dialog.
        /// </summary>
        private string ifcid;                   // Tunnus IFC-tiedostosta, IFC-tietojen avaamista varten
        /// <summary>
        /// Document that the confirmed rows are inserted into; Info takes it from the figure.
        /// </summary>
        private vdDocument doc;                 // Dokumentti

        // Yleiset
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Four absolute columns: toggle button (23 px), title label (150), spacer (12) and value
        /// box (173). The height of row 0 is the height every normal row copies.
        /// </summary>
        private TableLayoutPanel InfoTable;
        private Button CloseButton;
        private Button AddButton;
        private Label Header;
        private ToolButton VisibleAll;
        private ToolButton VisibleInvert;
        private TableLayoutPanel VisiblePanel;
        /// <summary>
        /// Its DialogResult is Yes, and that result is what makes Execute open the IFC list instead
        /// of inserting a block.
        /// </summary>
        private Button IfcButton;
        /// <summary>
        /// The designer creates the table with one row already, so the first Add fills that row
        /// instead of appending one; Add clears this flag at the end of its first call.
        /// </summary>
        private bool first = true;              // Ensimmäistä riviä ei ole vielä tehty

        public InfoDialog(vdDocument document, string title)
        {
            // Builds the controls first, because every later line touches them.
            InitializeComponent();
            doc = document;
            this.Text = title;

            // Hidden by default; Info shows it again only when the figure has an IFC id and a
            // model is loaded.
            IfcButton.Visible = false;
        }

        // Suorita tietolaatikko

        public bool Execute(MasterForm master)
        {
            // Päivitä merkintäpainikkeen tila
            Visible_MouseClick(null, null);
            
            // Näytetään laatikko
            DialogResult result = ShowDialog(master);

            // Merkintä kuvaan
            if (result == DialogResult.OK)
            {
                // Valittujen rivien määrä
                int num = 0;
                // Rows whose first cell holds no toggle (value-only continuation lines and spacer
                // rows) keep the previous row's value in check, so they follow the toggle above
                // them; rows before any toggle count as unchecked. Example: a three-line text
                // gives one titled row and two continuation rows, so checking the titled row
                // selects all three.
                bool check = false;

                // This first pass only counts the selected rows so the result array can be sized
                // exactly; the second pass applies the same carry-over rule so that it fills
                // exactly that many entries.
                for (int row = 0; row < InfoTable.RowCount; row++)
                {
                    // Column 0 holds a toggle only on rows that were added with a title.
                    ToolButton button = InfoTable.GetControlFromPosition(0, row) as ToolButton;
                    if (button != null)
                    {
                        check = button.Checked;
                    }
                    if (check)
                    {
                        num = num + 1;
                    }
                }
                
                // Rivien sisältö
                string[,] data = new string[num, 2];

                int index = 0;

                // Second pass, with the same rule as the counting loop: a row without a button
                // reuses the last toggle state seen.
                for (int row = 0; row < InfoTable.RowCount; row++)
                {
                    ToolButton button = InfoTable.GetControlFromPosition(0, row) as ToolButton;
                    if (button != null)
                    {
                        check = button.Checked;
                    }
                    if (check)
                    {
                        // Column 1 holds the title label, whose text already ends in the colon
                        // added by Add. A missing label or value box gives an empty string.
                        Label label = InfoTable.GetControlFromPosition(1, row) as Label;
                        data[index, 0] = label != null ? label.Text : "";
                        // Column 3 is the value box; column 2 is only spacing.
                        TextBox box = InfoTable.GetControlFromPosition(3, row) as TextBox;
                        data[index, 1] = box != null ? box.Text : "";
                        index++;
                    }
                }

                // Muodosta tiedoista lohko, ja merkitse se kuvaan
                InsertInfoBlock(doc, null, data, new sbyte[] { 1, -1 });

                // True only on this path, after the rows have been passed on to be inserted as a
                // block.
                return true;
            }

            // Avataan IFC-tiedot
            else if (result == DialogResult.Yes)
            {
                // Välitetään IFC-tunniste avautuvaa laatikkoa varten
                master.IfcList.Tag = ifcid;
                // The IFC id reaches the menu command through the menu item's Tag. The Tag is set
                // just before the call and cleared right after, so later uses of the same item see
                // no old id.
                master.MenuCommand(master.IfcList);
                master.IfcList.Tag = null;

                return false;
            }

            // Closing with the Sulje button or Escape (CloseButton is the form's CancelButton)
            // ends here with nothing inserted.
            return false;
        }

        // Lisää tietorivi

        public void Add(string title, string value, bool visible)
        {
            // A null title gives a row with no toggle and no label. A null title together with a
            // null value gives an empty 12-pixel spacer row.
            bool empty = (title == null);
            bool empty2 = (value == null && empty);

            // Rivien määrä

            if (!first)
            {
                // Every call after the first appends a row. Normal rows copy row 0's height, which
                // the designer sets to 24 px.
                InfoTable.RowCount++;
                InfoTable.RowStyles.Add(new RowStyle(SizeType.Absolute, empty2 ? 12 : InfoTable.RowStyles[0].Height));
            }

            // The row being filled is always the last one.
            int row = InfoTable.RowCount - 1;

            // Valintamerkki

            if (!empty)
            {
                ToolButton visibleBox = new ToolButton();
                // One pixel shorter than the row so the button fits inside it: 24 - 1 = 23.
                visibleBox.Size = new Size(23, (int)InfoTable.RowStyles[0].Height - 1);
                visibleBox.Dock = DockStyle.Top;
                visibleBox.Image = (visible ? Properties.Resources.Visible : Properties.Resources.VisibleNot);
                visibleBox.ImageAlign = ContentAlignment.MiddleCenter;
                visibleBox.Margin = new Padding(0, 0, 0, 0);
                visibleBox.Padding = new Padding(0, 0, 0, 0);
                // Clicks are handled by hand in Visible_MouseClick, which flips Checked and swaps
                // the image; setting Checked here only gives the starting state.
                visibleBox.MouseClick += Visible_MouseClick;
                visibleBox.Checked = visible;
                InfoTable.Controls.Add(visibleBox, 0, row);
            }

            // Otsikko

            if (!empty)
            {
                Label titleLabel = new Label();
                titleLabel.Margin = new Padding(0, 0, 0, 0);
                titleLabel.Padding = new Padding(0, 0, 0, 3);
                titleLabel.Size = new Size(155, 23);
                titleLabel.AutoSize = true;
                titleLabel.Dock = DockStyle.Fill;
                // This colon ends up in the inserted block's text, because Execute copies the
                // label text as it stands.
                titleLabel.Text = title + ":";
                titleLabel.TextAlign = ContentAlignment.MiddleRight;
                InfoTable.Controls.Add(titleLabel, 1, row);
            }

            // Arvo

            if (!empty2)
            {
                TextBox infoBox = new TextBox();
                infoBox.BorderStyle = BorderStyle.None;
                infoBox.Margin = new Padding(0, 3, 0, 3);
                infoBox.Padding = new Padding(0, 0, 0, 0);
                infoBox.Size = new Size(175, 23);
                infoBox.Dock = DockStyle.Fill;
                // A read-only, borderless box with the form's background colour, so the value
                // looks like a label but can still be selected.
                infoBox.ReadOnly = true;
                infoBox.BackColor = SystemColors.Control;
                infoBox.Text = value;
                infoBox.TabStop = false;
                InfoTable.Controls.Add(infoBox, 3, row);
            }

            // Taulu ja laatikko

            if (!first)
            {
                // Grows the table by the height of the row just added; the first row already fits
                // the designer's height. Example: after three normal rows the table is 24 + 24 +
                // 24 = 72 px.
                InfoTable.Height = InfoTable.Height + (int)InfoTable.RowStyles[row].Height;
            }

            // InfoTable.Top and Location.Y are the same value (16), so the buttons sit that far
            // below the table's bottom edge. With the starting 24-px table they land at 16 + 24 +
            // 16 = 56.
            AddButton.Top = InfoTable.Top + InfoTable.Height + InfoTable.Location.Y;
            CloseButton.Top = InfoTable.Top + InfoTable.Height + InfoTable.Location.Y;
            IfcButton.Top = InfoTable.Top + InfoTable.Height + InfoTable.Location.Y;
            VisiblePanel.Top = InfoTable.Top + InfoTable.Height + 1 + InfoTable.Location.Y;
            // Adds the non-client part (frame and caption, found as Height minus
            // ClientSize.Height) to the client height needed for the buttons plus the same 16-px
            // margin.
            this.Height = CloseButton.Bottom + InfoTable.Location.Y + (this.Height - this.ClientSize.Height);

            first = false;
        }

        // Rivin valintamerkin kytkeminen päälle ja pois

        private void Visible_MouseClick(object sender, MouseEventArgs e)
        {
            // Kytke rivi päälle tai pois
            if (sender != null)
            {
                // A null sender comes from Execute, which calls this only to set the add button's
                // state before the dialog opens.
                ToolButton tool = sender as ToolButton;
                tool.Checked = !tool.Checked;
                tool.Image = (!tool.Checked ? Properties.Resources.VisibleNot : Properties.Resources.Visible);
            }

            // Ainakin yhden rivin pitää olla valittuna
            bool hit = false;
            // Stops at the first checked toggle. With none checked, the add button is disabled.
            for (int row = 0; row < InfoTable.RowCount; row++)
            {
                ToolButton tool = InfoTable.GetControlFromPosition(0, row) as ToolButton;
                if (tool != null && tool.Checked)
                {
                    hit = true;
                    break;
                }
            }

            // Poista kelpaamattomat komennot
            AddButton.Enabled = hit;
        }

        // Kytke rivien valinnat kaikki päälle

        private void VisibleAll_Click(object sender, EventArgs e)
        {
            // Checks every toggle. Rows without a button follow their titled row through Execute's
            // carry-over rule.
            for (int row = 0; row < InfoTable.RowCount; row++)
            {
                ToolButton tool = InfoTable.GetControlFromPosition(0, row) as ToolButton;
                if (tool != null)
                {
                    tool.Checked = true;
                    tool.Image = Properties.Resources.Visible;
                }
            }
            AddButton.Enabled = true;
        }

        // Käännä rivien valinnat

        private void VisibleInvert_Click(object sender, EventArgs e)
        {
            // Records whether any toggle is checked after the flip. If all were checked before,
            // all become unchecked and the add button is disabled.
            bool all = false;
            for (int row = 0; row < InfoTable.RowCount; row++)
            {
                ToolButton tool = InfoTable.GetControlFromPosition(0, row) as ToolButton;
                if (tool != null)
                {
                    tool.Checked = !tool.Checked;
                    tool.Image = (!tool.Checked ? Properties.Resources.VisibleNot : Properties.Resources.Visible);
                    if (tool.Checked)
                    {
                        all = true;
                    }
                }
            }
            AddButton.Enabled = all;
        }

        // Tulosta kuvan kuvioiden määritelmän tiedot

        public static void Info(MasterForm master, vdFigure fig)
        {
            // Aseta tietolaatikon otsikko
            vdDocument doc = fig.Document;
            // The dialog title is the figure's type name. A contour polyline replaces it further
            // down.
            InfoDialog info = new InfoDialog(doc, Utility.EntityTypeName(fig));

            // IFC info
            bool ifc = (fig.XProperties.FindName("MMIFC_ID") != null);
            // The MMIFC_ID property marks figures that came from an IFC model. The ifc flag also
            // decides later which block and polyface rows are shown.
            if (ifc)
            {
                info.ifcid = Utility.PropertyGet(fig, "MMIFC_ID", "");
            }

            // Visualisoi IFC info painike jos IFC tiedot löytyvät
            info.IfcButton.Visible = (ifc && master.XBimModel != null);

            // Kuvataso
            info.Add("Kuvataso", fig.Layer.Name, false);

            // Ei-jäsennettävien tekstien määritelmät
            if (fig is vdText)
            {
                // Plain text is one row. MText is split further down because it can span several
                // lines.
                info.Add("Teksti", ((vdText)fig).TextString, false);
            }
            // Muuntele viittausteksti moniriviksi tekstiksi
            else if (fig is vdLeader)
            {
                // A leader is replaced by its attached MText so that the MText branch below lists
                // the leader's text. The layer row above was already taken from the leader itself.
                fig = ((vdLeader)fig).LeaderMText;
            }

            // Monirivinen teksti
            if (fig is vdMText)
            {
                // Each line becomes a row. Only the first carries the Teksti title and a toggle;
                // later lines are value-only rows that follow it when inserted. For example, a
                // text of "a" and "b" on separate lines gives two rows.
                string[] lines = ((vdMText)fig).TextString.Split(new char[] { '\n' });
                for (int line = 0; line < lines.Length; line++)
                {
                    info.Add(line == 0 ? "Teksti" : null, lines[line], false);
                }
            }

            // Mitta
            if (fig is vdDimension)
            {
                // Mittojen pituuden yksikkö
                vdDimension dim = (vdDimension)fig;
                // Three-point angular dimensions are shown in the document's angle unit, and every
                // other dimension type shows its measurement as a length in mm. The measurement is
                // treated as degrees and converted when the document uses grads: 90 * 400 / 360 =
                // 100.
                if (dim.dimType == VdConstDimType.dimAngular3P)
                {
                    // Aseta kulmayksikkö
                    string unit = (doc.aunits.UType == VectorDraw.Geometry.AUnits.AUnitType.Grads ? "gooni" : "aste");

                    // Muunna asteet gooneiksi
                    double angle = (doc.aunits.UType == VectorDraw.Geometry.AUnits.AUnitType.Grads ? dim.Measurement * 400 / 360 : dim.Measurement);
                  
                    // Määritellyn mitan kulman tiedot
                    info.Add("Kulma (" + unit + ")", Utility.NumberFormat(master, angle, Utility.NumberUnit.Scale), false);
                }
                else
                {
                    info.Add("Mitta (mm)", Utility.NumberFormat(master, dim.Measurement, Utility.NumberUnit.mm), false);
                }

                // Määritellyn mitan merkit
                info.Add("Teksti", dim.dimText, false);
            }

            // Maastomittauksen pistetietojen tiedot
            if (fig is vdPoint)
            {
                // Survey point codes come from optional extended properties. Each one found adds
                // its own row, already toggled on.
                vdXProperty xP = (fig as vdPoint).XProperties.FindName("MM_GTCD");
                if (xP != null) info.Add("GT-koodi", xP.PropValue.ToString(), true);
                xP = (fig as vdPoint).XProperties.FindName("MM_GTNR");
                if (xP != null) info.Add("GT-numero", xP.PropValue.ToString(), true);
                xP = (fig as vdPoint).XProperties.FindName("MM_PIHCD");
                if (xP != null) info.Add("PIH-koodi", xP.PropValue.ToString(), true);
                xP = (fig as vdPoint).XProperties.FindName("MM_PIHNR");
                if (xP != null) info.Add("PIH-numero", xP.PropValue.ToString(), true);
                xP = (fig as vdPoint).XProperties.FindName("MM_SBGCD");
                if (xP != null) info.Add("SBG Geo -koodi", xP.PropValue.ToString(), true);
                xP = (fig as vdPoint).XProperties.FindName("MM_SBGNR");
                if (xP != null) info.Add("SBG Geo -numero", xP.PropValue.ToString(), true);
            }

            // Pistepilven tiedot
            if (fig is vdPointCloud)
            {
                // Number of points in the cloud.
                info.Add("Pisteitä", (fig as vdPointCloud).Count.ToString(), true);
            }

            // Käppyrän tiedot (myös polyhatch)
            if (fig is vdCurve || fig is vdPolyhatch)
            {
                // Kappaleen tiedot
                double length, area, floor, height, innerArea, volume;
                // ReadItemInfo fills all six values at once using the master tolerance; the checks
                // below decide which of them are shown.
                CalcCommands.ReadItemInfo(fig, master.Settings.Tolerance, out length, out area, out floor, out height, out innerArea, out volume);
                                
                // Maastomallin otsikko
                bool terrainPolyline = false;
                if (fig is vdPolyline)
                {
                    // MM_TRICNTR marks a contour line of a terrain model. Such a line shows only
                    // its level, and the dialog title changes to match.
                    vdXProperty xP = (fig as vdPolyline).XProperties.FindName("MM_TRICNTR");
                    if (xP != null)
                    {
                        info.Text = "Korkeuskäyrä";
                        terrainPolyline = true;
                    } 
                }

                // Korkeustaso
                info.Add("Pohjataso (m)", Utility.NumberFormat(master, floor, Utility.NumberUnit.m), true);

                // Ei maastomallin tiedot
                if (!terrainPolyline)
                {
                    // Pintojen tiedot
                    info.Add("Korkeus (mm)", Utility.NumberFormat(master, height, Utility.NumberUnit.mm), true);
                    info.Add("Pituus (m)", Utility.NumberFormat(master, length, Utility.NumberUnit.m), true);
                    info.Add("Pinta-ala (m2)", Utility.NumberFormat(master, area, Utility.NumberUnit.m2), true);

                    // Seinämä ja tilavuus vain kun korkeus on annettu
                    if (height != 0)
                    {
                        // Wall area and volume appear only when the height is non-zero.
                        info.Add("Seinämä (m2)", Utility.NumberFormat(master, innerArea, Utility.NumberUnit.m2), true);
                        info.Add("Tilavuus (m3)", Utility.NumberFormat(master, volume, Utility.NumberUnit.m3), true);
                    }

                    // Ominaisuustunnisteet
                    if (fig is vdPolyline)
                    {
                        // Unlike points, polylines show only the code properties, not the number
                        // properties.
                        vdXProperty xP = (fig as vdPolyline).XProperties.FindName("MM_GTCD");
                        if (xP != null) info.Add("GT-koodi", xP.PropValue.ToString(), true);

                        xP = (fig as vdPolyline).XProperties.FindName("MM_PIHCD");
                        if (xP != null) info.Add("PIH-koodi", xP.PropValue.ToString(), true);

                        xP = (fig as vdPolyline).XProperties.FindName("MM_SBGCD");
                        if (xP != null) info.Add("SBG Geo -koodi", xP.PropValue.ToString(), true);
                    }
                }
            }

            // Lohko
            if (fig is vdInsert)
            {
                // Lohko
                vdInsert insert = (vdInsert)fig;
                // All the branches below use the insertion point. MM_PNT, MM_CTL and MM_PLN are
                // tested in that order, so only the first matching marker kind is listed. Marker
                // blocks label y as N and x as E.
                gPoint ins = insert.InsertionPoint;

                // Piste
                if (fig.XProperties.FindName("MM_PNT") != null)
                {
                    // Numero
                    vdAttrib attrib = insert.Attributes.FindTagName("MM_NR");
                    // Attributes are looked up by tag; a missing tag simply skips its row.
                    if (attrib != null) info.Add("Numero", attrib.ValueString, true);

                    // Koodi
                    attrib = insert.Attributes.FindTagName("MM_CD");
                    if (attrib != null) info.Add("Koodi", attrib.ValueString, true);

                    // N sijainti
                    info.Add("N-sijainti (m)", Utility.NumberFormat(master, ins.y, Utility.NumberUnit.m), true);

                    // E sijainti
                    info.Add("E-sijainti (m)", Utility.NumberFormat(master, ins.x, Utility.NumberUnit.m), true);

                    //Z sijainti
                    info.Add("Z-sijainti (m)", Utility.NumberFormat(master, ins.z, Utility.NumberUnit.m), true);
                }

                // Ohjauspiste
                else if (fig.XProperties.FindName("MM_CTL") != null)
                {
                    // Numero
                    vdAttrib attrib = insert.Attributes.FindTagName("MM_NR");
                    if (attrib != null) info.Add("Numero", attrib.ValueString, true);

                    // N sijainti
                    info.Add("N-sijainti (m)", Utility.NumberFormat(master, ins.y, Utility.NumberUnit.m), true);

                    // E sijainti
                    info.Add("E-sijainti (m)", Utility.NumberFormat(master, ins.x, Utility.NumberUnit.m), true);

                    // Z sijainti
                    info.Add("Z-sijainti (m)", Utility.NumberFormat(master, ins.z, Utility.NumberUnit.m), true);

                    // N poikkeama
                    attrib = insert.Attributes.FindTagName("MM_DN");
                    // Deviation values are shown as the raw attribute strings, without number
                    // formatting.
                    if (attrib != null) info.Add("N-poikkeama (mm)", attrib.ValueString, true);

                    // E poikkeama
                    attrib = insert.Attributes.FindTagName("MM_DE");
                    if (attrib != null) info.Add("E-poikkeama (mm)", attrib.ValueString, true);

                    // NE poikkeama
                    attrib = insert.Attributes.FindTagName("MM_DNE");
                    if (attrib != null) info.Add("NE-poikkeama (mm)", attrib.ValueString, true);

                    // Z poikkeama
                    attrib = insert.Attributes.FindTagName("MM_DZ");
                    if (attrib != null) info.Add("Z-poikkeama (mm)", attrib.ValueString, true);
                    
                    // Korkeuspoikkeama toisella tunnisteella
                    attrib = insert.Attributes.FindTagName("MM_D");
                    // MM_DZ and MM_D both produce a Z-poikkeama row, so a block that carries both
                    // tags lists two such rows.
                    if (attrib != null) info.Add("Z-poikkeama (mm)", attrib.ValueString, true);
                }

                // Merkki
                else if (fig.XProperties.FindName("MM_PLN") != null)
                {
                    // N sijainti
                    info.Add("N-sijainti (m)", Utility.NumberFormat(master, ins.y, Utility.NumberUnit.m), true);

                    // E sijainti
                    info.Add("E-sijainti (m)", Utility.NumberFormat(master, ins.x, Utility.NumberUnit.m), true);

                    //Z sijainti
                    info.Add("Z-sijainti (m)", Utility.NumberFormat(master, ins.z, Utility.NumberUnit.m), true);
                }
                else
                {
                    // Ifc-merkki
                    if (ifc)
                    {
                        // Kuvalohko
                        info.Add("Kuvalohko", insert.Block.Name, false);
                    }
                    else
                    {
                        // Kuvalohko
                        info.Add("Kuvalohko", insert.Block.Name, false);

                        // Lohkon sijainti
                        info.Add("X-sijainti (m)", Utility.NumberFormat(master, ins.x, Utility.NumberUnit.m), true);
                        // General blocks show x and y under their own names, whereas the marker
                        // branches above show the same coordinates as N (y) and E (x).
                        info.Add("Y-sijainti (m)", Utility.NumberFormat(master, ins.y, Utility.NumberUnit.m), true);
                        info.Add("Z-sijainti (m)", Utility.NumberFormat(master, ins.z, Utility.NumberUnit.m), true);

                        // Lohkon ominaisuudet
                        if (insert.Attributes.Count != 0)
                        {
                            // An empty row (null title and value) separates the attribute list.
                            // After it, each attribute gets its tag as the title.
                            info.Add(null, null, false);
                            foreach (vdAttrib attrib in insert.Attributes)
                            {
                                info.Add(attrib.TagString, attrib.ValueString, true);
                            }
                        }
                    }
                }
            }

            // Vinopinta
            if (fig is vd3DFace)
            {
                vd3DFace wall = (fig as vd3DFace);
                double area = wall.Area();
                info.Add("Vinopinta-ala (m2)", Utility.NumberFormat(master, area, Utility.NumberUnit.m2), true);
            }

            // Polyface
            vdPolyface polyface = fig as vdPolyface;
            // Polyfaces that came from IFC skip the surface-kind rows; the elevation range is
            // shown for every polyface.
            if (polyface != null)
            {
                // Vain polyface
                if (!ifc)
                {
                    // Maastomalli
                    if (fig.XProperties.FindName("MM_TRI") != null)
                    {
                        // The surface-kind checks are independent of each other, so a polyface
                        // with several marker properties gets several Pintalaji rows.
                        info.Add("Pintalaji", "Maastomalli", false);
                        double area = polyface.Area();
                        info.Add("Vinopinta-ala (m2)", Utility.NumberFormat(master, area, Utility.NumberUnit.m2), true);
                    }

                    // Pintaruudukko
                    vdXProperty prop = fig.XProperties.FindName("MM_GRD");
                    if (prop != null)
                    {
                        info.Add("Pintalaji", "Pintaruudukko", false);
                        // The stored property value is unboxed straight to double, so the property
                        // must hold a double.
                        info.Add("Ruutukoko (m)", Utility.NumberFormat(master, (double)prop.PropValue, Utility.NumberUnit.m), true);
                    }

                    // Leikkausmassalaji
                    prop = fig.XProperties.FindName("MM_TRICUT");
                    if (prop != null)
                    {
                        info.Add("Pintalaji", "Leikkausmassa", false);
                        info.Add("Tilavuus (m3)", Utility.NumberFormat(master, (double)prop.PropValue, Utility.NumberUnit.m3), true);
                    }

                    // Neliöleikkausmassalaji
                    prop = fig.XProperties.FindName("MM_TRICUA");
                    if (prop != null)
                    {
                        info.Add("Pintalaji", "Neliöleikkausmassa", false);
                        info.Add("Pinta-ala (m2)", Utility.NumberFormat(master, (double)prop.PropValue, Utility.NumberUnit.m2), true);
                    }

                    // Täyttömassalaji
                    prop = fig.XProperties.FindName("MM_TRIFIL");
                    if (prop != null)
                    {
                        info.Add("Pintalaji", "Täyttömassa", false);
                        info.Add("Tilavuus (m3)", Utility.NumberFormat(master, (double)prop.PropValue, Utility.NumberUnit.m3), true);
                    }
                }

                // Polyfacen korkeustiedot
                double upper = polyface.BoundingBox.Max.z;
                // The highest and lowest z come from the polyface's bounding box.
                info.Add("Ylin korko (m)", Utility.NumberFormat(master, upper, Utility.NumberUnit.m), true);
                double lower = polyface.BoundingBox.Min.z;
                info.Add("Alin korko (m)", Utility.NumberFormat(master, lower, Utility.NumberUnit.m), true);
            }

            if (ifc && master.XBimModel == null)
            {
                // Without a loaded model, only the id is shown: its first 22 characters, which is
                // the length of an IFC GlobalId. A stored id shorter than that would make
                // Substring throw.
                string id = Utility.PropertyGet(fig, "MMIFC_ID", "").Substring(0, 22);
                info.Add("GUID", id, false);
            }
            else if (ifc && master.XBimModel != null)
            {
                string guid = Utility.PropertyGet(fig, "MMIFC_ID", "");
                
                // With a model loaded, the full stored id is looked up. When no object matches, no
                // IFC rows are added.
                IIfcObjectDefinition obj = master.XBimModel.GetObjectByID(guid);
                if (obj != null)
                {
                    // Mallin kohteen tiedot
                    XBimModel.IfcEntity entity;
                    // The entity entry supplies the type name shown later; TryGetValue leaves it
                    // at its default when the id has no entry.
                    master.XBimModel.IfcEntities.TryGetValue(guid, out entity);

                    // Luokan nimi
                    string type = obj.ExpressType.ToString();
                    // The class name is shown as returned by BuildingModel.TypeFin, followed by
                    // the raw express type name in parentheses.
                    info.Add("Laji", BuildingModel.TypeFin(type, true) + " (" + type + ")", false);

                    // Nimi
                    info.Add("Nimi", obj.Name.HasValue ? (string)obj.Name.Value : null, false);

                    // Rakennuksen nimi
                    string build = master.XBimModel.BuildingName(guid);
                    // Building and storey rows appear only when the model returns a non-empty
                    // name.
                    if (!string.IsNullOrEmpty(build))
                    {
                        info.Add("Rakennus", build, false);
                    }
                    
                    // Kerroksen nimi
                    string floor = master.XBimModel.StoreyName(guid);
                    if (!string.IsNullOrEmpty(floor))
                    {
                        info.Add("Kerros", floor, false);
                    }
                    
                    // IFC tunniste
                    info.Add("GUID", guid.Substring(0, 22), false);

                    // Jos löytyy niin IFC-tiedostossa esitetty tyypin nimi
                    string text = entity.Type;
                    if (!string.IsNullOrEmpty(text))
                    {
                        info.Add("Tyyppi", text, false);
                    }

                    // Viiteteksti
                    info.Add("Viite", (obj is IIfcElement) ? (obj as IIfcElement).Tag.ToString() : "", false);

                    // Kuvausteksti
                    info.Add("Kuvaus", obj.Description.HasValue ? (string)obj.Description.Value : null, false);

                    // Materiaali
                    IIfcMaterial material = obj.Material as IIfcMaterial;
                    // Only a material assigned directly as an IIfcMaterial is listed. Other
                    // material kinds fail the cast and add no row.
                    string mat = (material != null && material.Name != null) ? material.Name.ToString() : "";
                    if (!string.IsNullOrEmpty(mat))
                    {
                        info.Add("Materiaali", mat, false);
                    }
                }
            }

            // Avaa tietolaatikko ja tuhoa se
            info.Execute(master);
            // ShowDialog inside Execute blocks until the dialog closes, so the form can be
            // disposed right after.
            info.Dispose();
        }

        // Merkitse uusi tietolohko kuvaan

        public static void InsertInfoBlock(vdDocument doc, string title, string[,] data, sbyte[] just)
        {
            // Kumoa komentoryhmään
            int undo = Utility.UndoBegin(doc);

            // Luo tyhjä tietolaatikon lohko
            vdBlock block = new vdBlock();
            // The block and its entities are created for the document but not registered. The
            // block is added to doc.Blocks only after the layout is finished.
            block.SetUnRegisterDocument(doc);
            block.InitializeProperties();
            block.setDocumentDefaults();

            // Vakioarvot
            bool firstLine = true;
            // data is indexed by row and then column. Execute passes a title column and a value
            // column, and just holds one alignment code for each column.
            int rows = data.GetLength(0);
            int columns = data.GetLength(1);
            double x = 0.0;
            // Height of the very first text (row 0, column 0). It sets the line pitch, the column
            // gap, the title offset and the frame padding for the whole block. With no rows it
            // stays 0.
            double height = 0.0;

            vdColor color = new vdColor(vdColor.ColorType.DefaultR13);
            vdLayer layer = doc.ActiveLayer;
            // The active layer is switched to layer 0 while the entities take the document
            // defaults, and it is restored before the insert command runs.
            doc.ActiveLayer = doc.Layers.FindName("0");

            // Tekstin sisältö
            for (int column = 0; column < columns; column++)
            {
                double width = 0;
                double y = 0;
                // The column's texts are kept so their alignment can be set once the column's
                // widest text is known.
                vdText[] texts = new vdText[rows];
                for (int row = 0; row < rows; row++)
                {   
                    // Uusi teksti
                    vdText text = new vdText();
                    text.SetUnRegisterDocument(doc);
                    text.InitializeProperties();
                    text.setDocumentDefaults();

                    // Tekstityyli
                    text.Style = doc.TextStyles.FindName("_VAKIO");

                    // Arvot
                    text.Height = text.Style.Height;

                    // Sijoitus
                    text.InsertionPoint = new gPoint(x, y);

                    // Sisältö
                    text.TextString = data[row, column];

                    // Väri
                    text.PenColor = color;

                    // Päivitä tekstin arvot
                    text.Update();

                    // Tallenna ensimmäisen rivin korkeus
                    if (firstLine)
                    {
                        height = text.BoundingBox.Height;
                        firstLine = false;
                    }
                    
                    // Siirrä y-arvoa
                    y -= (height * 1.5);

                    // Selvitä ryhmän suurin leveys
                    width = Math.Max(width, text.BoundingBox.Width);
                    
                    // Tallenna tekstielementti
                    texts[row] = text;

                    // Tallenna tekstielementti lohkoon
                    block.Entities.AddItem(text);
                }

                // Tasaus
                VdConstHorJust hor = 0;
                double hormod = 0;
                // Codes: -1 puts the left edge at x, 0 puts the centre at x + width / 2, and +1
                // puts the right edge at x + width. Any other code leaves the enum's zero value
                // and no shift. Example: a first column 30 wide with code +1 puts every text's
                // right edge at x = 30.
                switch (just[column])
                {
                    case -1:
                        hor = VdConstHorJust.vdTextHorLeft;
                        hormod = 0;
                        break;

                    case 0:
                        hor = VdConstHorJust.vdTextHorCenter;
                        hormod = width / 2;
                        break;

                    case +1:
                        hor = VdConstHorJust.vdTextHorRight;
                        hormod = width;
                        break;
                }

                // Siirrä tekstejä
                for (int row = 0; row < rows; row++)
                {
                    // Asetetaan tasaus ja sijoitus uudestaan
                    vdText text = texts[row];
                    text.HorJustify = hor;
                    text.InsertionPoint = new gPoint(x + hormod, text.InsertionPoint.y);
                    text.Update();
                }

                // Siirrä x-arvoa
                x += width + (height * 1.5);
            }

            // Otsikko
            if (title != null)
            {
                // Uusi teksti
                vdText text = new vdText();
                // An optional title sits one line pitch above the first row. Execute passes null,
                // so no title is drawn on that path.
                text.SetUnRegisterDocument(doc);
                text.InitializeProperties();
                text.setDocumentDefaults();

                // Tekstityyli
                text.Style = doc.TextStyles.FindName("_VAKIO");

                // Arvot
                text.Height = text.Style.Height;

                // Sijoitus
                text.InsertionPoint = new gPoint(0, 1.5 * height);

                // Sisältö
                text.TextString = title;

                // Väri
                text.PenColor = color;

                // Päivitä tekstin arvot
                text.Update();

                // Tallenna tekstielementti lohkoon
                block.Entities.AddItem(text);
            }

            // Aseta lohkon kiinnityspiste
            block.Origin = new gPoint(0.0, height, 0.0);

            // Aseta lohkon nimi
            block.Name = Utility.UniqueBlockName(doc, "MMINFO_");

            // Lohkon sisällön rajat
            Box tbox = new Box(block.BoundingBox());

            // Suorakulmio tietojen alle
            vdRect rect = new vdRect();
            // The frame reaches half a text height past the content on every side, so its size is
            // the content size plus one height. Example: content 80 by 9 with a height of 2 gives
            // a frame of 82 by 11.
            rect.SetUnRegisterDocument(doc);
            rect.InitializeProperties();
            rect.setDocumentDefaults();

            // Sijoita suorakulmio vasempaan alanurkkaan
            rect.InsertionPoint = new gPoint(tbox.Left - (height * 0.5), tbox.Bottom - (height * 0.5));
            rect.Height = tbox.Height + height;
            rect.Width = tbox.Width + height;

            // Suorakulmion väri
            rect.PenColor = color;
            rect.Update();

            // Lisää taaimmaiseksi
            block.Entities.InsertAt(0, rect);

            // Päivitä lohko
            block.Update();

            // Aseta lohkon kiinnityspiste vasempaan alanurkkaan
            Box lbox = new Box(block.BoundingBox());
            // Moves the origin to the lower-left corner of the framed block, so the inserted block
            // is anchored there; this replaces the origin set before the frame was added.
            block.Origin = new gPoint(lbox.Left, lbox.Bottom);

            // Aseta lohkon nimi
            block.Name = Utility.UniqueBlockName(doc, "MMINFO_");

            // Lohko dokumenttiin
            doc.Blocks.AddItem(block);

            // Aseta aktiivinen kuvataso
            doc.ActiveLayer = layer;

            // Merkitse lohko kuvaan
            bool inserted = doc.CommandAction.CmdInsert(block.Name, null, 0, null, null, null, null, 0.0);

            // Kumoa komentoryhmänä tarvittaessa
            Utility.UndoEnd(doc, !inserted, undo);
        }

        // Vapauta resurssit

        protected override void Dispose(bool disposing)
        {
            // Releases the designer components. The rows added at run time are children of
            // InfoTable and are disposed with the form's control tree in base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        // Piirrä laatikko

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InfoDialog));
            this.InfoTable = new System.Windows.Forms.TableLayoutPanel();
            this.CloseButton = new System.Windows.Forms.Button();
            this.AddButton = new System.Windows.Forms.Button();
            this.Header = new System.Windows.Forms.Label();
            this.VisiblePanel = new System.Windows.Forms.TableLayoutPanel();
            this.VisibleAll = new ToolButton();
            this.VisibleInvert = new ToolButton();
            this.IfcButton = new System.Windows.Forms.Button();
            this.VisiblePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // InfoTable
            // 
            this.InfoTable.ColumnCount = 4;
            this.InfoTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.InfoTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.InfoTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.InfoTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 173F));
            this.InfoTable.Location = new System.Drawing.Point(16, 16);
            this.InfoTable.Name = "InfoTable";
            this.InfoTable.RowCount = 1;
            this.InfoTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.InfoTable.Size = new System.Drawing.Size(398, 24);
            this.InfoTable.TabIndex = 3;
            // 
            // CloseButton
            // 
            this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CloseButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.CloseButton.Location = new System.Drawing.Point(336, 63);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(78, 25);
            this.CloseButton.TabIndex = 1;
            this.CloseButton.Text = "&Sulje";
            this.CloseButton.UseVisualStyleBackColor = true;
            // 
            // AddButton
            // 
            this.AddButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.AddButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.AddButton.Location = new System.Drawing.Point(253, 63);
            this.AddButton.Name = "AddButton";
            this.AddButton.Size = new System.Drawing.Size(78, 25);
            this.AddButton.TabIndex = 2;
            this.AddButton.Text = "&Merkintä";
            this.AddButton.UseVisualStyleBackColor = true;
            // 
            // Header
            // 
            this.Header.AutoSize = true;
            this.Header.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.Header.Location = new System.Drawing.Point(21, 113);
            this.Header.Name = "Header";
            this.Header.Size = new System.Drawing.Size(0, 15);
            this.Header.TabIndex = 12;
            this.Header.Visible = false;
            // 
            // VisiblePanel
            // 
            this.VisiblePanel.ColumnCount = 4;
            this.VisiblePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 62F));
            this.VisiblePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.VisiblePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.VisiblePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.VisiblePanel.Controls.Add(this.VisibleAll, 0, 0);
            this.VisiblePanel.Controls.Add(this.VisibleInvert, 2, 0);
            this.VisiblePanel.Location = new System.Drawing.Point(16, 64);
            this.VisiblePanel.Name = "VisiblePanel";
            this.VisiblePanel.RowCount = 2;
            this.VisiblePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.VisiblePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.VisiblePanel.Size = new System.Drawing.Size(141, 33);
            this.VisiblePanel.TabIndex = 15;
            // 
            // VisibleAll
            // 
            this.VisibleAll.Appearance = System.Windows.Forms.Appearance.Button;
            this.VisibleAll.AutoCheck = false;
            this.VisibleAll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.VisibleAll.FlatAppearance.BorderSize = 0;
            this.VisibleAll.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.VisibleAll.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.VisibleAll.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.VisibleAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.VisibleAll.Image = ((System.Drawing.Image)(resources.GetObject("VisibleAll.Image")));
            this.VisibleAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.VisibleAll.Location = new System.Drawing.Point(0, 0);
            this.VisibleAll.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.VisibleAll.Name = "VisibleAll";
            this.VisibleAll.Size = new System.Drawing.Size(62, 23);
            this.VisibleAll.TabIndex = 13;
            this.VisibleAll.TabStop = false;
            this.VisibleAll.Text = "Kaikki";
            this.VisibleAll.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.VisibleAll.UseVisualStyleBackColor = true;
            this.VisibleAll.Click += new System.EventHandler(this.VisibleAll_Click);
            // 
            // VisibleInvert
            // 
            this.VisibleInvert.Appearance = System.Windows.Forms.Appearance.Button;
            this.VisibleInvert.AutoCheck = false;
            this.VisibleInvert.Dock = System.Windows.Forms.DockStyle.Fill;
            this.VisibleInvert.FlatAppearance.BorderSize = 0;
            this.VisibleInvert.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.VisibleInvert.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.VisibleInvert.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.VisibleInvert.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.VisibleInvert.Image = ((System.Drawing.Image)(resources.GetObject("VisibleInvert.Image")));
            this.VisibleInvert.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.VisibleInvert.Location = new System.Drawing.Point(63, 0);
            this.VisibleInvert.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.VisibleInvert.Name = "VisibleInvert";
            this.VisibleInvert.Size = new System.Drawing.Size(70, 23);
            this.VisibleInvert.TabIndex = 14;
            this.VisibleInvert.TabStop = false;
            this.VisibleInvert.Text = "Käännä";
            this.VisibleInvert.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.VisibleInvert.UseVisualStyleBackColor = true;
            this.VisibleInvert.Click += new System.EventHandler(this.VisibleInvert_Click);
            // 
            // IfcButton
            // 
            this.IfcButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.IfcButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.IfcButton.Location = new System.Drawing.Point(169, 63);
            this.IfcButton.Name = "IfcButton";
            this.IfcButton.Size = new System.Drawing.Size(78, 25);
            this.IfcButton.TabIndex = 16;
            this.IfcButton.Text = "&IFC tiedot";
            this.IfcButton.UseVisualStyleBackColor = true;
            // 
            // InfoDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.CloseButton;
            this.ClientSize = new System.Drawing.Size(429, 103);
            this.Controls.Add(this.IfcButton);
            this.Controls.Add(this.VisiblePanel);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.AddButton);
            this.Controls.Add(this.Header);
            this.Controls.Add(this.InfoTable);
            this.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InfoDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Tiedot";
            this.VisiblePanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
