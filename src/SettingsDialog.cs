/*
 * Modal settings dialog that loads user-interface, drawing and IFC options from stored settings,
 * lets the user edit them, and writes them back only when the dialog closes with OK. Execute
 * drives the whole flow: it fills the controls, then shows the dialog in a loop. The loop is
 * needed because the point-pick buttons close the dialog with a pick code so the user can click in
 * the drawing, after which the dialog is shown again with the new base point or limits. MenuUpdate
 * rebuilds toggle images, toggle texts and the coordinate boxes from the current state, and
 * Button_Click flips toggle state before calling it. Value_Validating checks the numeric text
 * fields, and CheckValidation reruns that check before the dialog's buttons act, apart from
 * cancel.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using VectorDraw.Geometry;

namespace mm
{
   /// <summary>
   /// Holds its own working copies of the base point and limits, so a cancelled dialog leaves the
   /// document's values untouched.
   /// </summary>
   internal class SettingsDialog : Form
   {
      /// <summary>
      /// Owner form; supplies the Document and the number formatting used throughout.
      /// </summary>
      private MasterForm master;
      /// <summary>
      /// True while MenuUpdate rewrites controls, so that Button_Click and Value_Validating return
      /// early instead of reacting to those programmatic changes.
      /// </summary>
      private bool updating;
      /// <summary>
      /// Pick request: 0 none, 1 base point, 2 limits. BasePick_Click and LimitPick_Click set it
      /// before closing, and the Execute loop reads it and resets it to 0.
      /// </summary>
      private int pick;
      /// <summary>
      /// Working base point; copied to doc.BasePoint only on OK.
      /// </summary>
      private gPoint basepoint;
      /// <summary>
      /// Working limits box; replaced by picks or LimitAuto, copied to doc.Limits on OK, and
      /// disposed in Dispose.
      /// </summary>
      private Box limits;

      /// <summary>
      /// Container that owns the Tooltip; disposed in Dispose.
      /// </summary>
      private System.ComponentModel.IContainer components;
      private GroupBox UserGroup;
      private GroupBox DrawingGroup;
      private TextBox GridSize;
      private TextBox Base;
      private TextBox LimitLT;
      private TextBox LimitRB;
      private Button CloseButton;
      private Button OKButton;
      private GroupBox SurveyGroup;
      private TextBox Tolerance;
      private TextBox MarkSize;
      private TextBox MarginRight;
      private TextBox MarginLeft;
      private TextBox MarginDn;
      private TextBox MarginUp;
      private Label ActivateLabel;
      private ToolButton AutoActivate;
      private Label BackLabel;
      private Label AxisLabel;
      private ToolButton Axis;
      private Label PointingLabel;
      private Label RollLabel;
      private Label CursorLabel;
      private Label OpenGLLAbel;
      private Label SelPreviewLabel;
      private Label LockSnapLabel;
      private Label LockFadeLabel;
      private Label LockLabel;
      private ToolButton OpenGL;
      private ToolButton SelPreview;
      private ToolButton LockSnap;
      private ToolButton LockFade;
      private ToolButton Lock;
      private ToolButton CursorSmall;
      private ToolButton CursorLarge;
      private Label LinearLabel;
      private Label AnglePrecisionLabel;
      private Label ToleranceLabel;
      private Label SizeLabel;
      private Label GridLabel;
      private Label BaseLabel;
      private Label LimitLabelLT;
      private Label LimitLabelRB;
      private ToolButton BasePick;
      private ToolTip Tooltip;
      private ToolButton LimitPick;
      private ToolButton LimitAuto;
      private Label MarginLabel;
      private Label FormatLabel;
      private Label AlignPtLabel;
      private ToolButton AlignPt;
      private TextComboBox MPrecision;
      private TextComboBox MMPrecision;
      private TextComboBox AnglePrecision;
      private TextComboBox Format;
      private ToolButton RollDn;
      private ToolButton PointingTouch;
      private ToolButton RollUp;
      private ToolButton PointingMouse;
      private ToolButton BackBlack;
      private ToolButton BackWhite;
      private TableLayoutPanel UserPanel;
      private TableLayoutPanel DrawingPanel;
      private TableLayoutPanel SurveyPanel;
      private Label AngleLabel;
      private TextComboBox AngleUnit;
      private TextComboBox AngleDirection;
      private Label BackgroundLabel;
      private ToolButton Background;
      private GroupBox IfcGroup;
      private TableLayoutPanel IfcPanel;
      private ToolButton IfcLight;
      private ToolButton IfcFurnishing;
      private ToolButton IfcFastener;
      private ToolButton IfcReinforcing;
      private ToolButton IfcProxy;
      private Label IfcProxyLabel;
      private Label IfcStairsLabel;
      private ToolButton IfcStairs;
      private ToolButton IfcDoor;
      private Label IfcFurnishingLabel;
      private Label IfcLightLabel;
      private Label IfcFastenerLabel;
      private Label IfcReinforcingLabel;
      private Label IfcDoorLabel;
      private ToolButton StartSettings;
      private ToolButton Start;
      private Label StartLabel;

      public SettingsDialog()
      {
         InitializeComponent();
      }

      /// <summary>
      /// Returns true only when the user confirmed with OK and every setting was written back; any
      /// other close writes nothing.
      /// </summary>
      public static bool Execute(MasterForm master)
      {
         var doc = master.Document;
         bool ok = false;

         var dialog = new SettingsDialog();
         dialog.master = master;

         // initialize

         dialog.AutoActivate.Checked = (Utility.SettingRead("Käyttö", "Aktivoi", 0) != 0);
         dialog.BackBlack.Checked = (Utility.SettingRead("Käyttö", "Musta", 1) != 0);
         dialog.Axis.Checked = (Utility.SettingRead("Käyttö", "Akselit", 1) != 0);

         // A stored Kosketus of 0 means mouse and nonzero means touch; the save step writes the
         // inverse of PointingMouse to keep that meaning.
         dialog.PointingMouse.Checked = (Utility.SettingRead("Käyttö", "Kosketus", 0) == 0);

         int roll = Utility.SettingRead("Käyttö", "Rulla", 0);
         // Clamp the stored value to 0..3. Values 0 and 1 select RollUp and 2 and 3 select RollDn;
         // on save only 0 or 2 is written, so a stored 3 comes back as 2.
         roll = Math.Max(Math.Min(roll, 3), 0);
         dialog.RollUp.Checked = roll <= 1;

         // A stored 0 selects CursorSmall; the default of 1 selects the large cursor. The save
         // step writes CursorLarge, which MenuUpdate keeps as the opposite of CursorSmall.
         dialog.CursorSmall.Checked = (Utility.SettingRead("Käyttö", "Osoitin", 1) == 0);

         dialog.OpenGL.Checked = (Utility.SettingRead("Käyttö", "Kiihdytys", 0) != 0);

         dialog.LockSnap.Checked = (Utility.SettingRead("Käyttö", "Täyslukko", 0) != 0);
         dialog.LockFade.Checked = (Utility.SettingRead("Käyttö", "Häivytys", 1) != 0);
         dialog.SelPreview.Checked = (Utility.SettingRead("Käyttö", "Esivalinta", 1) != 0);
         dialog.Lock.Checked = (Utility.SettingRead("Käyttö", "Lukitus", 1) != 0);

         dialog.Start.Checked = (Utility.SettingRead("Käyttö", "Aloitus", 0) != 0);


         // measurements
         dialog.SurveyGroup.Visible = false;


         // drawing
         int precision = Utility.SettingRead("Kuva", "Metri", 3);
         // Clamp to 0..4 because each precision combo box holds five entries, "0" to "0.0000", so
         // the index equals the number of decimals; a stored 7 becomes index 4.
         precision = Math.Max(Math.Min(precision, 4), 0);
         dialog.MPrecision.SelectedIndex = precision;

         precision = Utility.SettingRead("Kuva", "Milli", 0);
         precision = Math.Max(Math.Min(precision, 4), 0);
         dialog.MMPrecision.SelectedIndex = precision;

         precision = Utility.SettingRead("Kuva", "Kulma", 4);
         precision = Math.Max(Math.Min(precision, 4), 0);
         dialog.AnglePrecision.SelectedIndex = precision;

         precision = Utility.SettingRead("Kuva", "Kulmayksikkö", 1);
         // AngleUnit lists only two entries, so the index is clamped to 0..1.
         precision = Math.Max(Math.Min(precision, 1), 0);
         dialog.AngleUnit.SelectedIndex = precision;

         int direction = Utility.SettingRead("Kuva", "Kulmasuunta", 0);
         // AngleDirection also has two entries, so the same 0..1 clamp applies.
         direction = Math.Max(Math.Min(direction, 1), 0);
         dialog.AngleDirection.SelectedIndex = direction;

         // Sizes are stored as text in mm, parsed and then reformatted so the box shows the
         // program's own number format. Tag keeps that shown text so Escape in Value_KeyDown can
         // restore it.
         double size = Utility.NumberValue(doc, Utility.SettingRead("Kuva", "Merkki", "500"), Utility.NumberUnit.mm);
         dialog.MarkSize.Text = Utility.NumberFormat(master, size, Utility.NumberUnit.mm);
         dialog.MarkSize.Tag = dialog.MarkSize.Text;

         size = Utility.NumberValue(doc, Utility.SettingRead("Kuva", "Toleranssi", "1"), Utility.NumberUnit.mm);
         dialog.Tolerance.Text = Utility.NumberFormat(master, size, Utility.NumberUnit.mm);
         dialog.Tolerance.Tag = dialog.Tolerance.Text;

         size = Utility.NumberValue(doc, Utility.SettingRead("Kuva", "Verkko", "1000"), Utility.NumberUnit.mm);
         dialog.GridSize.Text = Utility.NumberFormat(master, size, Utility.NumberUnit.mm);
         dialog.GridSize.Tag = dialog.GridSize.Text;

         // Start from the document's current values; the picks and LimitAuto change only these
         // copies.
         dialog.basepoint = doc.BasePoint;
         dialog.limits = doc.Limits;

         size = Utility.NumberValue(doc, Utility.SettingRead("Kuva", "Ylä", "10"), Utility.NumberUnit.mm);
         dialog.MarginUp.Text = Utility.NumberFormat(master, size, Utility.NumberUnit.mm);
         dialog.MarginUp.Tag = dialog.MarginUp.Text;

         size = Utility.NumberValue(doc, Utility.SettingRead("Kuva", "Ala", "10"), Utility.NumberUnit.mm);
         dialog.MarginDn.Text = Utility.NumberFormat(master, size, Utility.NumberUnit.mm);
         dialog.MarginDn.Tag = dialog.MarginDn.Text;

         size = Utility.NumberValue(doc, Utility.SettingRead("Kuva", "Vasen", "10"), Utility.NumberUnit.mm);
         dialog.MarginLeft.Text = Utility.NumberFormat(master, size, Utility.NumberUnit.mm);
         dialog.MarginLeft.Tag = dialog.MarginLeft.Text;

         size = Utility.NumberValue(doc, Utility.SettingRead("Kuva", "Oikea", "10"), Utility.NumberUnit.mm);
         dialog.MarginRight.Text = Utility.NumberFormat(master, size, Utility.NumberUnit.mm);
         dialog.MarginRight.Tag = dialog.MarginRight.Text;

         // IFC
         dialog.IfcDoor.Checked = (Utility.SettingRead("IFC", "Ovet", 1) != 0);
         dialog.IfcFastener.Checked = (Utility.SettingRead("IFC", "Kiinnikkeet", 1) != 0);
         dialog.IfcFurnishing.Checked = (Utility.SettingRead("IFC", "Sisustus", 1) != 0);
         dialog.IfcLight.Checked = (Utility.SettingRead("IFC", "Lvis", 1) != 0);
         dialog.IfcProxy.Checked = (Utility.SettingRead("IFC", "Korvikkeet", 1) != 0);
         dialog.IfcReinforcing.Checked = (Utility.SettingRead("IFC", "Raudoitus", 1) != 0);
         dialog.IfcStairs.Checked = (Utility.SettingRead("IFC", "Portaat", 1) != 0);

         bool begin = false;

         // Each pass shows the dialog once; a pick closes it, runs the pick, and loops back to
         // show it again.
         while (!begin)
         {
            // Refreshes the Base and Limit boxes, which may have changed after a pick on the
            // previous pass.
            dialog.MenuUpdate();
            // Every close other than OK, including cancel and the pick buttons, falls through to
            // the pick checks.
            if (dialog.ShowDialog(master) == DialogResult.OK)
            {
               begin = true;
               ok = true;
            }
            else if (dialog.pick == 1) // base point
            {
               // Shows a prompt while the user clicks; Prompt(null) clears it again.
               doc.Prompt("Peruspisteen sijainti");

               object oo = doc.ActionUtility.getUserPoint();
               doc.Prompt(null);

               // A null result means the user aborted the pick, so the previous base point is
               // kept.
               if (oo != null)
               {
                  // The picked point is in user coordinates and is converted to world coordinates
                  // before it is stored.
                  dialog.basepoint = doc.User2WorldMatrix.Transform((gPoint)oo);
               }

               // Reset so a following plain cancel ends the loop instead of repeating this pick.
               dialog.pick = 0;
            }
            else if (dialog.pick == 2) // limits
            {
               object o1 = null;
               object o2 = null;

               doc.Prompt("Ensimmäinen nurkka");

               o1 = doc.ActionUtility.getUserPoint();
               doc.Prompt(null);

               if (o1 != null)
               {
                  doc.Prompt("Toinen nurkka");

                  // Rubber-band rectangle anchored at the first corner; if the second corner is
                  // aborted, limits stay unchanged.
                  o2 = doc.ActionUtility.getUserRect((gPoint)o1);
                  doc.Prompt(null);

                  if (o2 != null)
                  {
                     // Both corners are converted to world coordinates, and the Box is built from
                     // the two.
                     dialog.limits = new Box(doc.User2WorldMatrix.Transform((gPoint)o1), doc.User2WorldMatrix.Transform((gPoint)o2));
                  }
               }

               dialog.pick = 0;
            }
            else
            {
               // Plain cancel: ok stays false, so no setting is written.
               begin = true;
            }
         }

         if (ok)
         {
            // initialize

            Utility.SettingWrite("Käyttö", "Aktivoi", dialog.AutoActivate.Checked ? 1 : 0);
            Utility.SettingWrite("Käyttö", "Musta", dialog.BackBlack.Checked ? 1 : 0);
            Utility.SettingWrite("Käyttö", "Akselit", dialog.Axis.Checked ? 1 : 0);

            Utility.SettingWrite("Käyttö", "Kosketus", dialog.PointingMouse.Checked ? 0 : 1);

            // Only two states are saved: 0 for RollUp and 2 for RollDn.
            roll = dialog.RollUp.Checked ? 0 : 2;
            Utility.SettingWrite("Käyttö", "Rulla", roll);

            Utility.SettingWrite("Käyttö", "Osoitin", dialog.CursorLarge.Checked ? 1 : 0);

            Utility.SettingWrite("Käyttö", "Kiihdytys", dialog.OpenGL.Checked ? 1 : 0);

            Utility.SettingWrite("Käyttö", "Esivalinta", dialog.SelPreview.Checked ? 1 : 0);
            Utility.SettingWrite("Käyttö", "Täyslukko", dialog.LockSnap.Checked ? 1 : 0);
            Utility.SettingWrite("Käyttö", "Häivytys", dialog.LockFade.Checked ? 1 : 0);
            Utility.SettingWrite("Käyttö", "Lukitus", dialog.Lock.Checked ? 1 : 0);

            Utility.SettingWrite("Käyttö", "Aloitus", dialog.Start.Checked ? 1 : 0);


            // drawing

            precision = dialog.MPrecision.SelectedIndex;
            Utility.SettingWrite("Kuva", "Metri", precision);

            precision = dialog.MMPrecision.SelectedIndex;
            Utility.SettingWrite("Kuva", "Milli", precision);

            precision = dialog.AnglePrecision.SelectedIndex;
            Utility.SettingWrite("Kuva", "Kulma", precision);

            precision = dialog.AngleUnit.SelectedIndex;
            Utility.SettingWrite("Kuva", "Kulmayksikkö", precision);

            direction = dialog.AngleDirection.SelectedIndex;
            Utility.SettingWrite("Kuva", "Kulmasuunta", direction);

            // The text is reparsed in mm. Tolerance, MarkSize and GridSize have passed
            // Value_Validating by this point.
            size = Utility.NumberValue(doc, dialog.MarkSize.Text, Utility.NumberUnit.mm);
            Utility.SettingWrite("Kuva", "Merkki", Utility.NumberFormat(master, size, Utility.NumberUnit.mm));

            size = Utility.NumberValue(doc, dialog.Tolerance.Text, Utility.NumberUnit.mm);
            Utility.SettingWrite("Kuva", "Toleranssi", Utility.NumberFormat(master, size, Utility.NumberUnit.mm));

            size = Utility.NumberValue(doc, dialog.GridSize.Text, Utility.NumberUnit.mm);
            Utility.SettingWrite("Kuva", "Verkko", Utility.NumberFormat(master, size, Utility.NumberUnit.mm));

            // Commit the working base point and limits to the document.
            doc.BasePoint = dialog.basepoint;
            doc.Limits = dialog.limits;

            size = Utility.NumberValue(doc, dialog.MarginUp.Text, Utility.NumberUnit.mm);
            Utility.SettingWrite("Kuva", "Ylä", Utility.NumberFormat(master, size, Utility.NumberUnit.mm));

            size = Utility.NumberValue(doc, dialog.MarginDn.Text, Utility.NumberUnit.mm);
            Utility.SettingWrite("Kuva", "Ala", Utility.NumberFormat(master, size, Utility.NumberUnit.mm));

            size = Utility.NumberValue(doc, dialog.MarginLeft.Text, Utility.NumberUnit.mm);
            Utility.SettingWrite("Kuva", "Vasen", Utility.NumberFormat(master, size, Utility.NumberUnit.mm));

            size = Utility.NumberValue(doc, dialog.MarginRight.Text, Utility.NumberUnit.mm);
            Utility.SettingWrite("Kuva", "Oikea", Utility.NumberFormat(master, size, Utility.NumberUnit.mm));

            // IFC
            Utility.SettingWrite("IFC", "Ovet", dialog.IfcDoor.Checked ? 1 : 0);
            Utility.SettingWrite("IFC", "Kiinnikkeet", dialog.IfcFastener.Checked ? 1 : 0);
            Utility.SettingWrite("IFC", "Sisustus", dialog.IfcFurnishing.Checked ? 1 : 0);
            Utility.SettingWrite("IFC", "Lvis", dialog.IfcLight.Checked ? 1 : 0);
            Utility.SettingWrite("IFC", "Korvikkeet", dialog.IfcProxy.Checked ? 1 : 0);
            Utility.SettingWrite("IFC", "Raudoitus", dialog.IfcReinforcing.Checked ? 1 : 0);
            Utility.SettingWrite("IFC", "Portaat", dialog.IfcStairs.Checked ? 1 : 0);

            // Runs after all writes so the refreshed settings and the regenerated drawing see the
            // new values.
            master.Settings.Update(true, false, false);
            master.Document.CommandAction.RegenAll();
         }

         dialog.Dispose();

         return ok;
      }

      /// <summary>
      /// Syncs every toggle's image and text with its Checked state, and mirrors each paired option
      /// so only one button of the pair is checked.
      /// </summary>
      public void MenuUpdate()
      {
         // Set before changing Checked, so any handler that fires from these changes returns at
         // once.
         updating = true;

         var doc = master.Document;

         // Base point shown as x,y,z in drawing units, joined by commas.
         Base.Text = Utility.NumberFormat(master, basepoint.x, Utility.NumberUnit.Drawing) + "," + Utility.NumberFormat(master, basepoint.y, Utility.NumberUnit.Drawing) + "," + Utility.NumberFormat(master, basepoint.z, Utility.NumberUnit.Drawing);

         // The two read-only limit boxes show the box's UpperLeft and LowerRight corners in the
         // same x,y,z form.
         LimitLT.Text = Utility.NumberFormat(master, limits.UpperLeft.x, Utility.NumberUnit.Drawing) + "," + Utility.NumberFormat(master, limits.UpperLeft.y, Utility.NumberUnit.Drawing) + "," + Utility.NumberFormat(master, limits.UpperLeft.z, Utility.NumberUnit.Drawing);
         LimitRB.Text = Utility.NumberFormat(master, limits.LowerRight.x, Utility.NumberUnit.Drawing) + "," + Utility.NumberFormat(master, limits.LowerRight.y, Utility.NumberUnit.Drawing) + "," + Utility.NumberFormat(master, limits.LowerRight.z, Utility.NumberUnit.Drawing);

         // Each toggle first gets the off image and then swaps to the on image if checked; the
         // leading spaces in the text leave room for the left-aligned image.
         SelPreview.Image = Properties.Resources.VisibleNot;
         if (SelPreview.Checked) SelPreview.Image = Properties.Resources.Visible;
         SelPreview.Text = SelPreview.Checked ? "      Päällä" : "      Pois";

         LockSnap.Image = Properties.Resources.VisibleNot;
         if (LockSnap.Checked) LockSnap.Image = Properties.Resources.Visible;
         LockSnap.Text = LockSnap.Checked ? "      Päällä" : "      Pois";

         LockFade.Image = Properties.Resources.VisibleNot;
         if (LockFade.Checked) LockFade.Image = Properties.Resources.Visible;
         LockFade.Text = LockFade.Checked ? "      Päällä" : "      Pois";

         Lock.Image = Properties.Resources.VisibleNot;
         if (Lock.Checked) Lock.Image = Properties.Resources.Visible;
         Lock.Text = Lock.Checked ? "      Päällä" : "      Pois";

         AlignPt.Image = Properties.Resources.VisibleNot;
         if (AlignPt.Checked) AlignPt.Image = Properties.Resources.Visible;
         AlignPt.Text = AlignPt.Checked ? "      Päällä" : "      Pois";

         Background.Image = Properties.Resources.VisibleNot;
         if (Background.Checked) Background.Image = Properties.Resources.Visible;
         Background.Text = Background.Checked ? "      Päällä" : "      Pois";

         AutoActivate.Image = Properties.Resources.VisibleNot;
         if (AutoActivate.Checked) AutoActivate.Image = Properties.Resources.Visible;
         AutoActivate.Text = AutoActivate.Checked ? "      Päällä" : "      Pois";

         // Only BackBlack is read and stored, so BackWhite is derived as its opposite.
         BackWhite.Checked = !BackBlack.Checked;

         Axis.Image = Properties.Resources.VisibleNot;
         if (Axis.Checked) Axis.Image = Properties.Resources.Visible;
         Axis.Text = Axis.Checked ? "      Päällä" : "      Pois";

         // PointingTouch, RollDn and CursorLarge are likewise derived from their partners.
         PointingTouch.Checked = !PointingMouse.Checked;

         RollDn.Checked = !RollUp.Checked;

         CursorLarge.Checked = !CursorSmall.Checked;

         OpenGL.Image = Properties.Resources.VisibleNot;
         if (OpenGL.Checked) OpenGL.Image = Properties.Resources.Visible;
         OpenGL.Text = OpenGL.Checked ? "      Päällä" : "      Pois";

         Start.Image = Properties.Resources.VisibleNot;
         if (Start.Checked) Start.Image = Properties.Resources.Visible;
         Start.Text = Start.Checked ? "      Päällä" : "      Pois";

         IfcDoor.Image = Properties.Resources.VisibleNot;
         if (IfcDoor.Checked) IfcDoor.Image = Properties.Resources.Visible;
         IfcDoor.Text = IfcDoor.Checked ? "      Päällä" : "      Pois";

         IfcFastener.Image = Properties.Resources.VisibleNot;
         if (IfcFastener.Checked) IfcFastener.Image = Properties.Resources.Visible;
         IfcFastener.Text = IfcFastener.Checked ? "      Päällä" : "      Pois";

         IfcFurnishing.Image = Properties.Resources.VisibleNot;
         if (IfcFurnishing.Checked) IfcFurnishing.Image = Properties.Resources.Visible;
         IfcFurnishing.Text = IfcFurnishing.Checked ? "      Päällä" : "      Pois";

         IfcLight.Image = Properties.Resources.VisibleNot;
         if (IfcLight.Checked) IfcLight.Image = Properties.Resources.Visible;
         IfcLight.Text = IfcLight.Checked ? "      Päällä" : "      Pois";

         IfcProxy.Image = Properties.Resources.VisibleNot;
         if (IfcProxy.Checked) IfcProxy.Image = Properties.Resources.Visible;
         IfcProxy.Text = IfcProxy.Checked ? "      Päällä" : "      Pois";

         IfcReinforcing.Image = Properties.Resources.VisibleNot;
         if (IfcReinforcing.Checked) IfcReinforcing.Image = Properties.Resources.Visible;
         IfcReinforcing.Text = IfcReinforcing.Checked ? "      Päällä" : "      Pois";

         IfcStairs.Image = Properties.Resources.VisibleNot;
         if (IfcStairs.Checked) IfcStairs.Image = Properties.Resources.Visible;
         IfcStairs.Text = IfcStairs.Checked ? "      Päällä" : "      Pois";

         // Cleared only at the end, so handlers stay muted for the whole refresh.
         updating = false;
      }

      /// <summary>
      /// Shared click handler for every on/off toggle and paired choice. The toggles do not check
      /// themselves, so this handler sets Checked and then calls MenuUpdate.
      /// </summary>
      private void Button_Click(Object sender, EventArgs e)
      {
         if (updating) return;

         // A focused numeric field with invalid text blocks the click; the field keeps its
         // selection and beep from Value_Validating.
         if (!CheckValidation()) return;

         if (sender == AutoActivate)
         {
            AutoActivate.Checked = !AutoActivate.Checked;
         }
         else if (sender == BackBlack || sender == BackWhite)
         {
            // Paired choice: clicking BackBlack sets it true, and clicking BackWhite sets it
            // false; MenuUpdate then sets the partner.
            BackBlack.Checked = (sender == BackBlack);
         }
         else if (sender == Axis)
         {
            Axis.Checked = !Axis.Checked;
         }
         else if (sender == SelPreview)
         {
            SelPreview.Checked = !SelPreview.Checked;
         }
         else if (sender == LockSnap)
         {
            LockSnap.Checked = !LockSnap.Checked;
         }
         else if (sender == LockFade)
         {
            LockFade.Checked = !LockFade.Checked;
         }
         else if (sender == Lock)
         {
            Lock.Checked = !Lock.Checked;
         }
         else if (sender == AlignPt)
         {
            AlignPt.Checked = !AlignPt.Checked;
         }
         else if (sender == Background)
         {
            Background.Checked = !Background.Checked;
         }
         else if (sender == PointingMouse || sender == PointingTouch)
         {
            PointingMouse.Checked = (sender == PointingMouse);
         }
         // RollUp/RollDn and CursorSmall/CursorLarge are paired choices handled the same way as
         // the background pair.
         if (sender == RollUp || sender == RollDn)
         {
            RollUp.Checked = (sender == RollUp);
         }
         else if (sender == CursorSmall || sender == CursorLarge)
         {
            CursorSmall.Checked = (sender == CursorSmall);
         }
         else if (sender == OpenGL)
         {
            OpenGL.Checked = !OpenGL.Checked;
         }
         else if (sender == Start)
         {
            Start.Checked = !Start.Checked;
         }
         else if (sender == IfcDoor)
         {
            IfcDoor.Checked = !IfcDoor.Checked;
         }
         else if (sender == IfcFastener)
         {
            IfcFastener.Checked = !IfcFastener.Checked;
         }
         else if (sender == IfcFurnishing)
         {
            IfcFurnishing.Checked = !IfcFurnishing.Checked;
         }
         else if (sender == IfcLight)
         {
            IfcLight.Checked = !IfcLight.Checked;
         }
         else if (sender == IfcProxy)
         {
            IfcProxy.Checked = !IfcProxy.Checked;
         }
         else if (sender == IfcReinforcing)
         {
            IfcReinforcing.Checked = !IfcReinforcing.Checked;
         }
         else if (sender == IfcStairs)
         {
            IfcStairs.Checked = !IfcStairs.Checked;
         }

         // Redraws every toggle so the clicked one shows its new image and text.
         MenuUpdate();
      }

      /// <summary>
      /// Validates the three numeric fields as mm values. Setting e.Cancel to true keeps focus in
      /// the box until the text parses.
      /// </summary>
      private void Value_Validating(Object sender, System.ComponentModel.CancelEventArgs e)
      {
         if (updating) return;

         TextBox box = sender as TextBox;

         var doc = master.Document;

         double value = 0.0;

         if (sender == MarkSize)
         {
            // NumberValidate reports whether the text parses; the parsed value itself is not used
            // here.
            e.Cancel = !Utility.NumberValidate(doc, MarkSize.Text, out value, Double.NaN, Utility.NumberUnit.mm, false);
         }
         else if (sender == Tolerance)
         {
            e.Cancel = !Utility.NumberValidate(doc, Tolerance.Text, out value, Double.NaN, Utility.NumberUnit.mm, false);
         }
         else if (sender == GridSize)
         {
            e.Cancel = !Utility.NumberValidate(doc, GridSize.Text, out value, Double.NaN, Utility.NumberUnit.mm, false);
         }

         // On failure, select the whole text so the user can retype it, and beep.
         if (e.Cancel)
         {
            box.SelectAll();
            Utility.Beep();
         }
      }

      /// <summary>
      /// Returns false when the focused control holds invalid text. If focus is on anything other
      /// than the three numeric fields, Value_Validating leaves Cancel false and this returns true.
      /// </summary>
      private bool CheckValidation()
      {
         if (ActiveControl != null)
         {
            CancelEventArgs e = new CancelEventArgs();
            // Calls the validation handler directly with fresh arguments rather than waiting for a
            // focus change.
            Value_Validating(ActiveControl, e);
            return !e.Cancel;
         }

         return true;
      }

      private void Value_PreviewKeyDown(Object sender, PreviewKeyDownEventArgs e)
      {
         // Marking Return and Escape as input keys lets the text box's KeyDown receive them,
         // instead of the form treating them as dialog keys; Escape would otherwise trigger the
         // CancelButton.
         if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Escape)
         {
            e.IsInputKey = true;
         }
      }

      private void Value_KeyDown(Object sender, KeyEventArgs e)
      {
         Control field = sender as Control;

         if (e.KeyCode == Keys.Return)
         {
            // Return validates in place; only the select-and-beep feedback results, and focus does
            // not move.
            Value_Validating(sender, new CancelEventArgs(false));
            // Suppressing the key press stops the key from reaching the text box as a character.
            e.SuppressKeyPress = true;
         }
         else if (e.KeyCode == Keys.Escape)
         {
            // Escape restores the text that Execute stored in Tag when the dialog was filled.
            field.Text = field.Tag as string;
            e.SuppressKeyPress = true;
         }
      }

      private void BasePick_Click(Object sender, EventArgs e)
      {
         if (!CheckValidation()) return;

         pick = 1;
         // Closing without DialogResult.OK makes ShowDialog return a non-OK result, so the Execute
         // loop sees pick 1 and runs the point pick.
         Close();
      }

      private void LimitPick_Click(Object sender, EventArgs e)
      {
         if (!CheckValidation()) return;

         pick = 2;
         // Pick code 2 makes Execute ask for two corners.
         Close();
      }

      private void LimitAuto_Click(Object sender, EventArgs e)
      {
         if (!CheckValidation()) return;

         var doc = master.Document;

         // Replaces the working limits with the bounding box of the model's entities; the document
         // is changed only on OK.
         limits = doc.Model.Entities.GetBoundingBox(false, true);

         MenuUpdate();
      }

      private void StartActions_Click(Object sender, EventArgs e)
      {
         if (!CheckValidation()) return;

         // Opens a separate dialog on top of this one; this dialog's own settings are not touched.
         StartActionsDialog.Execute(master, true);
      }

      private void OKButton_Click(Object sender, EventArgs e)
      {
         if (!CheckValidation()) return;

         // The OK result is what makes Execute write the settings back and leave its loop.
         DialogResult = DialogResult.OK;
         Close();
      }

      protected override void Dispose(bool disposing)
      {
         if (disposing)
         {
            if (components != null) components.Dispose();
            // The working limits box is disposed together with the form's components.
            if (limits != null) limits.Dispose();
         }

         base.Dispose(disposing);
      }

      /// <summary>
      /// Builds the layout. Grids use 1 and 5 pixel spacer rows and columns, and the combo box item
      /// order defines the indices that Execute stores. Only Tolerance, MarkSize and GridSize are
      /// wired to the key and validation handlers. Toggles use Button_Click, and CloseButton is the
      /// CancelButton with a Cancel result.
      /// </summary>
      private void InitializeComponent()
      {
         components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsDialog));
         Tolerance = new TextBox();
         MarkSize = new TextBox();
         GridSize = new TextBox();
         Base = new TextBox();
         LimitLT = new TextBox();
         LimitRB = new TextBox();
         MarginUp = new TextBox();
         MarginLeft = new TextBox();
         MarginDn = new TextBox();
         MarginRight = new TextBox();
         UserGroup = new GroupBox();
         UserPanel = new TableLayoutPanel();
         PointingLabel = new Label();
         Lock = new ToolButton();
         BackLabel = new Label();
         LockFade = new ToolButton();
         BackBlack = new ToolButton();
         LockSnap = new ToolButton();
         AxisLabel = new Label();
         SelPreview = new ToolButton();
         Axis = new ToolButton();
         OpenGL = new ToolButton();
         ActivateLabel = new Label();
         CursorLarge = new ToolButton();
         CursorSmall = new ToolButton();
         LockSnapLabel = new Label();
         LockLabel = new Label();
         SelPreviewLabel = new Label();
         LockFadeLabel = new Label();
         OpenGLLAbel = new Label();
         AutoActivate = new ToolButton();
         CursorLabel = new Label();
         RollDn = new ToolButton();
         BackWhite = new ToolButton();
         RollUp = new ToolButton();
         PointingTouch = new ToolButton();
         RollLabel = new Label();
         PointingMouse = new ToolButton();
         StartLabel = new Label();
         Start = new ToolButton();
         StartSettings = new ToolButton();
         DrawingGroup = new GroupBox();
         DrawingPanel = new TableLayoutPanel();
         AngleUnit = new TextComboBox();
         AngleDirection = new TextComboBox();
         AngleLabel = new Label();
         LinearLabel = new Label();
         AnglePrecisionLabel = new Label();
         LimitAuto = new ToolButton();
         LimitPick = new ToolButton();
         ToleranceLabel = new Label();
         BasePick = new ToolButton();
         SizeLabel = new Label();
         AnglePrecision = new TextComboBox();
         GridLabel = new Label();
         MMPrecision = new TextComboBox();
         BaseLabel = new Label();
         MPrecision = new TextComboBox();
         LimitLabelLT = new Label();
         LimitLabelRB = new Label();
         MarginLabel = new Label();
         CloseButton = new Button();
         OKButton = new Button();
         SurveyGroup = new GroupBox();
         SurveyPanel = new TableLayoutPanel();
         Background = new ToolButton();
         BackgroundLabel = new Label();
         AlignPt = new ToolButton();
         FormatLabel = new Label();
         AlignPtLabel = new Label();
         Format = new TextComboBox();
         Tooltip = new ToolTip(components);
         IfcGroup = new GroupBox();
         IfcPanel = new TableLayoutPanel();
         IfcLight = new ToolButton();
         IfcFurnishing = new ToolButton();
         IfcFastener = new ToolButton();
         IfcReinforcing = new ToolButton();
         IfcProxy = new ToolButton();
         IfcProxyLabel = new Label();
         IfcStairsLabel = new Label();
         IfcStairs = new ToolButton();
         IfcDoor = new ToolButton();
         IfcFurnishingLabel = new Label();
         IfcLightLabel = new Label();
         IfcFastenerLabel = new Label();
         IfcReinforcingLabel = new Label();
         IfcDoorLabel = new Label();
         UserGroup.SuspendLayout();
         UserPanel.SuspendLayout();
         DrawingGroup.SuspendLayout();
         DrawingPanel.SuspendLayout();
         SurveyGroup.SuspendLayout();
         SurveyPanel.SuspendLayout();
         IfcGroup.SuspendLayout();
         IfcPanel.SuspendLayout();
         SuspendLayout();
         // 
         // Tolerance
         // 
         DrawingPanel.SetColumnSpan(Tolerance, 3);
         Tolerance.Dock = DockStyle.Fill;
         Tolerance.Location = new System.Drawing.Point(230, 72);
         Tolerance.Margin = new Padding(0);
         Tolerance.Name = "Tolerance";
         Tolerance.Size = new System.Drawing.Size(87, 23);
         Tolerance.TabIndex = 8;
         Tolerance.TextAlign = HorizontalAlignment.Right;
         Tolerance.WordWrap = false;
         Tolerance.KeyDown += Value_KeyDown;
         Tolerance.PreviewKeyDown += Value_PreviewKeyDown;
         Tolerance.Validating += Value_Validating;
         // 
         // MarkSize
         // 
         DrawingPanel.SetColumnSpan(MarkSize, 3);
         MarkSize.Dock = DockStyle.Fill;
         MarkSize.Location = new System.Drawing.Point(230, 96);
         MarkSize.Margin = new Padding(0);
         MarkSize.Name = "MarkSize";
         MarkSize.Size = new System.Drawing.Size(87, 23);
         MarkSize.TabIndex = 9;
         MarkSize.TextAlign = HorizontalAlignment.Right;
         MarkSize.WordWrap = false;
         MarkSize.KeyDown += Value_KeyDown;
         MarkSize.PreviewKeyDown += Value_PreviewKeyDown;
         MarkSize.Validating += Value_Validating;
         // 
         // GridSize
         // 
         DrawingPanel.SetColumnSpan(GridSize, 3);
         GridSize.Dock = DockStyle.Fill;
         GridSize.Location = new System.Drawing.Point(230, 120);
         GridSize.Margin = new Padding(0);
         GridSize.Name = "GridSize";
         GridSize.Size = new System.Drawing.Size(87, 23);
         GridSize.TabIndex = 10;
         GridSize.TextAlign = HorizontalAlignment.Right;
         GridSize.WordWrap = false;
         GridSize.KeyDown += Value_KeyDown;
         GridSize.PreviewKeyDown += Value_PreviewKeyDown;
         GridSize.Validating += Value_Validating;
         // 
         // Base
         // 
         DrawingPanel.SetColumnSpan(Base, 7);
         Base.Dock = DockStyle.Fill;
         Base.Location = new System.Drawing.Point(142, 148);
         Base.Margin = new Padding(0);
         Base.Name = "Base";
         Base.ReadOnly = true;
         Base.Size = new System.Drawing.Size(175, 23);
         Base.TabIndex = 11;
         Base.TextAlign = HorizontalAlignment.Center;
         Base.WordWrap = false;
         // 
         // LimitLT
         // 
         DrawingPanel.SetColumnSpan(LimitLT, 7);
         LimitLT.Dock = DockStyle.Fill;
         LimitLT.Location = new System.Drawing.Point(142, 172);
         LimitLT.Margin = new Padding(0);
         LimitLT.Name = "LimitLT";
         LimitLT.ReadOnly = true;
         LimitLT.Size = new System.Drawing.Size(175, 23);
         LimitLT.TabIndex = 12;
         LimitLT.TextAlign = HorizontalAlignment.Center;
         LimitLT.WordWrap = false;
         // 
         // LimitRB
         // 
         DrawingPanel.SetColumnSpan(LimitRB, 7);
         LimitRB.Dock = DockStyle.Fill;
         LimitRB.Location = new System.Drawing.Point(142, 196);
         LimitRB.Margin = new Padding(0);
         LimitRB.Name = "LimitRB";
         LimitRB.ReadOnly = true;
         LimitRB.Size = new System.Drawing.Size(175, 23);
         LimitRB.TabIndex = 13;
         LimitRB.TextAlign = HorizontalAlignment.Center;
         LimitRB.WordWrap = false;
         // 
         // MarginUp
         // 
         MarginUp.Dock = DockStyle.Fill;
         MarginUp.ForeColor = System.Drawing.SystemColors.WindowText;
         MarginUp.Location = new System.Drawing.Point(142, 224);
         MarginUp.Margin = new Padding(0);
         MarginUp.MinimumSize = new System.Drawing.Size(4, 21);
         MarginUp.Name = "MarginUp";
         MarginUp.Size = new System.Drawing.Size(43, 23);
         MarginUp.TabIndex = 14;
         MarginUp.TextAlign = HorizontalAlignment.Right;
         MarginUp.WordWrap = false;
         // 
         // MarginLeft
         // 
         MarginLeft.Dock = DockStyle.Fill;
         MarginLeft.ForeColor = System.Drawing.SystemColors.WindowText;
         MarginLeft.Location = new System.Drawing.Point(186, 224);
         MarginLeft.Margin = new Padding(0);
         MarginLeft.MinimumSize = new System.Drawing.Size(4, 21);
         MarginLeft.Name = "MarginLeft";
         MarginLeft.Size = new System.Drawing.Size(43, 23);
         MarginLeft.TabIndex = 15;
         MarginLeft.TextAlign = HorizontalAlignment.Right;
         MarginLeft.WordWrap = false;
         // 
         // MarginDn
         // 
         MarginDn.Dock = DockStyle.Fill;
         MarginDn.ForeColor = System.Drawing.SystemColors.WindowText;
         MarginDn.Location = new System.Drawing.Point(230, 224);
         MarginDn.Margin = new Padding(0);
         MarginDn.MinimumSize = new System.Drawing.Size(4, 21);
         MarginDn.Name = "MarginDn";
         MarginDn.Size = new System.Drawing.Size(43, 23);
         MarginDn.TabIndex = 16;
         MarginDn.TextAlign = HorizontalAlignment.Right;
         MarginDn.WordWrap = false;
         // 
         // MarginRight
         // 
         MarginRight.Dock = DockStyle.Fill;
         MarginRight.ForeColor = System.Drawing.SystemColors.WindowText;
         MarginRight.Location = new System.Drawing.Point(274, 224);
         MarginRight.Margin = new Padding(0);
         MarginRight.MinimumSize = new System.Drawing.Size(4, 21);
         MarginRight.Name = "MarginRight";
         MarginRight.Size = new System.Drawing.Size(43, 23);
         MarginRight.TabIndex = 17;
         MarginRight.TextAlign = HorizontalAlignment.Right;
         MarginRight.WordWrap = false;
         // 
         // UserGroup
         // 
         UserGroup.Controls.Add(UserPanel);
         UserGroup.ForeColor = System.Drawing.SystemColors.GrayText;
         UserGroup.Location = new System.Drawing.Point(364, 13);
         UserGroup.Margin = new Padding(0);
         UserGroup.Name = "UserGroup";
         UserGroup.Padding = new Padding(0);
         UserGroup.Size = new System.Drawing.Size(332, 325);
         UserGroup.TabIndex = 10;
         UserGroup.TabStop = false;
         UserGroup.Text = "Käyttöliittymä";
         // 
         // UserPanel
         // 
         UserPanel.ColumnCount = 6;
         UserPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 141F));
         UserPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 1F));
         UserPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 87F));
         UserPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 1F));
         UserPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 87F));
         UserPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5F));
         UserPanel.Controls.Add(PointingLabel, 0, 6);
         UserPanel.Controls.Add(Lock, 4, 20);
         UserPanel.Controls.Add(BackLabel, 0, 4);
         UserPanel.Controls.Add(LockFade, 4, 18);
         UserPanel.Controls.Add(BackBlack, 2, 4);
         UserPanel.Controls.Add(LockSnap, 4, 16);
         UserPanel.Controls.Add(AxisLabel, 0, 2);
         UserPanel.Controls.Add(SelPreview, 4, 14);
         UserPanel.Controls.Add(Axis, 4, 2);
         UserPanel.Controls.Add(OpenGL, 4, 12);
         UserPanel.Controls.Add(ActivateLabel, 0, 0);
         UserPanel.Controls.Add(CursorLarge, 4, 10);
         UserPanel.Controls.Add(CursorSmall, 2, 10);
         UserPanel.Controls.Add(LockSnapLabel, 0, 16);
         UserPanel.Controls.Add(LockLabel, 0, 20);
         UserPanel.Controls.Add(SelPreviewLabel, 0, 14);
         UserPanel.Controls.Add(LockFadeLabel, 0, 18);
         UserPanel.Controls.Add(OpenGLLAbel, 0, 12);
         UserPanel.Controls.Add(AutoActivate, 4, 0);
         UserPanel.Controls.Add(CursorLabel, 0, 10);
         UserPanel.Controls.Add(RollDn, 4, 8);
         UserPanel.Controls.Add(BackWhite, 4, 4);
         UserPanel.Controls.Add(RollUp, 2, 8);
         UserPanel.Controls.Add(PointingTouch, 4, 6);
         UserPanel.Controls.Add(RollLabel, 0, 8);
         UserPanel.Controls.Add(PointingMouse, 2, 6);
         UserPanel.Controls.Add(StartLabel, 0, 22);
         UserPanel.Controls.Add(Start, 2, 22);
         UserPanel.Controls.Add(StartSettings, 4, 22);
         UserPanel.Location = new System.Drawing.Point(6, 20);
         UserPanel.Margin = new Padding(5, 10, 10, 5);
         UserPanel.Name = "UserPanel";
         UserPanel.RowCount = 24;
         UserPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
         UserPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 1F));
         UserPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
         UserPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 1F));
         UserPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
         UserPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
         UserPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
         UserPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 1F));
         UserPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
         UserPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 1F));
         UserPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
         UserPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
         UserPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
         UserPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 1F));
         UserPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
         UserPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 1F));
         UserPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
         UserPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 1F));
         UserPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
         UserPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 1F));
         UserPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
         UserPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 1F));
         UserPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
         UserPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
         UserPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
         UserPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
         UserPanel.Size = new System.Drawing.Size(322, 301);
         UserPanel.TabIndex = 13;
         // 
         // PointingLabel
         // 
         PointingLabel.AutoSize = true;
         PointingLabel.Dock = DockStyle.Fill;
         PointingLabel.ForeColor = System.Drawing.SystemColors.GrayText;
         PointingLabel.Location = new System.Drawing.Point(0, 76);
         PointingLabel.Margin = new Padding(0);
         PointingLabel.Name = "PointingLabel";
         PointingLabel.Padding = new Padding(0, 0, 0, 3);
         PointingLabel.Size = new System.Drawing.Size(141, 23);
         PointingLabel.TabIndex = 18;
         PointingLabel.Text = "Käytettävä osoitinlaite";
         PointingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // Lock
         // 
         Lock.Appearance = Appearance.Button;
         Lock.AutoCheck = false;
         Lock.Dock = DockStyle.Fill;
         Lock.FlatAppearance.BorderSize = 0;
         Lock.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         Lock.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         Lock.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(205, 220, 240);
         Lock.FlatStyle = FlatStyle.Flat;
         Lock.ForeColor = System.Drawing.SystemColors.ControlText;
         Lock.Image = Properties.Resources.VisibleNot;
         Lock.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
         Lock.Location = new System.Drawing.Point(230, 248);
         Lock.Margin = new Padding(0);
         Lock.Name = "Lock";
         Lock.Size = new System.Drawing.Size(87, 23);
         Lock.TabIndex = 31;
         Lock.TabStop = false;
         Lock.Text = "      Pois";
         Lock.UseVisualStyleBackColor = true;
         Lock.Click += Button_Click;
         // 
         // BackLabel
         // 
         BackLabel.AutoSize = true;
         BackLabel.Dock = DockStyle.Fill;
         BackLabel.ForeColor = System.Drawing.SystemColors.GrayText;
         BackLabel.Location = new System.Drawing.Point(0, 48);
         BackLabel.Margin = new Padding(0);
         BackLabel.Name = "BackLabel";
         BackLabel.Padding = new Padding(0, 0, 0, 3);
         BackLabel.Size = new System.Drawing.Size(141, 23);
         BackLabel.TabIndex = 15;
         BackLabel.Text = "Mallin taustaväri";
         BackLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // LockFade
         // 
         LockFade.Appearance = Appearance.Button;
         LockFade.AutoCheck = false;
         LockFade.Dock = DockStyle.Fill;
         LockFade.FlatAppearance.BorderSize = 0;
         LockFade.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         LockFade.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         LockFade.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(205, 220, 240);
         LockFade.FlatStyle = FlatStyle.Flat;
         LockFade.ForeColor = System.Drawing.SystemColors.ControlText;
         LockFade.Image = Properties.Resources.VisibleNot;
         LockFade.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
         LockFade.Location = new System.Drawing.Point(230, 224);
         LockFade.Margin = new Padding(0);
         LockFade.Name = "LockFade";
         LockFade.Size = new System.Drawing.Size(87, 23);
         LockFade.TabIndex = 30;
         LockFade.TabStop = false;
         LockFade.Text = "      Pois";
         LockFade.UseVisualStyleBackColor = true;
         LockFade.Click += Button_Click;
         // 
         // BackBlack
         // 
         BackBlack.Appearance = Appearance.Button;
         BackBlack.AutoCheck = false;
         BackBlack.Dock = DockStyle.Fill;
         BackBlack.FlatAppearance.BorderSize = 0;
         BackBlack.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         BackBlack.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         BackBlack.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(205, 220, 240);
         BackBlack.FlatStyle = FlatStyle.Flat;
         BackBlack.ForeColor = System.Drawing.SystemColors.ControlText;
         BackBlack.Image = (System.Drawing.Image)resources.GetObject("BackBlack.Image");
         BackBlack.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
         BackBlack.Location = new System.Drawing.Point(142, 48);
         BackBlack.Margin = new Padding(0);
         BackBlack.Name = "BackBlack";
         BackBlack.Size = new System.Drawing.Size(87, 23);
         BackBlack.TabIndex = 34;
         BackBlack.TabStop = false;
         BackBlack.Text = "      Tumma";
         BackBlack.UseVisualStyleBackColor = true;
         BackBlack.Click += Button_Click;
         // 
         // LockSnap
         // 
         LockSnap.Appearance = Appearance.Button;
         LockSnap.AutoCheck = false;
         LockSnap.Dock = DockStyle.Fill;
         LockSnap.FlatAppearance.BorderSize = 0;
         LockSnap.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         LockSnap.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         LockSnap.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(205, 220, 240);
         LockSnap.FlatStyle = FlatStyle.Flat;
         LockSnap.ForeColor = System.Drawing.SystemColors.ControlText;
         LockSnap.Image = Properties.Resources.VisibleNot;
         LockSnap.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
         LockSnap.Location = new System.Drawing.Point(230, 200);
         LockSnap.Margin = new Padding(0);
         LockSnap.Name = "LockSnap";
         LockSnap.Size = new System.Drawing.Size(87, 23);
         LockSnap.TabIndex = 29;
         LockSnap.TabStop = false;
         LockSnap.Text = "      Pois";
         LockSnap.UseVisualStyleBackColor = true;
         LockSnap.Click += Button_Click;
         // 
         // AxisLabel
         // 
         AxisLabel.AutoSize = true;
         UserPanel.SetColumnSpan(AxisLabel, 3);
         AxisLabel.Dock = DockStyle.Fill;
         AxisLabel.ForeColor = System.Drawing.SystemColors.GrayText;
         AxisLabel.Location = new System.Drawing.Point(0, 24);
         AxisLabel.Margin = new Padding(0);
         AxisLabel.Name = "AxisLabel";
         AxisLabel.Padding = new Padding(0, 0, 0, 3);
         AxisLabel.Size = new System.Drawing.Size(229, 23);
         AxisLabel.TabIndex = 16;
         AxisLabel.Text = "Näytä koordinaattiakselit ja mittajana";
         AxisLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // SelPreview
         // 
         SelPreview.Appearance = Appearance.Button;
         SelPreview.AutoCheck = false;
         SelPreview.Dock = DockStyle.Fill;
         SelPreview.FlatAppearance.BorderSize = 0;
         SelPreview.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         SelPreview.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         SelPreview.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(205, 220, 240);
         SelPreview.FlatStyle = FlatStyle.Flat;
         SelPreview.ForeColor = System.Drawing.SystemColors.ControlText;
         SelPreview.Image = Properties.Resources.VisibleNot;
         SelPreview.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
         SelPreview.Location = new System.Drawing.Point(230, 176);
         SelPreview.Margin = new Padding(0);
         SelPreview.Name = "SelPreview";
         SelPreview.Size = new System.Drawing.Size(87, 23);
         SelPreview.TabIndex = 28;
         SelPreview.TabStop = false;
         SelPreview.Text = "      Pois";
         SelPreview.UseVisualStyleBackColor = true;
         SelPreview.Click += Button_Click;
         // 
         // Axis
         // 
         Axis.Appearance = Appearance.Button;
         Axis.AutoCheck = false;
         Axis.Dock = DockStyle.Fill;
         Axis.FlatAppearance.BorderSize = 0;
         Axis.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         Axis.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         Axis.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(205, 220, 240);
         Axis.FlatStyle = FlatStyle.Flat;
         Axis.ForeColor = System.Drawing.SystemColors.ControlText;
         Axis.Image = Properties.Resources.VisibleNot;
         Axis.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
         Axis.Location = new System.Drawing.Point(230, 24);
         Axis.Margin = new Padding(0);
         Axis.Name = "Axis";
         Axis.Size = new System.Drawing.Size(87, 23);
         Axis.TabIndex = 17;
         Axis.TabStop = false;
         Axis.Text = "      Pois";
         Axis.UseVisualStyleBackColor = true;
         Axis.Click += Button_Click;
         // 
         // OpenGL
         // 
         OpenGL.Appearance = Appearance.Button;
         OpenGL.AutoCheck = false;
         OpenGL.Dock = DockStyle.Fill;
         OpenGL.FlatAppearance.BorderSize = 0;
         OpenGL.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         OpenGL.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         OpenGL.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(205, 220, 240);
         OpenGL.FlatStyle = FlatStyle.Flat;
         OpenGL.ForeColor = System.Drawing.SystemColors.ControlText;
         OpenGL.Image = Properties.Resources.VisibleNot;
         OpenGL.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
         OpenGL.Location = new System.Drawing.Point(230, 152);
         OpenGL.Margin = new Padding(0);
         OpenGL.Name = "OpenGL";
         OpenGL.Size = new System.Drawing.Size(87, 23);
         OpenGL.TabIndex = 27;
         OpenGL.TabStop = false;
         OpenGL.Text = "      Pois";
         OpenGL.UseVisualStyleBackColor = true;
         OpenGL.Click += Button_Click;
         // 
         // ActivateLabel
         // 
         ActivateLabel.AutoSize = true;
         UserPanel.SetColumnSpan(ActivateLabel, 3);
         ActivateLabel.Dock = DockStyle.Fill;
         ActivateLabel.ForeColor = System.Drawing.SystemColors.GrayText;
         ActivateLabel.Location = new System.Drawing.Point(0, 0);
         ActivateLabel.Margin = new Padding(0);
         ActivateLabel.Name = "ActivateLabel";
         ActivateLabel.Padding = new Padding(0, 0, 0, 3);
         ActivateLabel.Size = new System.Drawing.Size(229, 23);
         ActivateLabel.TabIndex = 13;
         ActivateLabel.Text = "Kuva-alueen automaattinen aktivointi";
         ActivateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // CursorLarge
         // 
         CursorLarge.Appearance = Appearance.Button;
         CursorLarge.AutoCheck = false;
         CursorLarge.Dock = DockStyle.Fill;
         CursorLarge.FlatAppearance.BorderSize = 0;
         CursorLarge.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         CursorLarge.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         CursorLarge.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(205, 220, 240);
         CursorLarge.FlatStyle = FlatStyle.Flat;
         CursorLarge.ForeColor = System.Drawing.SystemColors.ControlText;
         CursorLarge.Image = (System.Drawing.Image)resources.GetObject("CursorLarge.Image");
         CursorLarge.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
         CursorLarge.Location = new System.Drawing.Point(230, 124);
         CursorLarge.Margin = new Padding(0);
         CursorLarge.Name = "CursorLarge";
         CursorLarge.Size = new System.Drawing.Size(87, 23);
         CursorLarge.TabIndex = 34;
         CursorLarge.TabStop = false;
         CursorLarge.Text = "      Karkea";
         CursorLarge.UseVisualStyleBackColor = true;
         CursorLarge.Click += Button_Click;
         // 
         // CursorSmall
         // 
         CursorSmall.Appearance = Appearance.Button;
         CursorSmall.AutoCheck = false;
         CursorSmall.Dock = DockStyle.Fill;
         CursorSmall.FlatAppearance.BorderSize = 0;
         CursorSmall.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         CursorSmall.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         CursorSmall.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(205, 220, 240);
         CursorSmall.FlatStyle = FlatStyle.Flat;
         CursorSmall.ForeColor = System.Drawing.SystemColors.ControlText;
         CursorSmall.Image = (System.Drawing.Image)resources.GetObject("CursorSmall.Image");
         CursorSmall.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
         CursorSmall.Location = new System.Drawing.Point(142, 124);
         CursorSmall.Margin = new Padding(0);
         CursorSmall.Name = "CursorSmall";
         CursorSmall.Size = new System.Drawing.Size(87, 23);
         CursorSmall.TabIndex = 33;
         CursorSmall.TabStop = false;
         CursorSmall.Text = "      Tarkka";
         CursorSmall.UseVisualStyleBackColor = true;
         CursorSmall.Click += Button_Click;
         // 
         // LockSnapLabel
         // 
         LockSnapLabel.AutoSize = true;
         UserPanel.SetColumnSpan(LockSnapLabel, 3);
         LockSnapLabel.Dock = DockStyle.Fill;
         LockSnapLabel.ForeColor = System.Drawing.SystemColors.GrayText;
         LockSnapLabel.Location = new System.Drawing.Point(0, 200);
         LockSnapLabel.Margin = new Padding(0);
         LockSnapLabel.Name = "LockSnapLabel";
         LockSnapLabel.Padding = new Padding(0, 0, 0, 3);
         LockSnapLabel.Size = new System.Drawing.Size(229, 23);
         LockSnapLabel.TabIndex = 23;
         LockSnapLabel.Text = "Estä lukittujen kuvatasojen tartunnat";
         LockSnapLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // LockLabel
         // 
         LockLabel.AutoSize = true;
         UserPanel.SetColumnSpan(LockLabel, 3);
         LockLabel.Dock = DockStyle.Fill;
         LockLabel.ForeColor = System.Drawing.SystemColors.GrayText;
         LockLabel.Location = new System.Drawing.Point(0, 248);
         LockLabel.Margin = new Padding(0);
         LockLabel.Name = "LockLabel";
         LockLabel.Padding = new Padding(0, 0, 0, 3);
         LockLabel.Size = new System.Drawing.Size(229, 23);
         LockLabel.TabIndex = 25;
         LockLabel.Text = "Kuvan automaattinen lukitus avattaessa";
         LockLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // SelPreviewLabel
         // 
         SelPreviewLabel.AutoSize = true;
         UserPanel.SetColumnSpan(SelPreviewLabel, 3);
         SelPreviewLabel.Dock = DockStyle.Fill;
         SelPreviewLabel.ForeColor = System.Drawing.SystemColors.GrayText;
         SelPreviewLabel.Location = new System.Drawing.Point(0, 176);
         SelPreviewLabel.Margin = new Padding(0);
         SelPreviewLabel.Name = "SelPreviewLabel";
         SelPreviewLabel.Padding = new Padding(0, 0, 0, 3);
         SelPreviewLabel.Size = new System.Drawing.Size(229, 23);
         SelPreviewLabel.TabIndex = 22;
         SelPreviewLabel.Text = "Valinnan esikatselu osoitinta liikuttaessa";
         SelPreviewLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // LockFadeLabel
         // 
         LockFadeLabel.AutoSize = true;
         UserPanel.SetColumnSpan(LockFadeLabel, 3);
         LockFadeLabel.Dock = DockStyle.Fill;
         LockFadeLabel.ForeColor = System.Drawing.SystemColors.GrayText;
         LockFadeLabel.Location = new System.Drawing.Point(0, 224);
         LockFadeLabel.Margin = new Padding(0);
         LockFadeLabel.Name = "LockFadeLabel";
         LockFadeLabel.Padding = new Padding(0, 0, 0, 3);
         LockFadeLabel.Size = new System.Drawing.Size(229, 23);
         LockFadeLabel.TabIndex = 24;
         LockFadeLabel.Text = "Himmennä liitteet ja lukitut kuvatasot";
         LockFadeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // OpenGLLAbel
         // 
         OpenGLLAbel.AutoSize = true;
         UserPanel.SetColumnSpan(OpenGLLAbel, 3);
         OpenGLLAbel.Dock = DockStyle.Fill;
         OpenGLLAbel.ForeColor = System.Drawing.SystemColors.GrayText;
         OpenGLLAbel.Location = new System.Drawing.Point(0, 152);
         OpenGLLAbel.Margin = new Padding(0);
         OpenGLLAbel.Name = "OpenGLLAbel";
         OpenGLLAbel.Padding = new Padding(0, 0, 0, 3);
         OpenGLLAbel.Size = new System.Drawing.Size(229, 23);
         OpenGLLAbel.TabIndex = 21;
         OpenGLLAbel.Text = "Laitteistopohjainen näytönkiihdytys";
         OpenGLLAbel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // AutoActivate
         // 
         AutoActivate.Appearance = Appearance.Button;
         AutoActivate.AutoCheck = false;
         AutoActivate.Dock = DockStyle.Fill;
         AutoActivate.FlatAppearance.BorderSize = 0;
         AutoActivate.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         AutoActivate.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         AutoActivate.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(205, 220, 240);
         AutoActivate.FlatStyle = FlatStyle.Flat;
         AutoActivate.ForeColor = System.Drawing.SystemColors.ControlText;
         AutoActivate.Image = Properties.Resources.VisibleNot;
         AutoActivate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
         AutoActivate.Location = new System.Drawing.Point(230, 0);
         AutoActivate.Margin = new Padding(0);
         AutoActivate.Name = "AutoActivate";
         AutoActivate.Size = new System.Drawing.Size(87, 23);
         AutoActivate.TabIndex = 14;
         AutoActivate.TabStop = false;
         AutoActivate.Text = "      Pois";
         AutoActivate.UseVisualStyleBackColor = true;
         AutoActivate.Click += Button_Click;
         // 
         // CursorLabel
         // 
         CursorLabel.AutoSize = true;
         CursorLabel.Dock = DockStyle.Fill;
         CursorLabel.ForeColor = System.Drawing.SystemColors.GrayText;
         CursorLabel.Location = new System.Drawing.Point(0, 124);
         CursorLabel.Margin = new Padding(0);
         CursorLabel.Name = "CursorLabel";
         CursorLabel.Padding = new Padding(0, 0, 0, 3);
         CursorLabel.Size = new System.Drawing.Size(141, 23);
         CursorLabel.TabIndex = 20;
         CursorLabel.Text = "Osoittimen tarkkuus";
         CursorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // RollDn
         // 
         RollDn.Appearance = Appearance.Button;
         RollDn.AutoCheck = false;
         RollDn.Dock = DockStyle.Fill;
         RollDn.FlatAppearance.BorderSize = 0;
         RollDn.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         RollDn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         RollDn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(205, 220, 240);
         RollDn.FlatStyle = FlatStyle.Flat;
         RollDn.ForeColor = System.Drawing.SystemColors.ControlText;
         RollDn.Image = (System.Drawing.Image)resources.GetObject("RollDn.Image");
         RollDn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
         RollDn.Location = new System.Drawing.Point(230, 100);
         RollDn.Margin = new Padding(0);
         RollDn.Name = "RollDn";
         RollDn.Size = new System.Drawing.Size(87, 23);
         RollDn.TabIndex = 36;
         RollDn.TabStop = false;
         RollDn.Text = "      Työntö";
         RollDn.UseVisualStyleBackColor = true;
         RollDn.Click += Button_Click;
         // 
         // BackWhite
         // 
         BackWhite.Appearance = Appearance.Button;
         BackWhite.AutoCheck = false;
         BackWhite.Dock = DockStyle.Fill;
         BackWhite.FlatAppearance.BorderSize = 0;
         BackWhite.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         BackWhite.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         BackWhite.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(205, 220, 240);
         BackWhite.FlatStyle = FlatStyle.Flat;
         BackWhite.ForeColor = System.Drawing.SystemColors.ControlText;
         BackWhite.Image = (System.Drawing.Image)resources.GetObject("BackWhite.Image");
         BackWhite.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
         BackWhite.Location = new System.Drawing.Point(230, 48);
         BackWhite.Margin = new Padding(0);
         BackWhite.Name = "BackWhite";
         BackWhite.Size = new System.Drawing.Size(87, 23);
         BackWhite.TabIndex = 35;
         BackWhite.TabStop = false;
         BackWhite.Text = "      Vaalea";
         BackWhite.UseVisualStyleBackColor = true;
         BackWhite.Click += Button_Click;
         // 
         // RollUp
         // 
         RollUp.Appearance = Appearance.Button;
         RollUp.AutoCheck = false;
         RollUp.Dock = DockStyle.Fill;
         RollUp.FlatAppearance.BorderSize = 0;
         RollUp.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         RollUp.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         RollUp.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(205, 220, 240);
         RollUp.FlatStyle = FlatStyle.Flat;
         RollUp.ForeColor = System.Drawing.SystemColors.ControlText;
         RollUp.Image = (System.Drawing.Image)resources.GetObject("RollUp.Image");
         RollUp.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
         RollUp.Location = new System.Drawing.Point(142, 100);
         RollUp.Margin = new Padding(0);
         RollUp.Name = "RollUp";
         RollUp.Size = new System.Drawing.Size(87, 23);
         RollUp.TabIndex = 35;
         RollUp.TabStop = false;
         RollUp.Text = "      Veto";
         RollUp.UseVisualStyleBackColor = true;
         RollUp.Click += Button_Click;
         // 
         // PointingTouch
         // 
         PointingTouch.Appearance = Appearance.Button;
         PointingTouch.AutoCheck = false;
         PointingTouch.Dock = DockStyle.Fill;
         PointingTouch.FlatAppearance.BorderSize = 0;
         PointingTouch.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         PointingTouch.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         PointingTouch.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(205, 220, 240);
         PointingTouch.FlatStyle = FlatStyle.Flat;
         PointingTouch.ForeColor = System.Drawing.SystemColors.ControlText;
         PointingTouch.Image = (System.Drawing.Image)resources.GetObject("PointingTouch.Image");
         PointingTouch.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
         PointingTouch.Location = new System.Drawing.Point(230, 76);
         PointingTouch.Margin = new Padding(0);
         PointingTouch.Name = "PointingTouch";
         PointingTouch.Size = new System.Drawing.Size(87, 23);
         PointingTouch.TabIndex = 37;
         PointingTouch.TabStop = false;
         PointingTouch.Text = "      Kosketus";
         PointingTouch.UseVisualStyleBackColor = true;
         PointingTouch.Click += Button_Click;
         // 
         // RollLabel
         // 
         RollLabel.AutoSize = true;
         RollLabel.Dock = DockStyle.Fill;
         RollLabel.ForeColor = System.Drawing.SystemColors.GrayText;
         RollLabel.Location = new System.Drawing.Point(0, 100);
         RollLabel.Margin = new Padding(0);
         RollLabel.Name = "RollLabel";
         RollLabel.Padding = new Padding(0, 0, 0, 3);
         RollLabel.Size = new System.Drawing.Size(141, 23);
         RollLabel.TabIndex = 19;
         RollLabel.Text = "Hiiren rullalla tarkennus";
         RollLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // PointingMouse
         // 
         PointingMouse.Appearance = Appearance.Button;
         PointingMouse.AutoCheck = false;
         PointingMouse.Dock = DockStyle.Fill;
         PointingMouse.FlatAppearance.BorderSize = 0;
         PointingMouse.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         PointingMouse.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         PointingMouse.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(205, 220, 240);
         PointingMouse.FlatStyle = FlatStyle.Flat;
         PointingMouse.ForeColor = System.Drawing.SystemColors.ControlText;
         PointingMouse.Image = (System.Drawing.Image)resources.GetObject("PointingMouse.Image");
         PointingMouse.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
         PointingMouse.Location = new System.Drawing.Point(142, 76);
         PointingMouse.Margin = new Padding(0);
         PointingMouse.Name = "PointingMouse";
         PointingMouse.Size = new System.Drawing.Size(87, 23);
         PointingMouse.TabIndex = 38;
         PointingMouse.TabStop = false;
         PointingMouse.Text = "      Hiiri";
         PointingMouse.UseVisualStyleBackColor = true;
         PointingMouse.Click += Button_Click;
         // 
         // StartLabel
         // 
         StartLabel.AutoSize = true;
         StartLabel.Dock = DockStyle.Fill;
         StartLabel.ForeColor = System.Drawing.SystemColors.GrayText;
         StartLabel.Location = new System.Drawing.Point(0, 272);
         StartLabel.Margin = new Padding(0);
         StartLabel.Name = "StartLabel";
         StartLabel.Padding = new Padding(0, 0, 0, 3);
         StartLabel.Size = new System.Drawing.Size(141, 23);
         StartLabel.TabIndex = 16;
         StartLabel.Text = "Aloitustoimet avattaessa";
         StartLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // Start
         // 
         Start.Appearance = Appearance.Button;
         Start.AutoCheck = false;
         Start.Dock = DockStyle.Fill;
         Start.FlatAppearance.BorderSize = 0;
         Start.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         Start.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         Start.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(205, 220, 240);
         Start.FlatStyle = FlatStyle.Flat;
         Start.ForeColor = System.Drawing.SystemColors.ControlText;
         Start.Image = Properties.Resources.VisibleNot;
         Start.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
         Start.Location = new System.Drawing.Point(142, 272);
         Start.Margin = new Padding(0);
         Start.Name = "Start";
         Start.Size = new System.Drawing.Size(87, 23);
         Start.TabIndex = 33;
         Start.TabStop = false;
         Start.Text = "      Pois";
         Start.UseVisualStyleBackColor = true;
         Start.Click += Button_Click;
         // 
         // StartSettings
         // 
         StartSettings.Appearance = Appearance.Button;
         StartSettings.AutoCheck = false;
         StartSettings.Dock = DockStyle.Fill;
         StartSettings.FlatAppearance.BorderSize = 0;
         StartSettings.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         StartSettings.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         StartSettings.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(205, 220, 240);
         StartSettings.FlatStyle = FlatStyle.Flat;
         StartSettings.ForeColor = System.Drawing.SystemColors.ControlText;
         StartSettings.Image = (System.Drawing.Image)resources.GetObject("StartSettings.Image");
         StartSettings.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
         StartSettings.Location = new System.Drawing.Point(230, 272);
         StartSettings.Margin = new Padding(0);
         StartSettings.Name = "StartSettings";
         StartSettings.Size = new System.Drawing.Size(87, 23);
         StartSettings.TabIndex = 34;
         StartSettings.TabStop = false;
         StartSettings.Text = "      Oletukset";
         StartSettings.UseVisualStyleBackColor = true;
         StartSettings.Click += StartActions_Click;
         // 
         // DrawingGroup
         // 
         DrawingGroup.Controls.Add(DrawingPanel);
         DrawingGroup.ForeColor = System.Drawing.SystemColors.GrayText;
         DrawingGroup.Location = new System.Drawing.Point(16, 13);
         DrawingGroup.Margin = new Padding(0);
         DrawingGroup.Name = "DrawingGroup";
         DrawingGroup.Padding = new Padding(0);
         DrawingGroup.Size = new System.Drawing.Size(332, 277);
         DrawingGroup.TabIndex = 2;
         DrawingGroup.TabStop = false;
         DrawingGroup.Text = "Kuva";
         // 
         // DrawingPanel
         // 
         DrawingPanel.ColumnCount = 11;
         DrawingPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 118F));
         DrawingPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 23F));
         DrawingPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 1F));
         DrawingPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 43F));
         DrawingPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 1F));
         DrawingPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 43F));
         DrawingPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 1F));
         DrawingPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 43F));
         DrawingPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 1F));
         DrawingPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 43F));
         DrawingPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5F));
         DrawingPanel.Controls.Add(AngleUnit, 3, 4);
         DrawingPanel.Controls.Add(AngleDirection, 7, 4);
         DrawingPanel.Controls.Add(AngleLabel, 0, 4);
         DrawingPanel.Controls.Add(MarginUp, 3, 18);
         DrawingPanel.Controls.Add(MarginRight, 9, 18);
         DrawingPanel.Controls.Add(Base, 3, 12);
         DrawingPanel.Controls.Add(MarginDn, 7, 18);
         DrawingPanel.Controls.Add(LimitRB, 3, 16);
         DrawingPanel.Controls.Add(LinearLabel, 0, 0);
         DrawingPanel.Controls.Add(GridSize, 7, 10);
         DrawingPanel.Controls.Add(LimitLT, 3, 14);
         DrawingPanel.Controls.Add(AnglePrecisionLabel, 0, 2);
         DrawingPanel.Controls.Add(LimitAuto, 1, 16);
         DrawingPanel.Controls.Add(MarkSize, 7, 8);
         DrawingPanel.Controls.Add(LimitPick, 1, 14);
         DrawingPanel.Controls.Add(ToleranceLabel, 0, 6);
         DrawingPanel.Controls.Add(BasePick, 1, 12);
         DrawingPanel.Controls.Add(Tolerance, 7, 6);
         DrawingPanel.Controls.Add(SizeLabel, 0, 8);
         DrawingPanel.Controls.Add(AnglePrecision, 7, 2);
         DrawingPanel.Controls.Add(GridLabel, 0, 10);
         DrawingPanel.Controls.Add(MMPrecision, 7, 0);
         DrawingPanel.Controls.Add(BaseLabel, 0, 12);
         DrawingPanel.Controls.Add(MPrecision, 3, 0);
         DrawingPanel.Controls.Add(LimitLabelLT, 0, 14);
         DrawingPanel.Controls.Add(LimitLabelRB, 0, 16);
         DrawingPanel.Controls.Add(MarginLabel, 0, 18);
         DrawingPanel.Controls.Add(MarginLeft, 5, 18);
         DrawingPanel.Location = new System.Drawing.Point(6, 20);
         DrawingPanel.Margin = new Padding(5, 10, 10, 5);
         DrawingPanel.Name = "DrawingPanel";
         DrawingPanel.RowCount = 20;
         DrawingPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
         DrawingPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 1F));
         DrawingPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
         DrawingPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 1F));
         DrawingPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
         DrawingPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 1F));
         DrawingPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
         DrawingPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 1F));
         DrawingPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
         DrawingPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 1F));
         DrawingPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
         DrawingPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
         DrawingPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
         DrawingPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 1F));
         DrawingPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
         DrawingPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 1F));
         DrawingPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
         DrawingPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
         DrawingPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
         DrawingPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
         DrawingPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
         DrawingPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
         DrawingPanel.Size = new System.Drawing.Size(321, 254);
         DrawingPanel.TabIndex = 13;
         // 
         // AngleUnit
         // 
         DrawingPanel.SetColumnSpan(AngleUnit, 3);
         AngleUnit.Dock = DockStyle.Fill;
         AngleUnit.DrawMode = DrawMode.OwnerDrawVariable;
         AngleUnit.DropDownStyle = ComboBoxStyle.DropDownList;
         AngleUnit.FormattingEnabled = true;
         AngleUnit.Items.AddRange(new object[] { "Gooni", "Aste" });
         AngleUnit.Location = new System.Drawing.Point(142, 48);
         AngleUnit.Margin = new Padding(0);
         AngleUnit.Name = "AngleUnit";
         AngleUnit.Size = new System.Drawing.Size(87, 24);
         AngleUnit.TabIndex = 13;
         // 
         // AngleDirection
         // 
         DrawingPanel.SetColumnSpan(AngleDirection, 3);
         AngleDirection.Dock = DockStyle.Fill;
         AngleDirection.DrawMode = DrawMode.OwnerDrawVariable;
         AngleDirection.DropDownStyle = ComboBoxStyle.DropDownList;
         AngleDirection.FormattingEnabled = true;
         AngleDirection.Items.AddRange(new object[] { "Vastapäivä", "Myötäpäivä" });
         AngleDirection.Location = new System.Drawing.Point(230, 48);
         AngleDirection.Margin = new Padding(0);
         AngleDirection.Name = "AngleDirection";
         AngleDirection.Size = new System.Drawing.Size(87, 24);
         AngleDirection.TabIndex = 14;
         // 
         // AngleLabel
         // 
         AngleLabel.AutoSize = true;
         DrawingPanel.SetColumnSpan(AngleLabel, 2);
         AngleLabel.Dock = DockStyle.Fill;
         AngleLabel.ForeColor = System.Drawing.SystemColors.GrayText;
         AngleLabel.Location = new System.Drawing.Point(0, 48);
         AngleLabel.Margin = new Padding(0);
         AngleLabel.Name = "AngleLabel";
         AngleLabel.Padding = new Padding(0, 0, 0, 3);
         AngleLabel.Size = new System.Drawing.Size(141, 23);
         AngleLabel.TabIndex = 37;
         AngleLabel.Text = "Kulmayksikkö ja -suunta";
         AngleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // LinearLabel
         // 
         LinearLabel.AutoSize = true;
         DrawingPanel.SetColumnSpan(LinearLabel, 2);
         LinearLabel.Dock = DockStyle.Fill;
         LinearLabel.ForeColor = System.Drawing.SystemColors.GrayText;
         LinearLabel.Location = new System.Drawing.Point(0, 0);
         LinearLabel.Margin = new Padding(0);
         LinearLabel.Name = "LinearLabel";
         LinearLabel.Padding = new Padding(0, 0, 0, 3);
         LinearLabel.Size = new System.Drawing.Size(141, 23);
         LinearLabel.TabIndex = 35;
         LinearLabel.Text = "Mittaesitys, m ja mm";
         LinearLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // AnglePrecisionLabel
         // 
         AnglePrecisionLabel.AutoSize = true;
         DrawingPanel.SetColumnSpan(AnglePrecisionLabel, 6);
         AnglePrecisionLabel.Dock = DockStyle.Fill;
         AnglePrecisionLabel.ForeColor = System.Drawing.SystemColors.GrayText;
         AnglePrecisionLabel.Location = new System.Drawing.Point(0, 24);
         AnglePrecisionLabel.Margin = new Padding(0);
         AnglePrecisionLabel.Name = "AnglePrecisionLabel";
         AnglePrecisionLabel.Padding = new Padding(0, 0, 0, 3);
         AnglePrecisionLabel.Size = new System.Drawing.Size(229, 23);
         AnglePrecisionLabel.TabIndex = 36;
         AnglePrecisionLabel.Text = "Kertoimien ja kulmien esitystarkkuus";
         AnglePrecisionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // LimitAuto
         // 
         LimitAuto.Appearance = Appearance.Button;
         LimitAuto.AutoCheck = false;
         LimitAuto.Dock = DockStyle.Fill;
         LimitAuto.FlatAppearance.BorderSize = 0;
         LimitAuto.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         LimitAuto.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         LimitAuto.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(205, 220, 240);
         LimitAuto.FlatStyle = FlatStyle.Flat;
         LimitAuto.Image = (System.Drawing.Image)resources.GetObject("LimitAuto.Image");
         LimitAuto.Location = new System.Drawing.Point(118, 196);
         LimitAuto.Margin = new Padding(0);
         LimitAuto.Name = "LimitAuto";
         LimitAuto.Size = new System.Drawing.Size(23, 23);
         LimitAuto.TabIndex = 45;
         LimitAuto.TabStop = false;
         LimitAuto.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         Tooltip.SetToolTip(LimitAuto, "Automaatiset rajat");
         LimitAuto.UseVisualStyleBackColor = true;
         LimitAuto.Click += LimitAuto_Click;
         // 
         // LimitPick
         // 
         LimitPick.Appearance = Appearance.Button;
         LimitPick.AutoCheck = false;
         LimitPick.Dock = DockStyle.Fill;
         LimitPick.FlatAppearance.BorderSize = 0;
         LimitPick.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         LimitPick.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         LimitPick.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(205, 220, 240);
         LimitPick.FlatStyle = FlatStyle.Flat;
         LimitPick.Image = (System.Drawing.Image)resources.GetObject("LimitPick.Image");
         LimitPick.Location = new System.Drawing.Point(118, 172);
         LimitPick.Margin = new Padding(0);
         LimitPick.Name = "LimitPick";
         LimitPick.Size = new System.Drawing.Size(23, 23);
         LimitPick.TabIndex = 44;
         LimitPick.TabStop = false;
         LimitPick.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         Tooltip.SetToolTip(LimitPick, "Poimi rajat");
         LimitPick.UseVisualStyleBackColor = true;
         LimitPick.Click += LimitPick_Click;
         // 
         // ToleranceLabel
         // 
         ToleranceLabel.AutoSize = true;
         DrawingPanel.SetColumnSpan(ToleranceLabel, 6);
         ToleranceLabel.Dock = DockStyle.Fill;
         ToleranceLabel.ForeColor = System.Drawing.SystemColors.GrayText;
         ToleranceLabel.Location = new System.Drawing.Point(0, 72);
         ToleranceLabel.Margin = new Padding(0);
         ToleranceLabel.Name = "ToleranceLabel";
         ToleranceLabel.Padding = new Padding(0, 0, 0, 3);
         ToleranceLabel.Size = new System.Drawing.Size(229, 23);
         ToleranceLabel.TabIndex = 37;
         ToleranceLabel.Text = "Käsittelyssä sovellettu toleranssi (mm)";
         ToleranceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // BasePick
         // 
         BasePick.Appearance = Appearance.Button;
         BasePick.AutoCheck = false;
         BasePick.Dock = DockStyle.Fill;
         BasePick.FlatAppearance.BorderSize = 0;
         BasePick.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         BasePick.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         BasePick.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(205, 220, 240);
         BasePick.FlatStyle = FlatStyle.Flat;
         BasePick.Image = (System.Drawing.Image)resources.GetObject("BasePick.Image");
         BasePick.Location = new System.Drawing.Point(118, 148);
         BasePick.Margin = new Padding(0);
         BasePick.Name = "BasePick";
         BasePick.Size = new System.Drawing.Size(23, 23);
         BasePick.TabIndex = 43;
         BasePick.TabStop = false;
         BasePick.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         Tooltip.SetToolTip(BasePick, "Poimi peruspiste");
         BasePick.UseVisualStyleBackColor = true;
         BasePick.Click += BasePick_Click;
         // 
         // SizeLabel
         // 
         SizeLabel.AutoSize = true;
         DrawingPanel.SetColumnSpan(SizeLabel, 6);
         SizeLabel.Dock = DockStyle.Fill;
         SizeLabel.ForeColor = System.Drawing.SystemColors.GrayText;
         SizeLabel.Location = new System.Drawing.Point(0, 96);
         SizeLabel.Margin = new Padding(0);
         SizeLabel.Name = "SizeLabel";
         SizeLabel.Padding = new Padding(0, 0, 0, 3);
         SizeLabel.Size = new System.Drawing.Size(229, 23);
         SizeLabel.TabIndex = 38;
         SizeLabel.Text = "Alustava teksti- ja merkkikoko (mm)";
         SizeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // AnglePrecision
         // 
         DrawingPanel.SetColumnSpan(AnglePrecision, 3);
         AnglePrecision.Dock = DockStyle.Fill;
         AnglePrecision.DrawMode = DrawMode.OwnerDrawVariable;
         AnglePrecision.DropDownStyle = ComboBoxStyle.DropDownList;
         AnglePrecision.FormattingEnabled = true;
         AnglePrecision.Items.AddRange(new object[] { "0", "0.0", "0.00", "0.000", "0.0000" });
         AnglePrecision.Location = new System.Drawing.Point(230, 24);
         AnglePrecision.Margin = new Padding(0);
         AnglePrecision.Name = "AnglePrecision";
         AnglePrecision.Size = new System.Drawing.Size(87, 24);
         AnglePrecision.TabIndex = 7;
         // 
         // GridLabel
         // 
         GridLabel.AutoSize = true;
         DrawingPanel.SetColumnSpan(GridLabel, 6);
         GridLabel.Dock = DockStyle.Fill;
         GridLabel.ForeColor = System.Drawing.SystemColors.GrayText;
         GridLabel.Location = new System.Drawing.Point(0, 120);
         GridLabel.Margin = new Padding(0);
         GridLabel.Name = "GridLabel";
         GridLabel.Padding = new Padding(0, 0, 0, 3);
         GridLabel.Size = new System.Drawing.Size(229, 23);
         GridLabel.TabIndex = 39;
         GridLabel.Text = "Piirtämisen apuverkkojen tiheys (mm)";
         GridLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // MMPrecision
         // 
         DrawingPanel.SetColumnSpan(MMPrecision, 3);
         MMPrecision.Dock = DockStyle.Fill;
         MMPrecision.DrawMode = DrawMode.OwnerDrawVariable;
         MMPrecision.DropDownStyle = ComboBoxStyle.DropDownList;
         MMPrecision.FormattingEnabled = true;
         MMPrecision.Items.AddRange(new object[] { "0", "0.0", "0.00", "0.000", "0.0000" });
         MMPrecision.Location = new System.Drawing.Point(230, 0);
         MMPrecision.Margin = new Padding(0);
         MMPrecision.Name = "MMPrecision";
         MMPrecision.Size = new System.Drawing.Size(87, 24);
         MMPrecision.TabIndex = 6;
         // 
         // BaseLabel
         // 
         BaseLabel.AutoSize = true;
         BaseLabel.Dock = DockStyle.Fill;
         BaseLabel.ForeColor = System.Drawing.SystemColors.GrayText;
         BaseLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
         BaseLabel.Location = new System.Drawing.Point(0, 148);
         BaseLabel.Margin = new Padding(0);
         BaseLabel.Name = "BaseLabel";
         BaseLabel.Padding = new Padding(0, 0, 0, 3);
         BaseLabel.Size = new System.Drawing.Size(118, 23);
         BaseLabel.TabIndex = 40;
         BaseLabel.Text = "Peruspiste";
         BaseLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // MPrecision
         // 
         DrawingPanel.SetColumnSpan(MPrecision, 3);
         MPrecision.Dock = DockStyle.Fill;
         MPrecision.DrawMode = DrawMode.OwnerDrawVariable;
         MPrecision.DropDownStyle = ComboBoxStyle.DropDownList;
         MPrecision.FormattingEnabled = true;
         MPrecision.Items.AddRange(new object[] { "0", "0.0", "0.00", "0.000", "0.0000" });
         MPrecision.Location = new System.Drawing.Point(142, 0);
         MPrecision.Margin = new Padding(0);
         MPrecision.Name = "MPrecision";
         MPrecision.Size = new System.Drawing.Size(87, 24);
         MPrecision.TabIndex = 5;
         // 
         // LimitLabelLT
         // 
         LimitLabelLT.AutoSize = true;
         LimitLabelLT.Dock = DockStyle.Fill;
         LimitLabelLT.ForeColor = System.Drawing.SystemColors.GrayText;
         LimitLabelLT.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
         LimitLabelLT.Location = new System.Drawing.Point(0, 172);
         LimitLabelLT.Margin = new Padding(0);
         LimitLabelLT.Name = "LimitLabelLT";
         LimitLabelLT.Padding = new Padding(0, 0, 0, 3);
         LimitLabelLT.Size = new System.Drawing.Size(118, 23);
         LimitLabelLT.TabIndex = 41;
         LimitLabelLT.Text = "Rajat (y,v) (a,o)";
         LimitLabelLT.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // LimitLabelRB
         // 
         LimitLabelRB.AutoSize = true;
         LimitLabelRB.Dock = DockStyle.Fill;
         LimitLabelRB.ForeColor = System.Drawing.SystemColors.GrayText;
         LimitLabelRB.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
         LimitLabelRB.Location = new System.Drawing.Point(0, 196);
         LimitLabelRB.Margin = new Padding(0);
         LimitLabelRB.Name = "LimitLabelRB";
         LimitLabelRB.Padding = new Padding(0, 0, 0, 3);
         LimitLabelRB.Size = new System.Drawing.Size(118, 23);
         LimitLabelRB.TabIndex = 42;
         LimitLabelRB.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // MarginLabel
         // 
         MarginLabel.AutoSize = true;
         DrawingPanel.SetColumnSpan(MarginLabel, 2);
         MarginLabel.Dock = DockStyle.Fill;
         MarginLabel.ForeColor = System.Drawing.SystemColors.GrayText;
         MarginLabel.Location = new System.Drawing.Point(0, 224);
         MarginLabel.Margin = new Padding(0);
         MarginLabel.Name = "MarginLabel";
         MarginLabel.Padding = new Padding(0, 0, 0, 3);
         MarginLabel.Size = new System.Drawing.Size(141, 23);
         MarginLabel.TabIndex = 46;
         MarginLabel.Text = "Paperi reunukset (y,v,a,o)";
         MarginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // CloseButton
         // 
         CloseButton.DialogResult = DialogResult.Cancel;
         CloseButton.FlatStyle = FlatStyle.System;
         CloseButton.Location = new System.Drawing.Point(619, 470);
         CloseButton.Name = "CloseButton";
         CloseButton.Size = new System.Drawing.Size(78, 25);
         CloseButton.TabIndex = 1;
         CloseButton.Text = "&Peruuta";
         CloseButton.UseVisualStyleBackColor = true;
         // 
         // OKButton
         // 
         OKButton.FlatStyle = FlatStyle.System;
         OKButton.Location = new System.Drawing.Point(535, 470);
         OKButton.Name = "OKButton";
         OKButton.Size = new System.Drawing.Size(78, 25);
         OKButton.TabIndex = 0;
         OKButton.Text = "OK";
         OKButton.UseVisualStyleBackColor = true;
         OKButton.Click += OKButton_Click;
         // 
         // SurveyGroup
         // 
         SurveyGroup.Controls.Add(SurveyPanel);
         SurveyGroup.ForeColor = System.Drawing.SystemColors.GrayText;
         SurveyGroup.Location = new System.Drawing.Point(364, 345);
         SurveyGroup.Margin = new Padding(0);
         SurveyGroup.Name = "SurveyGroup";
         SurveyGroup.Padding = new Padding(0);
         SurveyGroup.Size = new System.Drawing.Size(332, 102);
         SurveyGroup.TabIndex = 12;
         SurveyGroup.TabStop = false;
         SurveyGroup.Text = "Mittaus";
         // 
         // SurveyPanel
         // 
         SurveyPanel.ColumnCount = 6;
         SurveyPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 141F));
         SurveyPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 1F));
         SurveyPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 87F));
         SurveyPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 1F));
         SurveyPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 87F));
         SurveyPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5F));
         SurveyPanel.Controls.Add(Background, 4, 4);
         SurveyPanel.Controls.Add(BackgroundLabel, 0, 4);
         SurveyPanel.Controls.Add(AlignPt, 4, 2);
         SurveyPanel.Controls.Add(FormatLabel, 0, 0);
         SurveyPanel.Controls.Add(AlignPtLabel, 0, 2);
         SurveyPanel.Controls.Add(Format, 2, 0);
         SurveyPanel.Location = new System.Drawing.Point(6, 20);
         SurveyPanel.Margin = new Padding(5, 10, 10, 5);
         SurveyPanel.Name = "SurveyPanel";
         SurveyPanel.RowCount = 6;
         SurveyPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
         SurveyPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 2F));
         SurveyPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
         SurveyPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 1F));
         SurveyPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
         SurveyPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
         SurveyPanel.Size = new System.Drawing.Size(321, 77);
         SurveyPanel.TabIndex = 13;
         // 
         // Background
         // 
         Background.Appearance = Appearance.Button;
         Background.AutoCheck = false;
         Background.Dock = DockStyle.Fill;
         Background.FlatAppearance.BorderSize = 0;
         Background.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         Background.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         Background.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(205, 220, 240);
         Background.FlatStyle = FlatStyle.Flat;
         Background.ForeColor = System.Drawing.SystemColors.ControlText;
         Background.Image = Properties.Resources.VisibleNot;
         Background.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
         Background.Location = new System.Drawing.Point(230, 49);
         Background.Margin = new Padding(0);
         Background.Name = "Background";
         Background.Size = new System.Drawing.Size(87, 23);
         Background.TabIndex = 50;
         Background.TabStop = false;
         Background.Text = "      Pois";
         Background.UseVisualStyleBackColor = true;
         Background.Click += Button_Click;
         // 
         // BackgroundLabel
         // 
         BackgroundLabel.AutoSize = true;
         SurveyPanel.SetColumnSpan(BackgroundLabel, 3);
         BackgroundLabel.Dock = DockStyle.Fill;
         BackgroundLabel.ForeColor = System.Drawing.SystemColors.GrayText;
         BackgroundLabel.Location = new System.Drawing.Point(0, 49);
         BackgroundLabel.Margin = new Padding(0);
         BackgroundLabel.Name = "BackgroundLabel";
         BackgroundLabel.Padding = new Padding(0, 0, 0, 3);
         BackgroundLabel.Size = new System.Drawing.Size(229, 23);
         BackgroundLabel.TabIndex = 49;
         BackgroundLabel.Text = "Yksinkertaista taustakuvan viivat";
         BackgroundLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // AlignPt
         // 
         AlignPt.Appearance = Appearance.Button;
         AlignPt.AutoCheck = false;
         AlignPt.Dock = DockStyle.Fill;
         AlignPt.FlatAppearance.BorderSize = 0;
         AlignPt.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         AlignPt.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         AlignPt.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(205, 220, 240);
         AlignPt.FlatStyle = FlatStyle.Flat;
         AlignPt.ForeColor = System.Drawing.SystemColors.ControlText;
         AlignPt.Image = Properties.Resources.VisibleNot;
         AlignPt.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
         AlignPt.Location = new System.Drawing.Point(230, 25);
         AlignPt.Margin = new Padding(0);
         AlignPt.Name = "AlignPt";
         AlignPt.Size = new System.Drawing.Size(87, 23);
         AlignPt.TabIndex = 49;
         AlignPt.TabStop = false;
         AlignPt.Text = "      Pois";
         AlignPt.UseVisualStyleBackColor = true;
         AlignPt.Click += Button_Click;
         // 
         // FormatLabel
         // 
         FormatLabel.AutoSize = true;
         FormatLabel.Dock = DockStyle.Fill;
         FormatLabel.ForeColor = System.Drawing.SystemColors.GrayText;
         FormatLabel.Location = new System.Drawing.Point(0, 0);
         FormatLabel.Margin = new Padding(0);
         FormatLabel.Name = "FormatLabel";
         FormatLabel.Padding = new Padding(0, 0, 0, 3);
         FormatLabel.Size = new System.Drawing.Size(141, 23);
         FormatLabel.TabIndex = 47;
         FormatLabel.Text = "Käytettävä mittalaite";
         FormatLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // AlignPtLabel
         // 
         AlignPtLabel.AutoSize = true;
         SurveyPanel.SetColumnSpan(AlignPtLabel, 3);
         AlignPtLabel.Dock = DockStyle.Fill;
         AlignPtLabel.ForeColor = System.Drawing.SystemColors.GrayText;
         AlignPtLabel.Location = new System.Drawing.Point(0, 25);
         AlignPtLabel.Margin = new Padding(0);
         AlignPtLabel.Name = "AlignPtLabel";
         AlignPtLabel.Padding = new Padding(0, 0, 0, 3);
         AlignPtLabel.Size = new System.Drawing.Size(229, 23);
         AlignPtLabel.TabIndex = 48;
         AlignPtLabel.Text = "Käännä pistesymbolit näyttöä vasten";
         AlignPtLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // Format
         // 
         Format.BackColor = System.Drawing.SystemColors.Window;
         SurveyPanel.SetColumnSpan(Format, 3);
         Format.Dock = DockStyle.Fill;
         Format.DrawMode = DrawMode.OwnerDrawVariable;
         Format.DropDownStyle = ComboBoxStyle.DropDownList;
         Format.FormattingEnabled = true;
         Format.Location = new System.Drawing.Point(142, 0);
         Format.Margin = new Padding(0);
         Format.MaxDropDownItems = 15;
         Format.Name = "Format";
         Format.Size = new System.Drawing.Size(175, 24);
         Format.TabIndex = 18;
         // 
         // IfcGroup
         // 
         IfcGroup.Controls.Add(IfcPanel);
         IfcGroup.ForeColor = System.Drawing.SystemColors.GrayText;
         IfcGroup.Location = new System.Drawing.Point(16, 297);
         IfcGroup.Margin = new Padding(0);
         IfcGroup.Name = "IfcGroup";
         IfcGroup.Padding = new Padding(0);
         IfcGroup.Size = new System.Drawing.Size(332, 198);
         IfcGroup.TabIndex = 13;
         IfcGroup.TabStop = false;
         IfcGroup.Text = "IFC";
         // 
         // IfcPanel
         // 
         IfcPanel.ColumnCount = 4;
         IfcPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 229F));
         IfcPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 1F));
         IfcPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 87F));
         IfcPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5F));
         IfcPanel.Controls.Add(IfcLight, 2, 12);
         IfcPanel.Controls.Add(IfcFurnishing, 2, 10);
         IfcPanel.Controls.Add(IfcFastener, 2, 8);
         IfcPanel.Controls.Add(IfcReinforcing, 2, 6);
         IfcPanel.Controls.Add(IfcProxy, 2, 0);
         IfcPanel.Controls.Add(IfcProxyLabel, 0, 0);
         IfcPanel.Controls.Add(IfcStairsLabel, 0, 4);
         IfcPanel.Controls.Add(IfcStairs, 2, 4);
         IfcPanel.Controls.Add(IfcDoor, 2, 2);
         IfcPanel.Controls.Add(IfcFurnishingLabel, 0, 10);
         IfcPanel.Controls.Add(IfcLightLabel, 0, 12);
         IfcPanel.Controls.Add(IfcFastenerLabel, 0, 8);
         IfcPanel.Controls.Add(IfcReinforcingLabel, 0, 6);
         IfcPanel.Controls.Add(IfcDoorLabel, 0, 2);
         IfcPanel.Location = new System.Drawing.Point(6, 20);
         IfcPanel.Margin = new Padding(5, 10, 10, 5);
         IfcPanel.Name = "IfcPanel";
         IfcPanel.RowCount = 14;
         IfcPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
         IfcPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 1F));
         IfcPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
         IfcPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 1F));
         IfcPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
         IfcPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 1F));
         IfcPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
         IfcPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 1F));
         IfcPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
         IfcPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 1F));
         IfcPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
         IfcPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 1F));
         IfcPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
         IfcPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
         IfcPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
         IfcPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
         IfcPanel.Size = new System.Drawing.Size(321, 173);
         IfcPanel.TabIndex = 13;
         // 
         // IfcLight
         // 
         IfcLight.Appearance = Appearance.Button;
         IfcLight.AutoCheck = false;
         IfcLight.Dock = DockStyle.Fill;
         IfcLight.FlatAppearance.BorderSize = 0;
         IfcLight.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         IfcLight.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         IfcLight.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(205, 220, 240);
         IfcLight.FlatStyle = FlatStyle.Flat;
         IfcLight.ForeColor = System.Drawing.SystemColors.ControlText;
         IfcLight.Image = Properties.Resources.VisibleNot;
         IfcLight.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
         IfcLight.Location = new System.Drawing.Point(230, 144);
         IfcLight.Margin = new Padding(0);
         IfcLight.Name = "IfcLight";
         IfcLight.Size = new System.Drawing.Size(87, 23);
         IfcLight.TabIndex = 51;
         IfcLight.TabStop = false;
         IfcLight.Text = "      Pois";
         IfcLight.UseVisualStyleBackColor = true;
         IfcLight.Click += Button_Click;
         // 
         // IfcFurnishing
         // 
         IfcFurnishing.Appearance = Appearance.Button;
         IfcFurnishing.AutoCheck = false;
         IfcFurnishing.Dock = DockStyle.Fill;
         IfcFurnishing.FlatAppearance.BorderSize = 0;
         IfcFurnishing.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         IfcFurnishing.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         IfcFurnishing.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(205, 220, 240);
         IfcFurnishing.FlatStyle = FlatStyle.Flat;
         IfcFurnishing.ForeColor = System.Drawing.SystemColors.ControlText;
         IfcFurnishing.Image = Properties.Resources.VisibleNot;
         IfcFurnishing.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
         IfcFurnishing.Location = new System.Drawing.Point(230, 120);
         IfcFurnishing.Margin = new Padding(0);
         IfcFurnishing.Name = "IfcFurnishing";
         IfcFurnishing.Size = new System.Drawing.Size(87, 23);
         IfcFurnishing.TabIndex = 51;
         IfcFurnishing.TabStop = false;
         IfcFurnishing.Text = "      Pois";
         IfcFurnishing.UseVisualStyleBackColor = true;
         IfcFurnishing.Click += Button_Click;
         // 
         // IfcFastener
         // 
         IfcFastener.Appearance = Appearance.Button;
         IfcFastener.AutoCheck = false;
         IfcFastener.Dock = DockStyle.Fill;
         IfcFastener.FlatAppearance.BorderSize = 0;
         IfcFastener.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         IfcFastener.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         IfcFastener.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(205, 220, 240);
         IfcFastener.FlatStyle = FlatStyle.Flat;
         IfcFastener.ForeColor = System.Drawing.SystemColors.ControlText;
         IfcFastener.Image = Properties.Resources.VisibleNot;
         IfcFastener.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
         IfcFastener.Location = new System.Drawing.Point(230, 96);
         IfcFastener.Margin = new Padding(0);
         IfcFastener.Name = "IfcFastener";
         IfcFastener.Size = new System.Drawing.Size(87, 23);
         IfcFastener.TabIndex = 51;
         IfcFastener.TabStop = false;
         IfcFastener.Text = "      Pois";
         IfcFastener.UseVisualStyleBackColor = true;
         IfcFastener.Click += Button_Click;
         // 
         // IfcReinforcing
         // 
         IfcReinforcing.Appearance = Appearance.Button;
         IfcReinforcing.AutoCheck = false;
         IfcReinforcing.Dock = DockStyle.Fill;
         IfcReinforcing.FlatAppearance.BorderSize = 0;
         IfcReinforcing.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         IfcReinforcing.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         IfcReinforcing.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(205, 220, 240);
         IfcReinforcing.FlatStyle = FlatStyle.Flat;
         IfcReinforcing.ForeColor = System.Drawing.SystemColors.ControlText;
         IfcReinforcing.Image = Properties.Resources.VisibleNot;
         IfcReinforcing.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
         IfcReinforcing.Location = new System.Drawing.Point(230, 72);
         IfcReinforcing.Margin = new Padding(0);
         IfcReinforcing.Name = "IfcReinforcing";
         IfcReinforcing.Size = new System.Drawing.Size(87, 23);
         IfcReinforcing.TabIndex = 51;
         IfcReinforcing.TabStop = false;
         IfcReinforcing.Text = "      Pois";
         IfcReinforcing.UseVisualStyleBackColor = true;
         IfcReinforcing.Click += Button_Click;
         // 
         // IfcProxy
         // 
         IfcProxy.Appearance = Appearance.Button;
         IfcProxy.AutoCheck = false;
         IfcProxy.Dock = DockStyle.Fill;
         IfcProxy.FlatAppearance.BorderSize = 0;
         IfcProxy.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         IfcProxy.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         IfcProxy.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(205, 220, 240);
         IfcProxy.FlatStyle = FlatStyle.Flat;
         IfcProxy.ForeColor = System.Drawing.SystemColors.ControlText;
         IfcProxy.Image = Properties.Resources.VisibleNot;
         IfcProxy.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
         IfcProxy.Location = new System.Drawing.Point(230, 0);
         IfcProxy.Margin = new Padding(0);
         IfcProxy.Name = "IfcProxy";
         IfcProxy.Size = new System.Drawing.Size(87, 23);
         IfcProxy.TabIndex = 51;
         IfcProxy.TabStop = false;
         IfcProxy.Text = "      Pois";
         IfcProxy.UseVisualStyleBackColor = true;
         IfcProxy.Click += Button_Click;
         // 
         // IfcProxyLabel
         // 
         IfcProxyLabel.AutoSize = true;
         IfcProxyLabel.Dock = DockStyle.Fill;
         IfcProxyLabel.ForeColor = System.Drawing.SystemColors.GrayText;
         IfcProxyLabel.Location = new System.Drawing.Point(0, 0);
         IfcProxyLabel.Margin = new Padding(0);
         IfcProxyLabel.Name = "IfcProxyLabel";
         IfcProxyLabel.Padding = new Padding(0, 0, 0, 3);
         IfcProxyLabel.Size = new System.Drawing.Size(229, 23);
         IfcProxyLabel.TabIndex = 50;
         IfcProxyLabel.Text = "Lataa mallin ulkopuoliset korvikkeet";
         IfcProxyLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // IfcStairsLabel
         // 
         IfcStairsLabel.AutoSize = true;
         IfcStairsLabel.Dock = DockStyle.Fill;
         IfcStairsLabel.ForeColor = System.Drawing.SystemColors.GrayText;
         IfcStairsLabel.Location = new System.Drawing.Point(0, 48);
         IfcStairsLabel.Margin = new Padding(0);
         IfcStairsLabel.Name = "IfcStairsLabel";
         IfcStairsLabel.Padding = new Padding(0, 0, 0, 3);
         IfcStairsLabel.Size = new System.Drawing.Size(229, 23);
         IfcStairsLabel.TabIndex = 50;
         IfcStairsLabel.Text = "Lataa portaat ja kaiteet";
         IfcStairsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // IfcStairs
         // 
         IfcStairs.Appearance = Appearance.Button;
         IfcStairs.AutoCheck = false;
         IfcStairs.Dock = DockStyle.Fill;
         IfcStairs.FlatAppearance.BorderSize = 0;
         IfcStairs.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         IfcStairs.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         IfcStairs.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(205, 220, 240);
         IfcStairs.FlatStyle = FlatStyle.Flat;
         IfcStairs.ForeColor = System.Drawing.SystemColors.ControlText;
         IfcStairs.Image = Properties.Resources.VisibleNot;
         IfcStairs.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
         IfcStairs.Location = new System.Drawing.Point(230, 48);
         IfcStairs.Margin = new Padding(0);
         IfcStairs.Name = "IfcStairs";
         IfcStairs.Size = new System.Drawing.Size(87, 23);
         IfcStairs.TabIndex = 50;
         IfcStairs.TabStop = false;
         IfcStairs.Text = "      Pois";
         IfcStairs.UseVisualStyleBackColor = true;
         IfcStairs.Click += Button_Click;
         // 
         // IfcDoor
         // 
         IfcDoor.Appearance = Appearance.Button;
         IfcDoor.AutoCheck = false;
         IfcDoor.Dock = DockStyle.Fill;
         IfcDoor.FlatAppearance.BorderSize = 0;
         IfcDoor.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         IfcDoor.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(190, 205, 225);
         IfcDoor.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(205, 220, 240);
         IfcDoor.FlatStyle = FlatStyle.Flat;
         IfcDoor.ForeColor = System.Drawing.SystemColors.ControlText;
         IfcDoor.Image = Properties.Resources.VisibleNot;
         IfcDoor.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
         IfcDoor.Location = new System.Drawing.Point(230, 24);
         IfcDoor.Margin = new Padding(0);
         IfcDoor.Name = "IfcDoor";
         IfcDoor.Size = new System.Drawing.Size(87, 23);
         IfcDoor.TabIndex = 49;
         IfcDoor.TabStop = false;
         IfcDoor.Text = "      Pois";
         IfcDoor.UseVisualStyleBackColor = true;
         IfcDoor.Click += Button_Click;
         // 
         // IfcFurnishingLabel
         // 
         IfcFurnishingLabel.AutoSize = true;
         IfcFurnishingLabel.Dock = DockStyle.Fill;
         IfcFurnishingLabel.ForeColor = System.Drawing.SystemColors.GrayText;
         IfcFurnishingLabel.Location = new System.Drawing.Point(0, 120);
         IfcFurnishingLabel.Margin = new Padding(0);
         IfcFurnishingLabel.Name = "IfcFurnishingLabel";
         IfcFurnishingLabel.Padding = new Padding(0, 0, 0, 3);
         IfcFurnishingLabel.Size = new System.Drawing.Size(229, 23);
         IfcFurnishingLabel.TabIndex = 50;
         IfcFurnishingLabel.Text = "Lataa sisustus";
         IfcFurnishingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // IfcLightLabel
         // 
         IfcLightLabel.AutoSize = true;
         IfcLightLabel.Dock = DockStyle.Fill;
         IfcLightLabel.ForeColor = System.Drawing.SystemColors.GrayText;
         IfcLightLabel.Location = new System.Drawing.Point(0, 144);
         IfcLightLabel.Margin = new Padding(0);
         IfcLightLabel.Name = "IfcLightLabel";
         IfcLightLabel.Padding = new Padding(0, 0, 0, 3);
         IfcLightLabel.Size = new System.Drawing.Size(229, 23);
         IfcLightLabel.TabIndex = 51;
         IfcLightLabel.Text = "Lataa lämpö, vesi, ilma, sähkö";
         IfcLightLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // IfcFastenerLabel
         // 
         IfcFastenerLabel.AutoSize = true;
         IfcFastenerLabel.Dock = DockStyle.Fill;
         IfcFastenerLabel.ForeColor = System.Drawing.SystemColors.GrayText;
         IfcFastenerLabel.Location = new System.Drawing.Point(0, 96);
         IfcFastenerLabel.Margin = new Padding(0);
         IfcFastenerLabel.Name = "IfcFastenerLabel";
         IfcFastenerLabel.Padding = new Padding(0, 0, 0, 3);
         IfcFastenerLabel.Size = new System.Drawing.Size(229, 23);
         IfcFastenerLabel.TabIndex = 50;
         IfcFastenerLabel.Text = "Lataa kiinnikkeet";
         IfcFastenerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // IfcReinforcingLabel
         // 
         IfcReinforcingLabel.AutoSize = true;
         IfcReinforcingLabel.Dock = DockStyle.Fill;
         IfcReinforcingLabel.ForeColor = System.Drawing.SystemColors.GrayText;
         IfcReinforcingLabel.Location = new System.Drawing.Point(0, 72);
         IfcReinforcingLabel.Margin = new Padding(0);
         IfcReinforcingLabel.Name = "IfcReinforcingLabel";
         IfcReinforcingLabel.Padding = new Padding(0, 0, 0, 3);
         IfcReinforcingLabel.Size = new System.Drawing.Size(229, 23);
         IfcReinforcingLabel.TabIndex = 49;
         IfcReinforcingLabel.Text = "Lataa raudoitukset";
         IfcReinforcingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // IfcDoorLabel
         // 
         IfcDoorLabel.AutoSize = true;
         IfcDoorLabel.Dock = DockStyle.Fill;
         IfcDoorLabel.ForeColor = System.Drawing.SystemColors.GrayText;
         IfcDoorLabel.Location = new System.Drawing.Point(0, 24);
         IfcDoorLabel.Margin = new Padding(0);
         IfcDoorLabel.Name = "IfcDoorLabel";
         IfcDoorLabel.Padding = new Padding(0, 0, 0, 3);
         IfcDoorLabel.Size = new System.Drawing.Size(229, 23);
         IfcDoorLabel.TabIndex = 48;
         IfcDoorLabel.Text = "Lataa ovet ja ikkunat";
         IfcDoorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // SettingsDialog
         // 
         AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
         AutoScaleMode = AutoScaleMode.Dpi;
         CancelButton = CloseButton;
         ClientSize = new System.Drawing.Size(712, 510);
         Controls.Add(IfcGroup);
         Controls.Add(SurveyGroup);
         Controls.Add(CloseButton);
         Controls.Add(OKButton);
         Controls.Add(DrawingGroup);
         Controls.Add(UserGroup);
         Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         FormBorderStyle = FormBorderStyle.FixedDialog;
         MaximizeBox = false;
         MinimizeBox = false;
         Name = "SettingsDialog";
         ShowIcon = false;
         ShowInTaskbar = false;
         StartPosition = FormStartPosition.CenterScreen;
         Text = "Asetukset";
         UserGroup.ResumeLayout(false);
         UserPanel.ResumeLayout(false);
         UserPanel.PerformLayout();
         DrawingGroup.ResumeLayout(false);
         DrawingPanel.ResumeLayout(false);
         DrawingPanel.PerformLayout();
         SurveyGroup.ResumeLayout(false);
         SurveyPanel.ResumeLayout(false);
         SurveyPanel.PerformLayout();
         IfcGroup.ResumeLayout(false);
         IfcPanel.ResumeLayout(false);
         IfcPanel.PerformLayout();
         ResumeLayout(false);
      }
   }
}
