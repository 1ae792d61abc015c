/*
 * Lets the user build one condition from an entity class, a property, an optional sub-property, a
 * comparison operator and a value. It applies that condition to the entities of the active layout
 * of the master form's document: the buttons add matches to the selection, remove matches from it,
 * or keep only the matches. Execute shows the dialog modally in a loop, so the pick button can
 * close it, let the user click an entity whose property fills the value box, and then reopen it.
 * Each combo box handler rebuilds the lists below it and sets the shared unit, opertxt and opernum
 * fields. OperRemake turns those fields into operator choices, and Match and Value_Validating read
 * them. Every condition change calls UpdateHits(true), which blanks the hit counters until the
 * count button is pressed again.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.Constants;
using VectorDraw.Geometry;
using VectorDraw.Actions;
using mm.Properties;
using Color = VectorDraw.Professional.vdObjects.vdColor;
using NumberUnit = mm.Utility.NumberUnit;

namespace mm
{
  internal partial class SelectDialog : Form
  {
    /// <summary>
    /// Owning form that supplies the document, selection, settings and progress bar. Execute
    /// assigns it before any control event can dereference it.
    /// </summary>
    MasterForm master;
    /// <summary>
    /// Unit used to parse and format the typed value and shown as a suffix in the value title. The
    /// property handlers set it before they call OperRemake.
    /// </summary>
    NumberUnit unit = NumberUnit.m;
    /// <summary>
    /// True when the value is free text compared with text operators. OperRemake then makes the
    /// value box editable and offers "Alkaa", "Päättyy" and "Sisältää".
    /// </summary>
    bool opertxt = false;
    /// <summary>
    /// True when the value is a number compared with a tolerance and with less and greater
    /// operators. Value_Validating checks the typed text only in this mode.
    /// </summary>
    bool opernum = false;
    /// <summary>
    /// Set when a picked entity supplies a colour. Execute clears it again at the end of each pick
    /// round.
    /// </summary>
    bool opercol = false;
    /// <summary>
    /// Set by ValuePick_Click just before closing, so Execute can tell a pick request apart from
    /// the close button.
    /// </summary>
    Boolean pick = false;
    /// <summary>
    /// Entity count of the active layout, taken once in Execute and shown as the denominator of the
    /// selection counter. The button handlers declare their own local total.
    /// </summary>
    int total = 0;
    /// <summary>
    /// Property to reselect after a class change, so switching class keeps the same property
    /// whenever the new list offers it.
    /// </summary>
    string lastprop = "Kuvataso";
    /// <summary>
    /// Operator text saved by OperRemake before it rebuilds the operator list, and reselected if
    /// the new list still contains it.
    /// </summary>
    string lastoper = "Kaikki";
    /// <summary>
    /// Controls created, placed and wired to the handlers below by InitializeComponent.
    /// </summary>
    private Button CloseButton;
    private TextComboBox Class;
    private TextComboBox Property;
    private TextComboBox Value;
    private Label PropertyTitle;
    private Label OperTitle;
    private Label ValueTitle;
    private Label SelectedTitle;
    private ToolTip Tooltip;
    private TableLayoutPanel SelectPanel;
    private ImageComboBox Oper;
    private ImageList OperImages;
    private TextComboBox Property2;
    private ColorComboBox ValueColor;
    private ToolButton ValuePick;
    private ToolButton SelectButton;
    private ToolButton ReleaseButton;
    private ToolButton FilterButton;
    private GroupBox ConditionBox;
    private System.ComponentModel.BackgroundWorker backgroundWorker1;
    private GroupBox SelectionBox;
    private TableLayoutPanel SelectionPanel;
    private Label SelectedTotal;
    private Label ReleaseLabel;
    private Label SelectLabel;
    private ToolButton UpdateHitsButton;
    private Label FilterLabel;

    public SelectDialog()
    {
      InitializeComponent();
    }

    // --- Public methods ---

    public static bool Execute(ModifyCommands format)
    {
      // Always returns true; the real work happens through the buttons while the dialog is open.
      // The using block keeps one form instance alive across every reopening, so the user's
      // choices persist between picks.
      using (SelectDialog f = new SelectDialog())
      {
        // Order matters here. master must be set before Class.SelectedIndex, because that change
        // cascades through the class, property and sub-property handlers, which read
        // master.Document and call OperRemake.
        f.master = format.Master;
        f.Class.SelectedIndex = 0; // (Kaikki kappaleet)
        // By this point OperRemake has rebuilt the operator list with "Kaikki" first, so index 0
        // selects it even though the designer's list starts with another item.
        f.Oper.SelectedIndex = 0; // Kaikki
        // Captured once, so entities added or removed while the dialog is open do not change this
        // denominator.
        f.total = f.master.Document.ActiveLayOut.Entities.Count;
        f.SelectedTotal.Text = f.GetSelectedTotalText();
        // Hooked here rather than in the designer. Committing a colour blanks the hit counters,
        // like any other condition change.
        f.ValueColor.SelectionChangeCommitted += f.ValueColor_SelectionChangeCommitted;

        // Repeats until the dialog ends with OK or is closed without a pick request. Each pass
        // after a pick shows the dialog again.
        for (; ; )
        {
          // Refresh always so hit counter works even if called from dialog.
          f.Value_Validating(null, new CancelEventArgs());

          // The close button has DialogResult Cancel, and ValuePick_Click calls Close, which also
          // ends a modal form with Cancel. Only the pick flag tells the two apart.
          if (f.ShowDialog(f.master) == DialogResult.OK)
          {
            break;
          }
          else
          {
            // Pick from screen and close again.
            // Do not use master buttons because this dialog is reopened besides
            // those master buttons and settings are directly controlled here.
            if (f.pick)
            {
              // While the dialog is hidden, the document prompts the user and waits for a single
              // entity click.
              vdDocument d = f.master.Document;
              vdFigure fig = null;
              gPoint p = null;

              d.Prompt("Osoita kappale, jonka arvo valitaan.");
              // A cancelled pick or a click on nothing leaves the value box unchanged and falls
              // through to reopen the dialog.
              StatusCode stat = d.ActionUtility.getUserEntity(out fig, out p);
              // The prompt is cleared whether or not an entity was picked.
              d.Prompt(null);
              if (stat != StatusCode.Cancel && fig != null)
              {
                string clas = f.Class.Text;
                string prop = f.Property.Text;
                string prop2 = f.Property2.Text;

                // ReadItemInfo fills these six outputs only for curves and polyhatches; other
                // figures keep zeros. Below, "Pituus" uses l, "Pinta-ala" uses a, "Pohjataso" uses
                // b, "Korkeus" uses c, "Seinämä" uses e and "Tilavuus" uses s, the same mapping
                // Match uses.
                double l = 0;
                double a = 0;
                double b = 0;
                double c = 0;
                double e = 0;
                double s = 0;
                if (fig is vdCurve || fig is vdPolyhatch)
                {
                  CalcCommands.ReadItemInfo(
                    fig, f.master.Settings.Tolerance, out l, out a,
                    out b, out c, out e, out s);
                }

                // Each branch copies the picked entity's property in the same text form that Match
                // builds for comparison. An equality test on the filled value then finds the
                // picked entity.
                if (Utility.StringEqual(prop, "Kuvataso"))
                {
                  // Layer sub-properties: name, pen colour, line type name or line weight of the
                  // entity's layer.
                  if (Utility.StringEqual(prop2, "Nimi"))
                    f.Value.SelectedItem = fig.Layer.Name;
                  else if (Utility.StringEqual(prop2, "Väri"))
                  {
                    f.ValueColor.Color = fig.Layer.PenColor;
                    f.opercol = true;
                  }
                  else if (Utility.StringEqual(prop2, "Viivatyyli"))
                    f.Value.SelectedItem = fig.Layer.LineType.Name;
                  else if (Utility.StringEqual(prop2, "Viivaleveys"))
                  {
                    // Line weights become one of three special names, or the weight value times
                    // 0.01 with two decimals; a value of 25 gives "0.25 mm". The invariant culture
                    // keeps the text identical to an item of the line weight list built by the
                    // property handlers.
                    var wt = fig.Layer.LineWeight;
                    if (wt == VdConstLineWeight.LW_DEFAULT)
                      f.Value.SelectedItem = "Oletus";
                    else if (wt == VdConstLineWeight.LW_BYLAYER)
                      f.Value.SelectedItem = "Taso";
                    else if (wt == VdConstLineWeight.LW_BYBLOCK)
                      f.Value.SelectedItem = "Lohko";
                    else
                      f.Value.SelectedItem =
                        ((int)wt * 0.01).ToString("0.00",
                          System.Globalization.CultureInfo.InvariantCulture) + " mm";
                  }
                }
                else if (Utility.StringEqual(prop, "Attribuutti"))
                {
                  if (fig is vdInsert)
                  {
                    // Only the first attribute whose tag equals the chosen sub-property is copied.
                    // An insert without that tag leaves the previous text.
                    foreach (vdAttrib atr in (fig as vdInsert).Attributes)
                    {
                      if (Utility.StringEqual(atr.TagString, prop2))
                      {
                        f.Value.Text = atr.ValueString;
                        break;
                      }
                    }
                  }
                  // Tag holds the text that Escape restores in Value_KeyDown.
                  f.Value.Tag = f.Value.Text;
                }
                else if (Utility.StringEqual(prop, "Lohkonimi"))
                {
                  if (fig is vdInsert)
                    f.Value.Text = (fig as vdInsert).Block.Name;
                }
                else if (Utility.StringEqual(prop, "Teksti"))
                {
                  // Outside the dimension class, the text of a vdText, vdMText or leader text is
                  // taken. For dimensions the sub-property chooses colour, style, text or text
                  // height.
                  if (!Utility.StringEqual(clas, "Mitoitukset"))
                  {
                    if (fig is vdText)
                      f.Value.Text = (fig as vdText).TextString;
                    else if (fig is vdMText)
                      f.Value.Text = (fig as vdMText).TextString;
                    else if (fig is vdLeader && (fig as vdLeader).LeaderMText != null)
                      f.Value.Text = (fig as vdLeader).LeaderMText.TextString;
                  }
                  else
                  {
                    if (Utility.StringEqual(prop2, "Väri"))
                    {
                      f.ValueColor.Color = fig.PenColor;
                      f.opercol = true;
                    }
                    else if (Utility.StringEqual(prop2, "Tyyli"))
                    {
                      if (fig is vdDimension)
                        f.Value.Text = (fig as vdDimension).TextStyle.Name;
                    }
                    else if (Utility.StringEqual(prop2, "Teksti"))
                    {
                      if (fig is vdDimension)
                        f.Value.Text = (fig as vdDimension).dimText;
                    }
                    else if (Utility.StringEqual(prop2, "Korkeus"))
                    {
                      if (fig is vdDimension)
                        f.Value.Text = Utility.NumberFormat(
                          f.master, (fig as vdDimension).TextHeight, NumberUnit.m);
                    }
                  }
                  f.Value.Tag = f.Value.Text;
                }
                else if (Utility.StringEqual(prop, "Viivaleveys"))
                {
                  var wt = fig.LineWeight;
                  if (wt == VdConstLineWeight.LW_DEFAULT)
                    f.Value.SelectedItem = "Oletus";
                  else if (wt == VdConstLineWeight.LW_BYLAYER)
                    f.Value.SelectedItem = "Taso";
                  else if (wt == VdConstLineWeight.LW_BYBLOCK)
                    f.Value.SelectedItem = "Lohko";
                  else
                    f.Value.SelectedItem =
                      ((int)wt * 0.01).ToString("0.00",
                        System.Globalization.CultureInfo.InvariantCulture) + " mm";
                }
                else if (Utility.StringEqual(prop, "Väri"))
                {
                  f.ValueColor.Color = fig.PenColor;
                  f.opercol = true;
                }
                else if (Utility.StringEqual(prop, "Pituus"))
                {
                  // For the text and leader classes the length is a character count formatted with
                  // NumberUnit.Pcs. Other classes use the measured length l.
                  if (Utility.StringEqual(clas, "Tekstit") ||
                      Utility.StringEqual(clas, "Nuolet"))
                  {
                    if (fig is vdText)
                      f.Value.Text = Utility.NumberFormat(
                        f.master, (fig as vdText).TextString.Length, NumberUnit.Pcs);
                    else if (fig is vdMText)
                      f.Value.Text = Utility.NumberFormat(
                        f.master, (fig as vdMText).TextString.Length, NumberUnit.Pcs);
                    else if (fig is vdLeader && (fig as vdLeader).LeaderMText != null)
                      f.Value.Text = Utility.NumberFormat(
                        f.master, (fig as vdLeader).LeaderMText.TextString.Length, NumberUnit.Pcs);
                  }
                  else
                  {
                    if (fig is vdCurve || fig is vdPolyhatch)
                      f.Value.Text = Utility.NumberFormat(
                        f.master, l, NumberUnit.m);
                  }
                  f.Value.Tag = f.Value.Text;
                  f.Value.SelectedIndex = -1;
                }
                else if (Utility.StringEqual(prop, "Pinta-ala"))
                {
                  if (fig is vdCurve)
                    f.Value.Text = Utility.NumberFormat(
                      f.master, a, NumberUnit.m2);
                  f.Value.Tag = f.Value.Text;
                  f.Value.SelectedIndex = -1;
                }
                else if (Utility.StringEqual(prop, "Korkeus"))
                {
                  if (Utility.StringEqual(clas, "Tekstit") ||
                      Utility.StringEqual(clas, "Nuolet"))
                  {
                    if (fig is vdText)
                      f.Value.Text = Utility.NumberFormat(
                        f.master, (fig as vdText).Height, NumberUnit.m);
                    else if (fig is vdMText)
                      f.Value.Text = Utility.NumberFormat(
                        f.master, (fig as vdMText).Height, NumberUnit.m);
                    else if (fig is vdLeader && (fig as vdLeader).LeaderMText != null)
                      f.Value.Text = Utility.NumberFormat(
                        f.master, (fig as vdLeader).LeaderMText.Height, NumberUnit.m);
                  }
                  else
                  {
                    if (fig is vdCurve || fig is vdPolyhatch)
                      f.Value.Text = Utility.NumberFormat(
                        f.master, c, NumberUnit.m);
                  }
                  f.Value.Tag = f.Value.Text;
                  f.Value.SelectedIndex = -1;
                }
                else if (Utility.StringEqual(prop, "Seinämä"))
                {
                  if (fig is vdCurve)
                    f.Value.Text = Utility.NumberFormat(
                      f.master, e, NumberUnit.m2);
                  f.Value.Tag = f.Value.Text;
                  f.Value.SelectedIndex = -1;
                }
                else if (Utility.StringEqual(prop, "Tilavuus"))
                {
                  if (fig is vdCurve)
                    f.Value.Text = Utility.NumberFormat(
                      f.master, s, NumberUnit.m3);
                  f.Value.Tag = f.Value.Text;
                  f.Value.SelectedIndex = -1;
                }
                else if (Utility.StringEqual(prop, "Pohjataso"))
                {
                  if (fig is vdCurve)
                    f.Value.Text = Utility.NumberFormat(
                      f.master, b, NumberUnit.m);
                  f.Value.Tag = f.Value.Text;
                  f.Value.SelectedIndex = -1;
                }
                else if (Utility.StringEqual(prop, "Pituusmitta"))
                {
                  if (fig is vdDimension)
                  {
                    // Every dimension type except three-point angular gives a linear value;
                    // angular dimensions belong to "Kulmamitta".
                    if (!((fig as vdDimension).dimType.Equals(VdConstDimType.dimAngular3P)))
                      f.Value.Text = Utility.NumberFormat(
                          f.master, (fig as vdDimension).Measurement, NumberUnit.mm);
                  }
                  f.Value.Tag = f.Value.Text;
                }
                else if (Utility.StringEqual(prop, "Kulmamitta"))
                {
                  if (fig is vdDimension)
                  {
                    if ((fig as vdDimension).dimType.Equals(VdConstDimType.dimAngular3P))
                    {
                      // In gon units the measurement is scaled by 400/360, so 90 becomes 100.
                      // Match applies the same conversion.
                      double m = f.master.Document.aunits.UType == AUnits.AUnitType.Gons ?
                        (fig as vdDimension).Measurement * 400.0 / 360.0 :
                          (fig as vdDimension).Measurement;
                      f.Value.Text = Utility.NumberFormat(
                          f.master, m, NumberUnit.Scale);
                    }
                  }
                  f.Value.Tag = f.Value.Text;
                }
                else if (Utility.StringEqual(prop, "Tyyli"))
                {
                  // The style source depends on both class and figure type. For the curve classes,
                  // a line type named "ByLayer" is replaced by the layer's line type, so the shown
                  // name is the effective one.
                  if (Utility.StringEqual(clas, "Tekstit") && fig is vdText)
                    f.Value.Text = (fig as vdText).Style.Name;
                  else if (Utility.StringEqual(clas, "Tekstit") && fig is vdMText)
                    f.Value.Text = (fig as vdMText).Style.Name;
                  else if (Utility.StringEqual(clas, "Nuolet") && fig is vdLeader)
                    f.Value.Text = (fig as vdLeader).Style.Name;
                  else if (Utility.StringEqual(clas, "Mitoitukset") && fig is vdDimension)
                    f.Value.Text = (fig as vdDimension).Style.Name;
                  else if (fig is vdCurve && (Utility.StringEqual(clas, "Viivat") ||
                        Utility.StringEqual(clas, "Murtoviivat") ||
                        Utility.StringEqual(clas, "Suorakulmiot") ||
                        Utility.StringEqual(clas, "Kaaret") ||
                        Utility.StringEqual(clas, "Ympyrät") ||
                        Utility.StringEqual(clas, "Ellipsit")))
                  {
                    if (Utility.StringEqual(
                          (fig as vdCurve).LineType.Name, "ByLayer"))
                      f.Value.Text =
                        (fig as vdCurve).Layer.LineType.Name;
                    else
                      f.Value.Text =
                        (fig as vdCurve).LineType.Name;
                  }
                  f.Value.Tag = f.Value.Text;
                }
                else if (Utility.StringEqual(prop, "Skaala"))
                {
                  if (fig is vdInsert)
                    f.Value.Text = Utility.NumberFormat(
                      f.master, (fig as vdInsert).Xscale, NumberUnit.mm);
                  f.Value.Tag = f.Value.Text;
                  f.Value.SelectedIndex = -1;
                }

                // The value changed, so the old hit counts are blanked.
                f.UpdateHits(true);
              }
            }
            else
            {
              // Closed without a pick request, so the loop ends.
              break;
            }
            if (f.opercol)
            {
              f.opercol = false;
            }
            // Cleared so the next close counts as a normal close unless the pick button is pressed
            // again.
            f.pick = false;
          }
        }
      }
      return true;
    }

    /// <summary>
    /// Current selection size over the count captured in Execute; 3 selected of 120 gives "3 /
    /// 120".
    /// </summary>
    private string GetSelectedTotalText()
    {
      return master.Selection.Count.ToString() + " / " + total.ToString();
    }

    /// <summary>
    /// A committed colour is a condition change, so the old hit counts are blanked.
    /// </summary>
    private void ValueColor_SelectionChangeCommitted(object sender, EventArgs e)
    {
      UpdateHits(true);
    }

    private void Class_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Rebuilds the property list for the chosen class. "Kuvataso" is offered for every class,
      // and "Kuvat" gets nothing else. Property is a sorted combo box, so the order of the Add
      // calls does not set the displayed order.
      string clas = Class.Text;
      Property.BeginUpdate();
      // Both lists beneath are emptied. Property2 is refilled by the property handler that the
      // selection below raises.
      Property.Items.Clear();
      Property2.Items.Clear();

      Property.Items.Add("Kuvataso");
      if (Utility.StringEqual(clas, "Viivat"))
      {
        Property.Items.Add("Väri");
        Property.Items.Add("Viivaleveys");
        Property.Items.Add("Pituus");
        Property.Items.Add("Tyyli");
        Property.Items.Add("Korkeus");
        Property.Items.Add("Seinämä");
        Property.Items.Add("Pohjataso");
      }
      else if (Utility.StringEqual(clas, "Suorakulmiot"))
      {
        Property.Items.Add("Väri");
        Property.Items.Add("Viivaleveys");
        Property.Items.Add("Pituus");
        Property.Items.Add("Pinta-ala");
        Property.Items.Add("Tyyli");
        Property.Items.Add("Korkeus");
        Property.Items.Add("Seinämä");
        Property.Items.Add("Tilavuus");
        Property.Items.Add("Pohjataso");
      }
      else if (Utility.StringEqual(clas, "Murtoviivat"))
      {
        Property.Items.Add("Väri");
        Property.Items.Add("Viivaleveys");
        Property.Items.Add("Pituus");
        Property.Items.Add("Pinta-ala");
        Property.Items.Add("Tyyli");
        Property.Items.Add("Korkeus");
        Property.Items.Add("Seinämä");
        Property.Items.Add("Tilavuus");
        Property.Items.Add("Pohjataso");
      }
      else if (Utility.StringEqual(clas, "Kaaret"))
      {
        Property.Items.Add("Väri");
        Property.Items.Add("Viivaleveys");
        Property.Items.Add("Pituus");
        Property.Items.Add("Tyyli");
        Property.Items.Add("Korkeus");
        Property.Items.Add("Seinämä");
        Property.Items.Add("Pohjataso");
      }
      else if (Utility.StringEqual(clas, "Ympyrät"))
      {
        Property.Items.Add("Väri");
        Property.Items.Add("Viivaleveys");
        Property.Items.Add("Pituus");
        Property.Items.Add("Pinta-ala");
        Property.Items.Add("Tyyli");
        Property.Items.Add("Korkeus");
        Property.Items.Add("Seinämä");
        Property.Items.Add("Tilavuus");
        Property.Items.Add("Pohjataso");
      }
      else if (Utility.StringEqual(clas, "Ellipsit"))
      {
        Property.Items.Add("Väri");
        Property.Items.Add("Viivaleveys");
        Property.Items.Add("Pituus");
        Property.Items.Add("Pinta-ala");
        Property.Items.Add("Tyyli");
        Property.Items.Add("Korkeus");
        Property.Items.Add("Seinämä");
        Property.Items.Add("Tilavuus");
        Property.Items.Add("Pohjataso");
      }
      else if (Utility.StringEqual(clas, "Tekstit"))
      {
        Property.Items.Add("Väri");
        Property.Items.Add("Tyyli");
        Property.Items.Add("Teksti");
        Property.Items.Add("Korkeus");
        Property.Items.Add("Pituus");
      }
      else if (Utility.StringEqual(clas, "Nuolet"))
      {
        Property.Items.Add("Väri");
        Property.Items.Add("Pituus");
        Property.Items.Add("Tyyli");
        Property.Items.Add("Teksti");
        Property.Items.Add("Korkeus");
      }
      else if (Utility.StringEqual(clas, "Mitoitukset"))
      {
        Property.Items.Add("Väri");
        Property.Items.Add("Tyyli");
        Property.Items.Add("Teksti");
        Property.Items.Add("Pituusmitta");
        Property.Items.Add("Kulmamitta");
      }
      else if (Utility.StringEqual(clas, "Täytöt"))
      {
        Property.Items.Add("Väri");
        Property.Items.Add("Pituus");
        Property.Items.Add("Tyyli");
        Property.Items.Add("Pinta-ala");
        Property.Items.Add("Pohjataso");
      }
      else if (Utility.StringEqual(clas, "Kuvat"))
      {
        // general
      }
      else if (Utility.StringEqual(clas, "Lohkot"))
      {
        // Properties that read insert data are offered only for the block class.
        Property.Items.Add("Lohkonimi");
        Property.Items.Add("Attribuutti");
        Property.Items.Add("Skaala");
        Property.Items.Add("Väri");
        Property.Items.Add("Viivaleveys");
      }

      // Keeps the previous property when the new class offers it, otherwise falls back to
      // "Kuvataso", which is always present. The list was just cleared, so setting an item changes
      // the index and raises Property_SelectedIndexChanged, which rebuilds everything beneath.
      Property.SelectedItem =
        Property.Items.Contains(lastprop) ? lastprop : "Kuvataso";
      Property.EndUpdate();
      // Any class change blanks the hit counters.
      UpdateHits(true);
    }

    private void Property_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Rebuilds the value and sub-property lists for the chosen property, and sets unit, opertxt
      // and opernum before calling OperRemake, which reads them. Cases that fill Property2 leave
      // those fields to Property2_SelectedIndexChanged, raised when a sub-property is selected.
      string clas = Class.Text;
      string prop = Property.Text;
      // Remembered for the next class change.
      lastprop = prop;
      Value.BeginUpdate();
      Property2.BeginUpdate();
      Value.Items.Clear();
      // Value is shown and sorted by default; the colour and line weight cases override this
      // below.
      Value.Visible = true;
      Value.Sorted = true;
      // A sub-property applies only to "Kuvataso", to block attributes and to dimension text;
      // otherwise the sub-property box is disabled.
      Property2.Enabled =
        Utility.StringEqual(prop, "Kuvataso") ||
        (Utility.StringEqual(clas, "Lohkot") && Utility.StringEqual(prop, "Attribuutti")) ||
        Utility.StringEqual(clas, "Mitoitukset") && Utility.StringEqual(prop, "Teksti");
      Property2.Items.Clear();
      // The colour box is removed from the grid on every change. It goes back into the value's
      // cell only for colour properties, where the value box is hidden.
      SelectPanel.Controls.Remove(ValueColor);

      if (Utility.StringEqual(prop, "Kuvataso"))
      {
        Property2.Items.Add("Nimi");
        Property2.Items.Add("Väri");
        Property2.Items.Add("Viivatyyli");
        Property2.Items.Add("Viivaleveys");
        // Selecting "Nimi" raises Property2_SelectedIndexChanged, which sets the unit, flags and
        // value list for the layer name.
        Property2.SelectedItem = "Nimi";
      }
      else if (Utility.StringEqual(prop, "Väri"))
      {
        unit = NumberUnit.Pcs;
        opertxt = false;
        opernum = false;
        OperRemake();
        Value.Visible = false;
        SelectPanel.Controls.Add(ValueColor, 4, 4);
        SelectPanel.SetColumnSpan(ValueColor, 3);
        // Colour choices are refreshed from the current document each time.
        ValueColor.Initialize(false);
        ValueColor.SetDocument(master.Document);
      }
      else if (Utility.StringEqual(prop, "Viivaleveys"))
      {
        unit = NumberUnit.Pcs;
        opertxt = false;
        opernum = false;
        OperRemake();
        // Left unsorted so the list keeps Enum.GetValues order, with the three special values
        // inserted at indices 0 to 2. Match compares list indices and treats indices above 2 as
        // real widths, so this layout must not change.
        Value.Sorted = false;
        foreach (VdConstLineWeight wt in Enum.GetValues(typeof(VdConstLineWeight)))
        {
          if (wt != VdConstLineWeight.LW_DEFAULT &&
              wt != VdConstLineWeight.LW_BYLAYER &&
              wt != VdConstLineWeight.LW_BYBLOCK)
            Value.Items.Add(((int)wt * 0.01).ToString("0.00",
              System.Globalization.CultureInfo.InvariantCulture) + " mm");
        }
        Value.Items.Insert(0, "Oletus");
        Value.Items.Insert(1, "Taso");
        Value.Items.Insert(2, "Lohko");
        // Index 0, "Oletus", is preselected.
        Value.SelectedIndex = 0;
      }
      else if (Utility.StringEqual(prop, "Pituus"))
      {
        // Text length is a character count (Pcs); other lengths are in metres.
        unit = Utility.StringEqual(clas, "Tekstit") ?
          NumberUnit.Pcs : NumberUnit.m;
        opertxt = false;
        opernum = true;
        OperRemake();
      }
      else if (Utility.StringEqual(prop, "Pinta-ala"))
      {
        unit = NumberUnit.m2;
        opertxt = false;
        opernum = true;
        OperRemake();
      }
      else if (Utility.StringEqual(prop, "Korkeus"))
      {
        unit = NumberUnit.m;
        opertxt = false;
        opernum = true;
        OperRemake();
      }
      else if (Utility.StringEqual(prop, "Seinämä"))
      {
        unit = NumberUnit.m2;
        opertxt = false;
        opernum = true;
        OperRemake();
      }
      else if (Utility.StringEqual(prop, "Tilavuus"))
      {
        unit = NumberUnit.m3;
        opertxt = false;
        opernum = true;
        OperRemake();
      }
      else if (Utility.StringEqual(prop, "Pohjataso"))
      {
        unit = NumberUnit.m;
        opertxt = false;
        opernum = true;
        OperRemake();
      }
      else if (Utility.StringEqual(prop, "Skaala"))
      {
        unit = NumberUnit.mm;
        opertxt = false;
        opernum = true;
        OperRemake();
      }
      else if (Utility.StringEqual(prop, "Pituusmitta"))
      {
        unit = NumberUnit.mm;
        opertxt = false;
        opernum = true;
        OperRemake();
      }
      else if (Utility.StringEqual(prop, "Kulmamitta"))
      {
        unit = NumberUnit.Scale;
        opertxt = false;
        opernum = true;
        OperRemake();
      }
      else if (Utility.StringEqual(prop, "Tyyli"))
      {
        // Styles are picked from a list, so only equal and not-equal apply. Where the names come
        // from depends on the class.
        unit = NumberUnit.Pcs;
        opertxt = false;
        opernum = false;
        OperRemake();
        if (Utility.StringEqual(clas, "Viivat") ||
            Utility.StringEqual(clas, "Murtoviivat") ||
            Utility.StringEqual(clas, "Suorakulmiot") ||
            Utility.StringEqual(clas, "Kaaret") ||
            Utility.StringEqual(clas, "Ympyrät") ||
            Utility.StringEqual(clas, "Ellipsit"))
        {
          // Only non-deleted table entries are listed; the same filter applies to every table read
          // below.
          foreach (vdLineType lt in master.Document.LineTypes)
          {
            if (!lt.Deleted)
            {
              Value.Items.Add(lt.Name);
            }
          }
        }
        else if (Utility.StringEqual(clas, "Täytöt"))
        {
          foreach (vdHatchPattern hp in master.Document.HatchPatterns)
          {
            if (!hp.Deleted)
            {
              Value.Items.Add(hp.Name);
            }
          }
        }
        else if (Utility.StringEqual(clas, "Tekstit"))
        {
          foreach (vdTextstyle ts in master.Document.TextStyles)
          {
            if (!ts.Deleted)
            {
              Value.Items.Add(ts.Name);
            }
          }
        }
        else if (Utility.StringEqual(clas, "Mitoitukset") || Utility.StringEqual(clas, "Nuolet"))
        {
          foreach (vdDimstyle ds in master.Document.DimStyles)
          {
            if (!ds.Deleted)
            {
              Value.Items.Add(ds.Name);
            }
          }
        }
      }
      else if (Utility.StringEqual(prop, "Teksti"))
      {
        // For dimensions the text property splits into sub-properties, and the Property2 handler
        // sets unit and flags. Property2 is sorted, so the selected index 0 is the alphabetically
        // first entry, not the first one added.
        if (Utility.StringEqual(Class.Text, "Mitoitukset"))
        {
          Property2.Items.Add("Väri");
          Property2.Items.Add("Tyyli");
          Property2.Items.Add("Teksti");
          Property2.Items.Add("Korkeus");
          Property2.SelectedIndex = 0;
        }
        else
        {
          unit = NumberUnit.Pcs;
          opertxt = true;
          opernum = false;
          OperRemake();
        }
      }
      else if (Utility.StringEqual(prop, "Lohkonimi"))
      {
        unit = NumberUnit.Pcs;
        opertxt = true;
        opernum = false;
        OperRemake();
        // Block names come from non-deleted blocks and can also be typed, because text mode makes
        // the box editable.
        foreach (vdBlock bl in master.Document.Blocks)
        {
          if (!bl.Deleted)
          {
            Value.Items.Add(bl.Name);
          }
        }
      }
      else if (Utility.StringEqual(prop, "Attribuutti"))
      {
        unit = NumberUnit.Pcs;
        opertxt = true;
        opernum = false;
        OperRemake();

        // Collects each distinct attribute tag found on non-deleted inserts of the active layout;
        // the Contains test keeps duplicates out.
        vdEntities ents = master.Document.ActiveLayOut.Entities;
        for (int i = 0; i < ents.Count; i++)
        {
          if (ents[i] is vdInsert)
          {
            vdInsert bi = ents[i] as vdInsert;
            if (!bi.Deleted)
            {
              foreach (vdAttrib atr in bi.Attributes)
              {
                if (!Property2.Items.Contains(atr.TagString))
                  Property2.Items.Add(atr.TagString);
              }
            }
          }
        }
      }

      // Selects the first sub-property when any exist, which raises
      // Property2_SelectedIndexChanged.
      if (Property2.Items.Count > 0)
        Property2.SelectedIndex = 0;
      // Editable text or number entries start with no list item chosen; list-only values start at
      // the first item.
      if (Value.Visible)
        Value.SelectedIndex =
          opertxt || opernum ? -1 : 0;
      Value.EndUpdate();
      Property2.EndUpdate();
      // Any property change blanks the hit counters.
      UpdateHits(true);
    }

    private void Property2_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Rebuilds the value list for the chosen sub-property, and sets unit and flags before
      // OperRemake, as the property handler does for top-level properties.
      string clas = Class.Text;
      string prop = Property.Text;
      string prop2 = Property2.Text;
      Value.BeginUpdate();
      Value.Items.Clear();
      Value.Visible = true;
      Value.Sorted = true;
      SelectPanel.Controls.Remove(ValueColor);

      // Layer names are compared as text, so they get the text operators and can be typed in part.
      if (Utility.StringEqual(prop2, "Nimi"))
      {
        unit = NumberUnit.Pcs;
        opertxt = true;
        opernum = false;
        OperRemake();
        if (Utility.StringEqual(prop, "Kuvataso"))
        {
          foreach (vdLayer lay in master.Document.Layers)
          {
            if (!lay.Deleted)
              Value.Items.Add(lay.Name);
          }
          // No name is preselected, so the user can type one.
          Value.SelectedIndex = -1;
        }
      }
      else if (Utility.StringEqual(prop2, "Viivatyyli"))
      {
        unit = NumberUnit.Pcs;
        opertxt = false;
        opernum = false;
        OperRemake();
        if (Utility.StringEqual(prop, "Kuvataso"))
        {
          foreach (vdLineType lt in master.Document.LineTypes)
          {
            if (!lt.Deleted)
              Value.Items.Add(lt.Name);
          }
          Value.SelectedIndex = 0;
        }
      }
      else if (Utility.StringEqual(prop2, "Viivaleveys"))
      {
        unit = NumberUnit.Pcs;
        opertxt = false;
        opernum = false;
        OperRemake();
        // Same unsorted layout as in Property_SelectedIndexChanged: the special values at indices
        // 0 to 2, then the widths.
        Value.Sorted = false;
        foreach (VdConstLineWeight wt in Enum.GetValues(typeof(VdConstLineWeight)))
        {
          if (wt != VdConstLineWeight.LW_DEFAULT &&
              wt != VdConstLineWeight.LW_BYLAYER &&
              wt != VdConstLineWeight.LW_BYBLOCK)
            Value.Items.Add(((int)wt * 0.01).ToString("0.00",
              System.Globalization.CultureInfo.InvariantCulture) + " mm");
        }
        Value.Items.Insert(0, "Oletus");
        Value.Items.Insert(1, "Taso");
        Value.Items.Insert(2, "Lohko");
        Value.SelectedIndex = 0;
      }
      else if (Utility.StringEqual(prop2, "Väri"))
      {
        unit = NumberUnit.Pcs;
        opertxt = false;
        opernum = false;
        OperRemake();
        Value.Visible = false;
        // The colour box takes the value's cell while the value box is hidden.
        SelectPanel.Controls.Add(ValueColor, 4, 4);
        SelectPanel.SetColumnSpan(ValueColor, 3);
        ValueColor.Initialize(false);
        ValueColor.SetDocument(master.Document);
      }
      else if (Utility.StringEqual(prop2, "Teksti"))
      {
        // Dimension text is compared as free text.
        unit = NumberUnit.Pcs;
        opertxt = true;
        opernum = false;
        OperRemake();
      }
      else if (Utility.StringEqual(prop2, "Tyyli"))
      {
        unit = NumberUnit.Pcs;
        opertxt = false;
        opernum = false;
        OperRemake();
        if (Utility.StringEqual(prop, "Teksti"))
        {
          foreach (vdTextstyle ts in master.Document.TextStyles)
          {
            if (!ts.Deleted)
            {
              Value.Items.Add(ts.Name);
            }
          }
          Value.SelectedIndex = 0;
        }
      }
      else if (Utility.StringEqual(prop2, "Korkeus"))
      {
        // Dimension text height is a number in metres.
        unit = NumberUnit.m;
        opertxt = false;
        opernum = true;
        OperRemake();
      }
      Value.EndUpdate();
      UpdateHits(true);
    }

    private void Oper_SelectedIndexChanged(object sender, EventArgs e)
    {
      // With "Kaikki" the value is ignored, so both value inputs are disabled. Match tests the
      // operator by index 0, which OperRemake always gives to "Kaikki".
      bool all = Utility.StringEqual(Oper.Text, "Kaikki");
      Value.Enabled = !all;
      ValueColor.Enabled = !all;
      UpdateHits(true);
    }
    
    private void OperRemake()
    {
      // Rebuilds the value title and the operator list from unit, opertxt and opernum, so callers
      // must set those first. The suffix follows the unit, for example " (m2)" for areas; Pcs adds
      // none.
      string value = "          Arvo";
      switch (unit)
      {
        case NumberUnit.m:
          value += " (m)";
          break;
        case NumberUnit.mm:
          value += " (mm)";
          break;
        case NumberUnit.m2:
          value += " (m2)";
          break;
        case NumberUnit.m3:
          value += " (m3)";
          break;
        case NumberUnit.Scale:
          // The angle suffix depends on whether the document's angle unit is gons.
          if (master.Document.aunits.UType == AUnits.AUnitType.Gons)
          {
            value += " (gooni)";
          }
          else
          {
            value += " (aste)";
          }
          break;
      }

      ValueTitle.Text = value;
      Oper.BeginUpdate();
      // Saved before clearing, so the previous operator survives the rebuild when the new list
      // still has it.
      lastoper = Oper.Text;
      // Text and number modes let the user type; other modes limit the value to list items.
      Value.DropDownStyle =
        opertxt || opernum ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
      // Every list starts with "Kaikki", "Yhtäsuuri" and "Erisuuri". Each item is added together
      // with an image, so the item and image lists keep the same count and order.
      Oper.Items.Clear();
      Oper.ImageList.Images.Clear();
      Oper.Items.Add("Kaikki");
      Oper.ImageList.Images.Add(Resources.Null);
      Oper.Items.Add("Yhtäsuuri");
      Oper.ImageList.Images.Add(Resources.OpEqual);
      Oper.Items.Add("Erisuuri");
      Oper.ImageList.Images.Add(Resources.OpNonEq);
      if (opernum)
      {
        Oper.Items.Add("Pienempi");
        Oper.ImageList.Images.Add(Resources.OpLess);
        Oper.Items.Add("Suurempi");
        Oper.ImageList.Images.Add(Resources.OpGreat);
        // Numbers get a starting value, "0" for the text class and "0.000" otherwise. Tag mirrors
        // it so Escape can restore it.
        if (Utility.StringEqual(Class.Text, "Tekstit"))
        {
          Value.Text = "0";
          Value.Tag = Value.Text;
        }
        else
        {
          Value.Text = "0.000";
          Value.Tag = Value.Text;
        }
      }
      else if (opertxt)
      {
        // Attribute values can also be ordered with NumberCompare, so they get less and greater as
        // well.
        if (Utility.StringEqual(Property.Text, "Attribuutti"))
        {
          Oper.Items.Add("Pienempi");
          Oper.ImageList.Images.Add(Resources.OpLess);
          Oper.Items.Add("Suurempi");
          Oper.ImageList.Images.Add(Resources.OpGreat);
        }
        Oper.Items.Add("Alkaa");
        Oper.ImageList.Images.Add(Resources.Null);
        Oper.Items.Add("Päättyy");
        Oper.ImageList.Images.Add(Resources.Null);
        Oper.Items.Add("Sisältää");
        Oper.ImageList.Images.Add(Resources.Null);
        Value.Text = "";
        Value.Tag = Value.Text;
      }
      else if (Utility.StringEqual(Property.Text, "Kuvataso") &&
          Utility.StringEqual(Property2.Text, "Viivaleveys") ||
          Utility.StringEqual(Property.Text, "Viivaleveys"))
      {
        Oper.Items.Add("Pienempi");
        Oper.ImageList.Images.Add(Resources.OpLess);
        Oper.Items.Add("Suurempi");
        Oper.ImageList.Images.Add(Resources.OpGreat);
      }
      // Falls back to "Kaikki", which is always first, when the saved operator is gone.
      Oper.SelectedItem =
        Oper.Items.Contains(lastoper) ? lastoper : "Kaikki";
      Oper.EndUpdate();
    }

    public static int NumberCompare(vdDocument doc, string a, string b)
    {
      // Returns -1, 0 or 1, reading both strings in metres. When neither parse gives NaN, the
      // numbers are compared. Otherwise ParseNumber splits each string into a prefix and a
      // trailing integer. Equal prefixes, ignoring case, compare by that integer, so "B2" against
      // "B10" gives -1. Different prefixes give 0, so such pairs are neither less nor greater.
      int ret;
      double ad = Utility.NumberValue(doc, a, NumberUnit.m);
      double bd = Utility.NumberValue(doc, b, NumberUnit.m);
      if (!Double.IsNaN(ad) && !Double.IsNaN(bd))
      {
        if (ad < bd)
          ret = -1;
        else if (ad > bd)
          ret = 1;
        else
          ret = 0;
      }
      else
      {
        string an = "";
        string bn = "";
        long au = 0;
        long bu = 0;
        ParseNumber(a, ref an, ref au);
        ParseNumber(b, ref bn, ref bu);
        ret = String.Compare(an, bn, true);
        if (ret == 0)
          ret = au < bu ? -1 : au > bu ? 1 : 0;
        else
          ret = 0;
      }
      return ret;
    }

    public static void ParseNumber(string text, ref string prefix, ref long number)
    {
      // Splits text into a prefix and the run of ASCII digits at its end, scanning from the last
      // character backwards. "A12" gives "A" and 12, "12A" gives "12A" and 0, and an empty string
      // gives "" and 0. A digit run beyond the Int64 range makes Int64.Parse throw
      // OverflowException.
      string num = "";
      for (int i = text.Length - 1; i >= 0; --i)
      {
        char c = text[i];
        if ("1234567890".IndexOf(c) == -1)
          break;
        num = c.ToString() + num;
        // Each digit is cut off the text, so whatever remains when the loop stops is the prefix.
        text = text.Remove(i);
      }
      prefix = text;
      if (String.IsNullOrEmpty(num))
        number = 0;
      else
        number = Int64.Parse(num);
    }

    private bool Match(vdFigure fig)
    {
      // Decides whether one figure meets the dialog's current condition. Null or deleted figures,
      // and figures on frozen or locked layers, never match.
      if (fig == null)
        return false;
      if (fig.Deleted || fig.Layer.Frozen || fig.Layer.Lock)
        return false;
      
      bool match = true;
      
      string clas = Class.Text;
      string prop = Property.Text;
      string prop2 = Property2.Text;
      string oper = Oper.Text;
      string value = Value.Text;
      // The typed value parsed in the current unit; only the numeric comparison group uses it.
      double valued = Utility.NumberValue(master.Document, value, unit);
      Color valuec = ValueColor.Color;
      string tempprop = "";
      double tempnum = 0;
      Color tempcol = null;

      // The class test uses Class.SelectedIndex, so it depends on the class box keeping the
      // designer's item order (that box is not sorted). Index 0 accepts every figure.
      if (Class.SelectedIndex != 0)
      {
        switch (Class.SelectedIndex)
        {
          case 1:
            match = fig is vdLine;
            break;
          case 2:
            match = fig is vdRect;
            break;
          case 3:
            match = fig is vdPolyline;
            break;
          case 4:
            match = fig is vdArc;
            break;
          case 5:
            match = fig is vdCircle;
            break;
          case 6:
            match = fig is vdEllipse;
            break;
          case 7:
            // The text class accepts both vdText and vdMText.
            match = fig is vdText || fig is vdMText;
            break;
          case 8:
            match = fig is vdLeader;
            break;
          case 9:
            match = fig is vdDimension;
            break;
          case 10:
            match = fig is vdPolyhatch;
            break;
          case 11:
            match = fig is vdImage;
            break;
          case 12:
            match = fig is vdInsert;
            break;
        }
      }

      if (match && Oper.SelectedIndex != 0) // (!Kaikki)
      {
        // Reset to false, so only a comparison below can make the figure match.
        match = false;

        double l = 0;
        double a = 0;
        double b = 0;
        double c = 0;
        double e = 0;
        double s = 0;
        // Same six measurements as the pick code in Execute. Figures that are not curves or
        // polyhatches keep zeros, so a numeric condition compares them as 0.
        if (fig is vdCurve || fig is vdPolyhatch)
        {
          CalcCommands.ReadItemInfo(fig, master.Settings.Tolerance,
            out l, out a, out b, out c, out e, out s);
        }

        // Each branch reads the figure's value into the slot its comparison group uses: tempprop
        // for text and list values, tempnum for measurements, tempcol for colours.
        if (Utility.StringEqual(prop, "Kuvataso"))
        {
          if (Utility.StringEqual(prop2, "Nimi"))
            tempprop = fig.Layer.Name;
          else if (Utility.StringEqual(prop2, "Väri"))
            tempcol = fig.Layer.PenColor;
          else if (Utility.StringEqual(prop2, "Viivatyyli"))
            tempprop = fig.Layer.LineType.Name;
          else if (Utility.StringEqual(prop2, "Viivaleveys"))
          {
            var wt = fig.Layer.LineWeight;
            if (wt == VdConstLineWeight.LW_DEFAULT)
              tempprop = "Oletus";
            else if (wt == VdConstLineWeight.LW_BYLAYER)
              tempprop = "Taso";
            else if (wt == VdConstLineWeight.LW_BYBLOCK)
              tempprop = "Lohko";
            else
              tempprop =
                ((int)wt * 0.01).ToString("0.00",
                  System.Globalization.CultureInfo.InvariantCulture) + " mm";
          }
        }
        else if (Utility.StringEqual(prop, "Attribuutti"))
        {
          if (fig is vdInsert)
          {
            foreach (vdAttrib atr in (fig as vdInsert).Attributes)
            {
              if (Utility.StringEqual(atr.TagString, prop2))
              {
                tempprop = (fig as vdInsert).Attributes.FindTagName(prop2).ValueString;
                break;
              }
            }
          }
        }
        else if (Utility.StringEqual(prop, "Lohkonimi"))
        {
          tempprop = (fig as vdInsert).Block.Name;
        }
        else if (Utility.StringEqual(prop, "Teksti"))
        {
          // For dimension text the sub-property chooses which field is read. Height goes to the
          // numeric group and colour to the colour group.
          if (Utility.StringEqual(clas, "Mitoitukset") && fig is vdDimension)
          {
            vdDimension dim = fig as vdDimension;
            if (Utility.StringEqual(prop2, "Väri"))
              tempcol = dim.TextColor;
            else if (Utility.StringEqual(prop2, "Tyyli"))
              tempprop = dim.TextStyle.Name;
            else if (Utility.StringEqual(prop2, "Teksti"))
              tempprop = dim.dimText;
            else if (Utility.StringEqual(prop2, "Korkeus"))
              tempnum = dim.TextHeight;
          }
          else if (fig is vdText)
            tempprop = (fig as vdText).TextString;
          else if (fig is vdMText)
            tempprop = (fig as vdMText).TextString;
          else if (fig is vdLeader && (fig as vdLeader).LeaderMText != null)
            tempprop = (fig as vdLeader).LeaderMText.TextString;
        }
        else if (Utility.StringEqual(prop, "Viivaleveys"))
        {
          var wt = fig.LineWeight;
          if (wt == VdConstLineWeight.LW_DEFAULT)
            tempprop = "Oletus";
          else if (wt == VdConstLineWeight.LW_BYLAYER)
            tempprop = "Taso";
          else if (wt == VdConstLineWeight.LW_BYBLOCK)
            tempprop = "Lohko";
          else
            tempprop =
              ((int)wt * 0.01).ToString("0.00",
                System.Globalization.CultureInfo.InvariantCulture) + " mm";
        }
        else if (Utility.StringEqual(prop, "Väri"))
        {
          tempcol = fig.PenColor;
        }
        else if (Utility.StringEqual(prop, "Pituus"))
        {
          // Curves and hatches give their measured length; text figures give a character count.
          if (fig is vdCurve || fig is vdPolyhatch)
            tempnum = l;
          else if (fig is vdText)
            tempnum = (fig as vdText).TextString.Length;
          else if (fig is vdMText)
            tempnum = (fig as vdMText).TextString.Length;
          else if (fig is vdLeader && (fig as vdLeader).LeaderMText != null)
            tempnum = (fig as vdLeader).LeaderMText.TextString.Length;
        }
        else if (Utility.StringEqual(prop, "Pinta-ala"))
        {
          tempnum = a;
        }
        else if (Utility.StringEqual(prop, "Korkeus"))
        {
          if (fig is vdCurve)
            tempnum = c;
          else if (fig is vdText)
            tempnum = (fig as vdText).Height;
          else if (fig is vdMText)
            tempnum = (fig as vdMText).Height;
          else if (fig is vdLeader && (fig as vdLeader).LeaderMText != null)
            tempnum = (fig as vdLeader).LeaderMText.Height;
        }
        else if (Utility.StringEqual(prop, "Seinämä"))
        {
          tempnum = e;
        }
        else if (Utility.StringEqual(prop, "Tilavuus"))
        {
          tempnum = s;
        }
        else if (Utility.StringEqual(prop, "Pohjataso"))
        {
          tempnum = b;
        }
        else if (Utility.StringEqual(prop, "Pituusmitta"))
        {
          // Figures that are not linear dimensions are rejected outright, whatever the operator,
          // including "Erisuuri".
          if (fig is vdDimension)
          {
            if (!((fig as vdDimension).dimType.Equals(VdConstDimType.dimAngular3P)))
              tempnum = (fig as vdDimension).Measurement;
            else
              return false;
          }
          else
            return false;
        }
        else if (Utility.StringEqual(prop, "Kulmamitta"))
        {
          if (fig is vdDimension)
          {
            // Only three-point angular dimensions pass. In gon units the value is scaled by
            // 400/360, as in the pick code.
            if ((fig as vdDimension).dimType.Equals(VdConstDimType.dimAngular3P))
              tempnum = master.Document.aunits.UType == AUnits.AUnitType.Gons ?
                (fig as vdDimension).Measurement * 400.0 / 360.0 :
                  (fig as vdDimension).Measurement;
            else
              return false;
          }
          else
            return false;
        }
        else if (Utility.StringEqual(prop, "Tyyli"))
        {
          if (fig is vdCurve)
          {
            // A "ByLayer" line type resolves to the layer's line type, as in the pick code.
            if (Utility.StringEqual((fig as vdCurve).LineType.Name, "ByLayer"))
              tempprop = (fig as vdCurve).Layer.LineType.Name;
            else
              tempprop = (fig as vdCurve).LineType.Name;
          }
          else if (fig is vdText)
            tempprop = (fig as vdText).Style.Name;
          else if (fig is vdMText)
            tempprop = (fig as vdMText).Style.Name;
          else if (fig is vdLeader)
            tempprop = (fig as vdLeader).Style.Name;
          else if (fig is vdDimension)
            tempprop = (fig as vdDimension).Style.Name;
          else if (fig is vdPolyhatch && (fig as vdPolyhatch).HatchProperties != null)
            tempprop = (fig as vdPolyhatch).HatchProperties.HatchPattern.Name;
        }
        else if (Utility.StringEqual(prop, "Skaala"))
        {
          if (fig is vdInsert)
            tempnum = (fig as vdInsert).Xscale;
        }

        // Comparison
        if (Utility.StringEqual(prop, "Teksti") && Utility.StringEqual(prop2, "Korkeus") ||
            Utility.StringEqual(prop, "Pituus") ||
            Utility.StringEqual(prop, "Skaala") ||
            Utility.StringEqual(prop, "Pinta-ala") ||
            Utility.StringEqual(prop, "Korkeus") ||
            Utility.StringEqual(prop, "Pituusmitta") ||
            Utility.StringEqual(prop, "Kulmamitta") ||
            Utility.StringEqual(prop, "Seinämä") ||
            Utility.StringEqual(prop, "Tilavuus") ||
            Utility.StringEqual(prop, "Pohjataso"))
        {
          // The tolerance starts from the settings and is scaled to the unit. In millimetre
          // documents areas use tol×1000, volumes tol×1000000 and angles tol/1000, and counts
          // always use 0.01. Equality allows half the tolerance either way: with tol 0.001, value
          // 2.000 and figure 2.0004 differ by 0.0004 ≤ 0.0005 and match. Less and greater need a
          // gap beyond that half.
          double tol = master.Settings.Tolerance;
          if (Utility.UnitIsMM(master.Document) && unit == NumberUnit.m2)
            tol *= 1000;
          else if (Utility.UnitIsMM(master.Document) && unit == NumberUnit.m3)
            tol *= 1000000;
          if (unit == NumberUnit.Pcs)
            tol = 0.01;
          else if (Utility.UnitIsMM(master.Document) && unit == NumberUnit.Scale)
            tol /= 1000; // Mittayksikkö
          if (Utility.StringEqual(oper, "Yhtäsuuri"))
            match = Math.Abs(valued - tempnum) <= tol / 2;
          else if (Utility.StringEqual(oper, "Erisuuri"))
            match = Math.Abs(valued - tempnum) > tol / 2;          
          else if (Utility.StringEqual(oper, "Pienempi"))
            match = tempnum + tol / 2 < valued;
          else if (Utility.StringEqual(oper, "Suurempi"))
            match = tempnum - tol / 2 > valued;
        }
        else if (Utility.StringEqual(prop, "Teksti") && !Utility.StringEqual(clas, "Mitoitukset") ||
            Utility.StringEqual(prop, "Teksti") && Utility.StringEqual(prop2, "Tyyli") ||
            Utility.StringEqual(prop, "Teksti") && Utility.StringEqual(prop2, "Teksti") ||
            Utility.StringEqual(prop, "Attribuutti") ||
            Utility.StringEqual(prop, "Tyyli") ||
            Utility.StringEqual(prop, "Viivatyyli") ||
            Utility.StringEqual(prop, "Lohkonimi") ||
            Utility.StringEqual(prop, "Kuvataso") && Utility.StringEqual(prop2, "Nimi") ||
            Utility.StringEqual(prop, "Kuvataso") && Utility.StringEqual(prop2, "Viivatyyli"))
        {
          // Equality uses Utility.StringEqual. Starts and ends ignore case under the invariant
          // culture, and contains lowercases both sides. Less and greater need both strings
          // non-empty and use NumberCompare.
          if (Utility.StringEqual(oper, "Yhtäsuuri"))
            match = Utility.StringEqual(tempprop, value);
          else if (Utility.StringEqual(oper, "Erisuuri"))
            match = !Utility.StringEqual(tempprop, value);
          else if (Utility.StringEqual(oper, "Alkaa"))
            match = tempprop.StartsWith(
              value, true, System.Globalization.CultureInfo.InvariantCulture);
          else if (Utility.StringEqual(oper, "Päättyy"))
            match = tempprop.EndsWith(
              value, true, System.Globalization.CultureInfo.InvariantCulture);
          else if (Utility.StringEqual(oper, "Sisältää"))
            match = tempprop.ToLowerInvariant().Contains(
              value.ToLowerInvariant());
          else if (Utility.StringEqual(oper, "Pienempi"))
            match = !Utility.StringEmpty(tempprop) &&
              !Utility.StringEmpty(value) &&
              NumberCompare(master.Document, tempprop, value) == -1;
          else if (Utility.StringEqual(oper, "Suurempi"))
            match = !Utility.StringEmpty(tempprop) &&
              !Utility.StringEmpty(value) &&
              NumberCompare(master.Document, tempprop, value) == 1;
        }
        else if (Utility.StringEqual(prop, "Kuvataso") && Utility.StringEqual(prop2, "Viivaleveys") ||
          Utility.StringEqual(prop, "Viivaleveys"))
        {
          // Line weights compare by their index in the value list: indices 0 to 2 are the special
          // names, higher ones real widths in Enum.GetValues order. Less and greater ignore the
          // specials; indices 5 and 7 give less. Text missing from the list gives -1.
          int valueo = Value.FindStringExact(value);
          int tempf = Value.FindStringExact(tempprop);
          if (Utility.StringEqual(oper, "Yhtäsuuri"))
            match = tempf == valueo;
          else if (Utility.StringEqual(oper, "Erisuuri"))
            match = tempf != valueo;
          else if (Utility.StringEqual(oper, "Pienempi"))
            match = tempf > 2 && valueo > 2 && tempf < valueo;
          else if (Utility.StringEqual(oper, "Suurempi"))
            match = tempf > 2 && valueo > 2 && tempf > valueo;
        }
        else if (Utility.StringEqual(prop, "Väri") ||
            Utility.StringEqual(prop, "Kuvataso") && Utility.StringEqual(prop2, "Väri") ||
            Utility.StringEqual(prop, "Teksti") && Utility.StringEqual(prop2, "Väri"))
        {
          // Colours support only equal and not-equal, through vdColor.Equals.
          if (Utility.StringEqual(oper, "Yhtäsuuri"))
            match = tempcol.Equals(valuec);
          else if (Utility.StringEqual(oper, "Erisuuri"))
            match = !tempcol.Equals(valuec);
        }
      }
      return match;
    }

    private void Value_Validating(object sender, CancelEventArgs e)
    {
      // Runs from the Validating event, from Enter and Escape, from CheckValidation with the
      // active control, and from Execute with a null sender. In number mode the text is checked by
      // Utility.NumberValidate; a failure cancels only when the sender is Value or null.
      Control input = sender as Control;
      vdDocument doc = master.Document;
      bool isnum;
      double num = 0;

      e.Cancel = false;
      if (opernum)
      {
        isnum = Utility.NumberValidate(
          doc, Value.Text, out num, double.NaN, unit, false);
        if (sender == null || sender == Value)
          e.Cancel = e.Cancel || !isnum;
        // A valid number typed into Value is rewritten in the unit's standard format.
        if (isnum && sender == Value)
        {
          Value.Text = Utility.NumberFormat(master, num, unit);
        }
      }

      // With a real sender, a rejected number keeps focus in the box, selects its text and beeps.
      // A null sender focuses nothing.
      if (e.Cancel && sender != null)
      {
        (input as TextComboBox).Focus();
        (input as TextComboBox).SelectAll();
        Utility.Beep();
      }
      else if (opernum || opertxt)
      {
        // An accepted text or number becomes the point that Escape restores.
        Value.Tag = Value.Text;
      }
      
      // Runs on every path, so any edit or validation blanks the hit counters.
      UpdateHits(true);
    }

    private void Value_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
    {
      // Marks Enter and Escape as input keys so Value_KeyDown receives them. Otherwise Escape
      // would trigger the form's cancel button and close the dialog.
      if (e.KeyCode == Keys.Enter ||
          e.KeyCode == Keys.Escape)
      {
        e.IsInputKey = true;
      }
    }

    private void Value_KeyDown(object sender, KeyEventArgs e)
    {
      Control input = sender as Control;

      if (e.KeyCode == Keys.Enter)
      {
        // Enter validates without leaving the box and suppresses the key.
        Value_Validating(sender, new CancelEventArgs(false));
        e.SuppressKeyPress = true;
        return;
      }
      else if (e.KeyCode == Keys.Escape)
      {
        // Escape restores the last accepted text kept in Tag, then revalidates so the counters
        // reset.
        input.Text = input.Tag as string;
        e.SuppressKeyPress = true;
        Value_Validating(sender, new CancelEventArgs());
      }
    }

    private bool CheckValidation()
    {
      // Validates the active control before an action runs. The result is false only in number
      // mode with Value active and an invalid number; with no active control the action is
      // allowed.
      if (ActiveControl != null)
      {
        CancelEventArgs args = new CancelEventArgs();
        Value_Validating(ActiveControl, args);
        return (!args.Cancel);
      }
      return true;
    }

    private void ValuePick_Click(object sender, EventArgs e)
    {
      // Refuses to pick while the value is invalid. Otherwise it flags the pick and closes;
      // Execute then runs the pick and reopens the dialog.
      if (!CheckValidation())
      {
        return;
      }
      pick = true;
      Close();
    }

    // Input

    private void SelectButton_Click(object sender, EventArgs e)
    {
      // Nothing is changed while the typed value is rejected.
      if (!CheckValidation())
      {
        return;
      }
      vdSelection sel = master.Selection;     
      vdEntities ents = master.Document.ActiveLayOut.Entities;
      // Selection events are frozen and undo recording is disabled around the loop. Each
      // FreezeEvents true/false pair and each PushEnable(false)/PopEnable pair must stay balanced,
      // so no exit may sit between them.
      sel.FreezeEvents = true;
      sel.Document.UndoHistory.PushEnable(false);
      // This local total shadows the field and serves as the loop bound and the progress
      // denominator.
      int total = ents.Count;
      for (int i = 0; i < total; i++)
      {
        master.Progress.Percent(Utility.Percent(i, total));
        vdFigure fig = ents[i];
        // FindItem keeps already selected entities from being added twice.
        if (!fig.Deleted && !fig.Layer.Frozen && !fig.Layer.Lock &&
            !sel.FindItem(fig) && Match(fig))
        {
          // Invalidated both before and after the highlight change, so the old and the new
          // appearance are both redrawn.
          fig.Invalidate();
          sel.AddItem(fig, false, vdSelection.AddItemCheck.None);
          fig.HighLight = true;
          fig.ShowGrips = true;
          fig.Invalidate();
        }
      }
      // Clears the progress bar, then restores undo recording and events in reverse order of setup
      // before refreshing the counter text.
      master.Progress.Percent(0);
      sel.Document.UndoHistory.PopEnable();
      sel.FreezeEvents = false;
      SelectedTotal.Text = GetSelectedTotalText();
      UpdateHits(true);
    }

    private void ReleaseButton_Click(object sender, EventArgs e)
    {
      if (!CheckValidation())
      {
        return;
      }
      // Removes each selected entity that matches, with the same event and undo bracketing as
      // SelectButton_Click.
      vdSelection sel = master.Selection;
      vdEntities ents = master.Document.ActiveLayOut.Entities;
      sel.FreezeEvents = true;
      sel.Document.UndoHistory.PushEnable(false);
      int total = ents.Count;
      for (int i = 0; i < total; i++)
      {
        master.Progress.Percent(Utility.Percent(i, total));
        vdFigure fig = ents[i];
        if (!fig.Deleted && !fig.Layer.Frozen && !fig.Layer.Lock &&
            sel.FindItem(fig) && Match(fig))
        {
          sel.RemoveItem(fig);
          fig.Invalidate();
          fig.HighLight = false;
          fig.ShowGrips = false;
          fig.Invalidate();
        }
      }
      master.Progress.Percent(0);
      sel.Document.UndoHistory.PopEnable();
      sel.FreezeEvents = false;
      SelectedTotal.Text = GetSelectedTotalText();
      UpdateHits(true);
    }

    private void FilterButton_Click(object sender, EventArgs e)
    {
      if (!CheckValidation())
      {
        return;
      }
      // Keeps only matching entities selected: any selected entity that fails Match is removed,
      // the inverse of the release test.
      vdSelection sel = master.Selection;
      vdEntities ents = master.Document.ActiveLayOut.Entities;
      sel.FreezeEvents = true;
      sel.Document.UndoHistory.PushEnable(false);
      int total = ents.Count;
      for (int i = 0; i < total; i++)
      {
        master.Progress.Percent(Utility.Percent(i, total));
        vdFigure fig = ents[i];
        if (!fig.Deleted && !fig.Layer.Frozen && !fig.Layer.Lock &&
            sel.FindItem(fig) && !Match(fig))
        {
          sel.RemoveItem(fig);
          fig.Invalidate();
          fig.HighLight = false;
          fig.ShowGrips = false;
          fig.Invalidate();
        }
      }
      master.Progress.Percent(0);
      sel.Document.UndoHistory.PopEnable();
      sel.FreezeEvents = false;
      SelectedTotal.Text = GetSelectedTotalText();
      UpdateHits(true);
    }

    private void UpdateHitsButton_Click(object sender, EventArgs e)
    {
      if (!CheckValidation())
      {
        return;
      }
      // Counts with reset false, which fills the labels and disables this button until the next
      // condition change.
      UpdateHits(false);
    }
    
    private void UpdateHits(bool reset)
    {
      // With reset true, only blanks the three labels and enables the count button. With reset
      // false, it scans the active layout's non-deleted entities on unfrozen, unlocked layers and
      // counts three groups: matches without grips, which the add button would add; matches with
      // grips, which release would remove; and non-matches with grips, which filter would remove.
      // ShowGrips serves as the selected state here, while the buttons test selection with
      // FindItem.
      int count1 = 0;
      int count2 = 0;
      int count3 = 0;
      if (!reset)
      {
        vdEntities ents = master.Document.ActiveLayOut.Entities;
        int total = ents.Count;
        for (int i = 0; i < total; i++)
        {
          master.Progress.Percent(Utility.Percent(i, total));
          vdFigure fig = ents[i];
          if (!fig.Deleted && !fig.Layer.Frozen && !fig.Layer.Lock)
          {
            bool match = Match(fig);
            if (!fig.ShowGrips)
            {
              if (match)
                ++count1;
            }
            else if (match)
              ++count2;
            else
              ++count3;
          }
        }
        master.Progress.Percent(0);
      }
      SelectLabel.Text =
        reset ? "" : count1.ToString() + " osuma(a)";
      ReleaseLabel.Text =
        reset ? "" : count2.ToString() + " osuma(a)";
      FilterLabel.Text =
        reset ? "" : count3.ToString() + " osuma(a)";
      // Enabled only while the labels show no counts, which is after any call with reset true.
      UpdateHitsButton.Enabled = reset;
    }
  }
}
