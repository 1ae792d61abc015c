/*
 * Drives a calculation toolbar for a drawing: it shows and edits per-entity or per-layer
 * calculation settings, sums quantities for reports, and runs interactive marking commands.
 * Settings live as extended properties on figures and layers, with MM_CLC for inclusion, MM_CNT,
 * MM_LEN, MM_ARE, MM_WAL and MM_VOL for sign factors, and MM_ELE and MM_HGT for elevation and
 * height. The DocumentChanged, LayerChanged and SelectionChanged notifications only set dirty
 * flags; MenuUpdate later reads the selection, or the active layer's included entities, through
 * ReadItems and ReadItem and fills the controls. Control events go through Value_Validating or
 * Value_Selected to DataUpdate, which writes the settings back either to the selected entities or
 * to the active layer. The marking commands create entities, catch the newest one via AfterAddItem
 * into lastentity, and stamp it with the panel settings through DataUpdate in drawing mode.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.Constants;
using DevComponents.DotNetBar;
using VectorDraw.Geometry;
using VectorDraw.Generics;

namespace mm
{
  /// <summary>
  /// Command handler for the calculation tools; every member reaches the form and its controls
  /// through the Master property of the base Commands class.
  /// </summary>
  internal class CalcCommands : Commands
  {
    
    /// <summary>
    /// One report row built by ReadList: a per-layer total, a per-entity row, an empty separator,
    /// or, at index 0, the colour table carrier.
    /// </summary>
    public struct Calculation
    {
      /// <summary>
      /// Layer name, the fixed total label, or, in row 0 only, the RTF colour table text.
      /// </summary>
      public string Name;
      /// <summary>
      /// One-based index into the colour table held in row 0; it is 0 for separator rows, which use
      /// the default colour entry.
      /// </summary>
      public int Color;
      /// <summary>
      /// Summed count values; each entity adds its count factor, so a Minus entity subtracts one
      /// piece.
      /// </summary>
      public double Pcs;
      public double Length;
      public double Area;
      /// <summary>
      /// Shared height of the layer's items, or NaN when two items differ by more than the
      /// tolerance.
      /// </summary>
      public double Height;
      public double Wall;
      public double Volume;
    }

    /// <summary>
    /// Sign multiplier applied to a measured quantity; ReadItem casts it to int, so Plus adds,
    /// Minus subtracts and None contributes zero.
    /// </summary>
    public enum Factor
    {
      None = 0,
      Minus = -1,
      Plus = +1,
      /// <summary>
      /// Marks a mixed or unset state: ReadItems returns it when items disagree, ButtonsGet returns
      /// it when no button is pressed, and FactorSet deletes the stored property for it.
      /// </summary>
      Unknown = 2
    }

    /// <summary>
    /// True while MenuUpdate or ResultPick writes controls from code, so the change handlers fired
    /// by those writes return at once.
    /// </summary>
    private bool updating;
    /// <summary>
    /// Newest figure added by a marking command, captured by Mark_AfterAddItem or set directly;
    /// DataUpdate applies settings to it and then clears it.
    /// </summary>
    private vdFigure lastentity;
    /// <summary>
    /// Set when the layer list must be rebuilt on the next MenuUpdate.
    /// </summary>
    private bool layerupdate;
    /// <summary>
    /// Layer shown in the category list; it is compared with the document's active layer to detect
    /// a layer switch.
    /// </summary>
    private vdLayer layeractive;
    private int count;
    private double length;
    private double area;
    private double wall;
    private double volume;
    private double elevation;
    private double height;
    /// <summary>
    /// Inclusion state for display: Indeterminate when selected items disagree.
    /// </summary>
    private CheckState list;
    /// <summary>
    /// Starts true so the first MenuUpdate fills the result controls.
    /// </summary>
    private bool selectionupdate = true;
    /// <summary>
    /// Factors last shown in the toggle button groups; MenuUpdate resets them to Plus before each
    /// read.
    /// </summary>
    private Factor fcount = Factor.Plus;
    private Factor flength = Factor.Plus;
    private Factor farea = Factor.Plus;
    private Factor fwall = Factor.Plus;
    private Factor fvolume = Factor.Plus;

    /// <summary>
    /// Scales the result label widths to the screen and hooks every panel control to the shared
    /// handlers, so one handler serves all controls and tells them apart by sender.
    /// </summary>
    public CalcCommands(MasterForm master)
      : base(master)
    {
      // adjust for screen scale
      double scale = master.ScreenScale;
      // With ScreenScale 1.5, a 64-unit label becomes (int)96.0 = 96 pixels wide, and a 56-unit
      // label becomes 84.
      master.ResultCountLabel.Width = (int)(64.0 * scale);
      master.ResultLengthLabel.Width = (int)(64.0 * scale);
      master.ResultAreaLabel.Width = (int)(64.0 * scale);
      master.ResultElevationLabel.Width = (int)(56.0 * scale);
      master.ResultWallLabel.Width = (int)(56.0 * scale);
      master.ResultVolumeLabel.Width = (int)(56.0 * scale);

      // Combo box and text boxes use KeyDown and Validating to commit typed text; the buttons use
      // Click through Value_Selected.
      master.CategoryList.SelectionChangeCommitted += new EventHandler(Value_Selected);
      master.CategoryList.KeyDown += new KeyEventHandler(Value_KeyDown);
      master.CategoryList.Validating += new System.ComponentModel.CancelEventHandler(Value_Validating);
      master.CategoryInclude.Click += new EventHandler(Value_Selected);

      master.ResultElevation.Validating += new System.ComponentModel.CancelEventHandler(Value_Validating);
      master.ResultElevation.KeyDown += new KeyEventHandler(Value_KeyDown);
      master.ResultHeight.Validating += new System.ComponentModel.CancelEventHandler(Value_Validating);
      master.ResultHeight.KeyDown += new KeyEventHandler(Value_KeyDown);

      master.ResultCountPlus.Click += new EventHandler(Value_Selected);
      master.ResultCountMinus.Click += new EventHandler(Value_Selected);
      master.ResultCountNone.Click += new EventHandler(Value_Selected);
      master.ResultLengthPlus.Click += new EventHandler(Value_Selected);
      master.ResultLengthMinus.Click += new EventHandler(Value_Selected);
      master.ResultLengthNone.Click += new EventHandler(Value_Selected);
      master.ResultAreaPlus.Click += new EventHandler(Value_Selected);
      master.ResultAreaMinus.Click += new EventHandler(Value_Selected);
      master.ResultAreaNone.Click += new EventHandler(Value_Selected);
      master.ResultWallPlus.Click += new EventHandler(Value_Selected);
      master.ResultWallMinus.Click += new EventHandler(Value_Selected);
      master.ResultWallNone.Click += new EventHandler(Value_Selected);
      master.ResultVolumePlus.Click += new EventHandler(Value_Selected);
      master.ResultVolumeMinus.Click += new EventHandler(Value_Selected);
      master.ResultVolumeNone.Click += new EventHandler(Value_Selected);

      // register for repeat protect
      master.AddNonRepeatAction("CategoryReport");
      master.AddNonRepeatAction("MarkContinuous");
    }

    /// <summary>
    /// Finalizer that unhooks the handlers added in the constructor; it runs only when the garbage
    /// collector collects this instance.
    /// </summary>
    ~CalcCommands()
    {
      // deregister events
      Master.CategoryList.SelectionChangeCommitted -= Value_Selected;
      Master.CategoryList.KeyDown -= Value_KeyDown;
      Master.CategoryList.Validating -= Value_Validating;
      Master.CategoryInclude.Click -= Value_Selected;

      Master.ResultElevation.Validating -= Value_Validating;
      Master.ResultElevation.KeyDown -= Value_KeyDown;
      Master.ResultHeight.Validating -= Value_Validating;
      Master.ResultHeight.KeyDown -= Value_KeyDown;

      Master.ResultCountPlus.Click -= Value_Selected;
      Master.ResultCountMinus.Click -= Value_Selected;
      Master.ResultCountNone.Click -= Value_Selected;
      Master.ResultLengthPlus.Click -= Value_Selected;
      Master.ResultLengthMinus.Click -= Value_Selected;
      Master.ResultLengthNone.Click -= Value_Selected;
      Master.ResultAreaPlus.Click -= Value_Selected;
      Master.ResultAreaMinus.Click -= Value_Selected;
      Master.ResultAreaNone.Click -= Value_Selected;
      Master.ResultWallPlus.Click -= Value_Selected;
      Master.ResultWallMinus.Click -= Value_Selected;
      Master.ResultWallNone.Click -= Value_Selected;
      Master.ResultVolumePlus.Click -= Value_Selected;
      Master.ResultVolumeMinus.Click -= Value_Selected;
      Master.ResultVolumeNone.Click -= Value_Selected;
    }

    /// <summary>
    /// Refreshes the panel from the document, rebuilding only the parts whose dirty flags are set,
    /// then enables tools by the form's idle state and clears the flags. With a selection it shows
    /// the selection's summed values; without one it sums the active layer's included entities but
    /// shows that layer's own stored factors, elevation and height.
    /// </summary>
    public override void MenuUpdate()
    {
      // Blocks Value_Validating and Value_Selected, which fire when SelectedIndex, Text or Checked
      // is set below.
      updating = true;
      vdDocument doc = Master.Document;
      vdSelection sel = Master.Selection;
      bool idle = Master.Idle;
      bool some = sel.Count != 0;

      // update list of category
      if (layerupdate)
      {
        // BeginUpdate and EndUpdate batch the clear and refill, so the combo box repaints once.
        Master.CategoryList.BeginUpdate();
        Master.CategoryList.Items.Clear();
        foreach (vdLayer layer in doc.Layers)
          Master.CategoryList.Items.Add(layer.Name);
        // Widens only the drop-down part to fit the longest layer name.
        Master.CategoryList.DropDownWidth = Utility.ListWidth(Master.CategoryList);
        Master.CategoryList.EndUpdate();
        // A different active layer means the shown values belong to the old layer, so force a
        // value refresh as well.
        if (layeractive != doc.ActiveLayer)
          selectionupdate = true;
      }

      // update view values
      if (selectionupdate)
      {
        // reset collected lists
        layeractive = doc.ActiveLayer;
        // Every shown value starts from zero and Plus, so stale figures never survive when the
        // read finds no items.
        count = 0;
        length = 0.0;
        area = 0.0;
        wall = 0.0;
        volume = 0.0;
        elevation = 0.0;
        height = 0.0;
        fcount = Factor.Plus;
        flength = Factor.Plus;
        farea = Factor.Plus;
        fwall = Factor.Plus;
        fvolume = Factor.Plus;
        list = CheckState.Unchecked;

        // An empty selection is replaced by a temporary one holding the active layer's entities
        // marked for inclusion.
        if (!some)
        {
          // collect current values from layer calculators
          sel = new vdSelection();
          // Entities flagged Deleted remain in the collection, so they are skipped explicitly.
          foreach (vdFigure layerent in doc.ActiveLayOut.Entities)
          {
            if (layerent.Deleted)
              continue;
            if (layerent.Layer != layeractive)
              continue;
            // An MM_CLC value of 0, which is also what an unset property reads as here, means the
            // entity is left out of calculation.
            if (Utility.PropertyGet(layerent, "MM_CLC") == 0)
              continue;
            sel.AddItem(layerent);
          }

        }

        // Sums quantities and merges factors; layeractive receives the common layer, or null if
        // items lie on different layers.
        ReadItems(Master, sel, Master.Settings.Tolerance,
          out list, out layeractive, out fcount, out count, out flength, out length,
          out farea, out area, out elevation, out height, out fwall, out wall, out fvolume, out volume);
        // For the layer case, the temporary selection is disposed and the display switches from
        // merged entity factors to the layer's own stored settings, keeping only the summed
        // quantities from ReadItems.
        if (!some)
        {
          sel.Dispose();
          layeractive = doc.ActiveLayer;
          ReadFactors(layeractive, out list, out fcount, out flength, out farea, out fwall, out fvolume);
          elevation = Utility.PropertyGet(doc.ActiveLayer, "MM_ELE");
          height = Utility.PropertyGet(doc.ActiveLayer, "MM_HGT");
        }

        // update button's states
        Master.CategoryList.SelectedIndex = layeractive == null ? -1 : Master.CategoryList.Items.IndexOf(layeractive.Name);
        // Tag keeps the displayed text so that Escape can restore it and Value_Validating can tell
        // whether anything was edited.
        Master.CategoryList.Tag = Master.CategoryList.Text;
        Master.CategoryInclude.Checked = (list == CheckState.Checked);
        // A mixed inclusion state has no checked form, so a separate image marks it.
        if (list == CheckState.Indeterminate)
          Master.CategoryInclude.Image = Properties.Resources.SummaryInd;
        else
          Master.CategoryInclude.Image = Properties.Resources.Summary;

        Master.ResultCount.Text = Utility.NumberFormat(Master, count, Utility.NumberUnit.Pcs);
        ButtonsSet(Master.ResultCountPlus, Master.ResultCountMinus, Master.ResultCountNone, fcount);
        Master.ResultLength.Text = Utility.NumberFormat(Master, length, Utility.NumberUnit.m);
        ButtonsSet(Master.ResultLengthPlus, Master.ResultLengthMinus, Master.ResultLengthNone, flength);
        Master.ResultArea.Text = Utility.NumberFormat(Master, area, Utility.NumberUnit.m2);
        ButtonsSet(Master.ResultAreaPlus, Master.ResultAreaMinus, Master.ResultAreaNone, farea);
        Master.ResultElevation.Text = Utility.NumberFormat(Master, elevation, Utility.NumberUnit.m);
        // Same Tag baseline as for the category list, used by the Escape and edit checks.
        Master.ResultElevation.Tag = Master.ResultElevation.Text;
        Master.ResultHeight.Text = Utility.NumberFormat(Master, height, Utility.NumberUnit.mm);
        Master.ResultHeight.Tag = Master.ResultHeight.Text;
        Master.ResultWall.Text = Utility.NumberFormat(Master, wall, Utility.NumberUnit.m2);
        ButtonsSet(Master.ResultWallPlus, Master.ResultWallMinus, Master.ResultWallNone, fwall);
        Master.ResultVolume.Text = Utility.NumberFormat(Master, volume, Utility.NumberUnit.m3);
        ButtonsSet(Master.ResultVolumePlus, Master.ResultVolumeMinus, Master.ResultVolumeNone, fvolume);

      }

      // update tool states

      Utility.MenuEnable(Master.CategoryList, idle);
      Utility.MenuEnable(Master.CategoryInclude, idle);
      Utility.MenuEnable(Master.CategoryReport, idle);
      Utility.MenuEnable(Master.ResultCount, idle);
      Utility.MenuEnable(Master.ResultCountPlus, idle);
      Utility.MenuEnable(Master.ResultCountMinus, idle);
      Utility.MenuEnable(Master.ResultCountNone, idle);
      Utility.MenuEnable(Master.ResultLength, idle);
      Utility.MenuEnable(Master.ResultLengthPlus, idle);
      Utility.MenuEnable(Master.ResultLengthMinus, idle);
      Utility.MenuEnable(Master.ResultLengthNone, idle);
      Utility.MenuEnable(Master.ResultArea, idle);
      Utility.MenuEnable(Master.ResultAreaPlus, idle);
      Utility.MenuEnable(Master.ResultAreaMinus, idle);
      Utility.MenuEnable(Master.ResultAreaNone, idle);
      Utility.MenuEnable(Master.ResultElevation, idle);
      Utility.MenuEnable(Master.ResultHeight, idle);
      Utility.MenuEnable(Master.ResultWall, idle);
      Utility.MenuEnable(Master.ResultWallPlus, idle);
      Utility.MenuEnable(Master.ResultWallMinus, idle);
      Utility.MenuEnable(Master.ResultWallNone, idle);
      Utility.MenuEnable(Master.ResultVolume, idle);
      Utility.MenuEnable(Master.ResultVolumePlus, idle);
      Utility.MenuEnable(Master.ResultVolumeMinus, idle);
      Utility.MenuEnable(Master.ResultVolumeNone, idle);
      // The pick tool stays enabled while its action runs even when not idle, and is shown checked
      // while running.
      bool check = Master.Action("ResultPick");
      Utility.MenuEnable(Master.ResultPick, idle || check);
      Utility.MenuCheck(Master.ResultPick, check);

      check = Master.Action("MarkCount");
      // Marking tools need an idle form with nothing selected, unless their own action is already
      // running.
      Utility.MenuEnable(Master.MarkCount, idle && !some || check);
      Utility.MenuCheck(Master.MarkCount, check);
      check = Master.Action("MarkLine");
      Utility.MenuEnable(Master.MarkLine, idle && !some || check);
      Utility.MenuCheck(Master.MarkLine, check);
      check = Master.Action("MarkWall");
      Utility.MenuEnable(Master.MarkWall, idle && !some || check);
      Utility.MenuCheck(Master.MarkWall, check);
      check = Master.Action("MarkArea");
      Utility.MenuEnable(Master.MarkArea, idle && !some || check);
      Utility.MenuCheck(Master.MarkArea, check);

      // update marking repeat state
      vdLayer layer0 = doc.Layers.FindName("0");
      // The continuous-marking switch is stored on layer "0", so it travels with the drawing.
      bool prot = Utility.PropertyGet(layer0, "MM_CCM") != 0;
      Utility.MenuEnable(Master.MarkContinuous, idle);
      Utility.MenuCheck(Master.MarkContinuous, prot);

      // Clearing the flags last means a notification arriving during the refresh is overwritten
      // here.
      updating = false;
      layerupdate = false;
      selectionupdate = false;
    }

    /// <summary>
    /// A whole-document change invalidates both the layer list and the shown values.
    /// </summary>
    public override void DocumentChanged()
    {
      // when document is changed, set everything as changed
      layerupdate = true;
      selectionupdate = true;
    }

    /// <summary>
    /// Only the combo box list depends on layers; MenuUpdate raises a value refresh itself if the
    /// active layer has changed.
    /// </summary>
    public override void LayerChanged()
    {
      // layers has not content to change in here
      layerupdate = true;
    }

    /// <summary>
    /// Values are recomputed on the next MenuUpdate, not here.
    /// </summary>
    public override void SelectionChanged()
    {
      selectionupdate = true;
    }

    /// <summary>
    /// Enter commits the text through the validation path at once; Escape restores the text saved
    /// in Tag.
    /// </summary>
    private void Value_KeyDown(object sender, KeyEventArgs e)
    {
      // keydown events
      Control con = sender as Control;

      // check if Enter key is pressed
      if (e.KeyCode == Keys.Return)
      {
        // A fresh CancelEventArgs lets the result of validation be ignored here; a failed value is
        // handled inside Value_Validating by selecting the text and beeping.
        Value_Validating(sender, new System.ComponentModel.CancelEventArgs(false));
        e.SuppressKeyPress = true;
        return;
      }

      // check if Escape key is pressed
      if (e.KeyCode == Keys.Escape)
      {
        // Tag holds the last text MenuUpdate wrote, so this undoes any typing since.
        con.Text = con.Tag as string;
        e.SuppressKeyPress = true;
      }
    }

    /// <summary>
    /// Validates or applies an edited category, elevation or height. An unknown category name
    /// creates a new layer seeded from the previous one; a bad number cancels with a beep; a
    /// changed valid text is written through DataUpdate and the panel is refreshed.
    /// </summary>
    private void Value_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // content may have been changed, update value

      // ignore when disabled
      if (updating)
        return;

      // Tag is compared with Text for all three controls, so all must have had Tag set by
      // MenuUpdate.
      Control con = sender as Control;
      vdDocument doc = Master.Document;
      vdSelection sel = Master.Selection;
      double work;

      // Check if it is category
      if (sender == Master.CategoryList)
      {
        // Allow new layers to be created
        if (!Utility.StringEqual(Master.CategoryList.Text, (string)Master.CategoryList.Tag))
        {
          // Only a name that differs from the baseline is looked up, so leaving the box unchanged
          // does nothing.
          vdLayer nlayer = doc.Layers.FindName(Master.CategoryList.Text);

          if (nlayer == null)
          {
            // attempt to create
            try
            {
              // Any exception while adding or seeding the layer is swallowed; nlayer then stays as
              // it was and may be null, which cancels validation below.
              nlayer = doc.Layers.Add(Master.CategoryList.Text);

              // copy values from current layer
              vdLayer olayer = doc.Layers.FindName((string)Master.CategoryList.Tag);
              // Falls back to the active layer if the previous name no longer resolves.
              if (olayer == null)
                olayer = doc.ActiveLayer;
              nlayer.LineType = olayer.LineType;
              nlayer.LineWeight = olayer.LineWeight;
              nlayer.PenColor = olayer.PenColor;
              Utility.PropertySet(nlayer, "MM_CLC", Master.CategoryInclude.Checked ? 1 : 0);
              Factor fr;
              // With a null sender ButtonsGet reads the pressed button from Tags; that value is
              // the fallback when the old layer has no stored count factor.
              fr = ButtonsGet(null, Master.ResultCountPlus, Master.ResultCountMinus, Master.ResultCountNone);
              FactorSet(nlayer, "MM_CNT", FactorGet(olayer, "MM_CNT", fr));
              fr = ButtonsGet(null, Master.ResultLengthPlus, Master.ResultLengthMinus, Master.ResultLengthNone);
              FactorSet(nlayer, "MM_LEN", FactorGet(olayer, "MM_LEN", fr));
              // Elevation and height come from the old layer's properties, defaulting to the
              // values currently typed in the text boxes.
              work = Utility.PropertyGet(olayer, "MM_ELE", Utility.NumberValue(doc, Master.ResultElevation.Text, Utility.NumberUnit.m));
              Utility.PropertySet(nlayer, "MM_ELE", work);
              work = Utility.PropertyGet(olayer, "MM_HGT", Utility.NumberValue(doc, Master.ResultHeight.Text, Utility.NumberUnit.mm));
              Utility.PropertySet(nlayer, "MM_HGT", work);
              fr = ButtonsGet(null, Master.ResultAreaPlus, Master.ResultAreaMinus, Master.ResultAreaNone);
              // Area, wall and volume factors are copied from the buttons alone, without
              // consulting the old layer.
              FactorSet(nlayer, "MM_ARE", fr);
              fr = ButtonsGet(null, Master.ResultWallPlus, Master.ResultWallMinus, Master.ResultWallNone);
              FactorSet(nlayer, "MM_WAL", fr);
              fr = ButtonsGet(null, Master.ResultVolumePlus, Master.ResultVolumeMinus, Master.ResultVolumeNone);
              FactorSet(nlayer, "MM_VOL", fr);
            }
            catch
            {

            }
          }
          else
          {
            // lets undelete it if it is marked as such
            nlayer.Deleted = false;
          }

          // Cancel only when no layer exists or could be created; a previously deleted layer of
          // that name was revived just above.
          e.Cancel = nlayer == null;
        }
      }
      else if (sender == Master.ResultElevation)
      {
        // check value is in range
        e.Cancel = !Utility.NumberValidate(doc, Master.ResultElevation.Text, out work,
          Double.NaN, Utility.NumberUnit.m, true);
      }
      else if (sender == Master.ResultHeight)
      {
        // check value is in range
        e.Cancel = !Utility.NumberValidate(doc, Master.ResultHeight.Text, out work,
          Double.NaN, Utility.NumberUnit.mm, true);
      }

      // Check validation result
      if (e.Cancel)
      {
        // Use beep to alert for error and select current
        if (con is TextBox)
          (con as TextBox).SelectAll();
        // SelectAll on failure lets the user retype over the rejected value.
        if (con is ComboBox)
          (con as ComboBox).SelectAll();

        Utility.Beep();
        return;
      }

      // Writes only when the text actually changed, so moving focus without editing does not
      // create an undo step.
      if (!Utility.StringEqual(con.Text, con.Tag as string))
      {
        DataUpdate(sender, false);
        layerupdate = true;
        selectionupdate = true;
        // A category change refreshes the whole form through the master's MenuUpdate rather than
        // only this panel.
        if (sender == Master.CategoryList)
          Master.MenuUpdate();
        else
          MenuUpdate();
      }
    }

    /// <summary>
    /// Handles toggle buttons, the include button and combo selection: it writes the clicked
    /// setting via DataUpdate and refreshes the panel.
    /// </summary>
    private void Value_Selected(object sender, EventArgs e)
    {
      // ignore when disabled
      if (updating)
        return;

      // SelectionChangeCommitted fires before Text reflects the new item, so Text is set from
      // SelectedItem for DataUpdate to read.
      if (sender is ComboBox)
        (sender as ComboBox).Text = Utility.StringValue((sender as ComboBox).SelectedItem);

      // Both flags are raised because a category change can switch the active layer and the shown
      // values.
      layerupdate = true;
      selectionupdate = true;
      DataUpdate(sender, false);
      MenuUpdate();
    }

    /// <summary>
    /// Writes panel settings to entities or to the active layer inside one undo group. A null
    /// sender writes every setting, a control sender writes only that control's setting, and
    /// drawing mode writes to lastentity alone. With an empty selection the settings go to the
    /// active layer; otherwise each selected figure is changed, moved in Z if needed and updated.
    /// </summary>
    private void DataUpdate(object sender, bool drawing)
    {
      // update entity data
      vdDocument doc = Master.Document;
      vdSelection sel = Master.Selection;
      int ecount = sel.Count;

      // use drawn as selection
      if (drawing)
      {
        // A throwaway selection with events frozen lets the loop below treat the new figure like a
        // selected one without touching the user's selection.
        sel = new vdSelection();
        sel.FreezeEvents = true;
        sel.AddItem(lastentity);
        ecount = 1;
      }

      // update each user interface control
      bool all = sender == null;
      // Inclusion is written for the include button, for drawing mode, or for a full write only
      // when the box is checked; a full write with the box unchecked leaves MM_CLC alone.
      bool includeb = (all && Master.CategoryInclude.Checked) || (sender == Master.CategoryInclude) || drawing;
      // The include button is a toggle handled here: its Checked state flips before includev is
      // read from it.
      if (sender == Master.CategoryInclude)
        Master.CategoryInclude.Checked = !Master.CategoryInclude.Checked;
      // New marks are always included in calculation.
      CheckState includev = drawing ? CheckState.Checked : Master.CategoryInclude.Checked ? CheckState.Checked : CheckState.Unchecked;

      // Layer is written only when a name is present; layerv is null if that name is not in the
      // layer table.
      bool layerb = (all || sender == Master.CategoryList) && !Utility.StringEmpty(Master.CategoryList.Text);
      vdLayer layerv = layerb ? doc.Layers.FindName(Master.CategoryList.Text) : null;

      bool countb = all || sender == Master.ResultCountPlus || sender == Master.ResultCountMinus || sender == Master.ResultCountNone;
      // With the clicked button as sender this returns that button's factor; with a null sender it
      // reads the pressed state from the Tags; for any other control the value is ignored because
      // countb is false.
      Factor countv = ButtonsGet(sender, Master.ResultCountPlus, Master.ResultCountMinus, Master.ResultCountNone);
      bool lengthb = all || sender == Master.ResultLengthPlus || sender == Master.ResultLengthMinus || sender == Master.ResultLengthNone;
      Factor lengthv = ButtonsGet(sender, Master.ResultLengthPlus, Master.ResultLengthMinus, Master.ResultLengthNone);
      bool areab = all || sender == Master.ResultAreaPlus || sender == Master.ResultAreaMinus || sender == Master.ResultAreaNone;
      Factor areav = ButtonsGet(sender, Master.ResultAreaPlus, Master.ResultAreaMinus, Master.ResultAreaNone);

      // Elevation is never written in drawing mode; the marking commands set Z themselves from the
      // layer's MM_ELE.
      bool elevationb = (all || sender == Master.ResultElevation) && !Utility.StringEmpty(Master.ResultElevation.Text) && !drawing;
      double elevationv = elevationb ? Utility.NumberValue(doc, Master.ResultElevation.Text, Utility.NumberUnit.m) : 0.0;
      bool heightb = (all || sender == Master.ResultHeight) && !Utility.StringEmpty(Master.ResultHeight.Text);
      double heightv = heightb ? Utility.NumberValue(doc, Master.ResultHeight.Text, Utility.NumberUnit.mm) : 0.0;

      bool wallb = all || sender == Master.ResultWallPlus || sender == Master.ResultWallMinus || sender == Master.ResultWallNone;
      Factor wallv = ButtonsGet(sender, Master.ResultWallPlus, Master.ResultWallMinus, Master.ResultWallNone);
      bool volumeb = all || sender == Master.ResultVolumePlus || sender == Master.ResultVolumeMinus || sender == Master.ResultVolumeNone;
      Factor volumev = ButtonsGet(sender, Master.ResultVolumePlus, Master.ResultVolumeMinus, Master.ResultVolumeNone);

      // if no items of selection, update active layer
      int undo = Utility.UndoBegin(doc);
      // With nothing to change, the settings become the active layer's defaults instead.
      if (ecount == 0)
      {
        // The active layer switches before the writes, so the settings go to the
        // newly chosen layer.
        if (layerb) doc.ActiveLayer = layerv;
        // update calc on layer
        if (includeb)
          Utility.PropertySet(doc.ActiveLayer, "MM_CLC", (int)includev);
        if (countb)
          FactorSet(doc.ActiveLayer, "MM_CNT", countv);
        if (lengthb)
          FactorSet(doc.ActiveLayer, "MM_LEN", lengthv);
        if (areab)
          FactorSet(doc.ActiveLayer, "MM_ARE", areav);
        if (elevationb)
          Utility.PropertySet(doc.ActiveLayer, "MM_ELE", elevationv);
        if (heightb)
          Utility.PropertySet(doc.ActiveLayer, "MM_HGT", heightv);
        if (wallb)
          FactorSet(doc.ActiveLayer, "MM_WAL", wallv);
        if (volumeb)
          FactorSet(doc.ActiveLayer, "MM_VOL", volumev);
      }
      else
      {
        // update entities, elevation might need transfrom
        for (int i = 0; i < ecount; i++)
        {
          // Progress is reported only for multi-item updates and reset to 0 afterwards.
          if (ecount > 1)
            Master.Progress.Percent(Utility.Percent(i, ecount));

          vdFigure ent = sel[i];
          // Invalidating before and after the changes repaints both the old and the new extents of
          // a figure that moves.
          ent.Invalidate();

          // update calc on entity
          if (includeb)
            Utility.PropertySet(ent, "MM_CLC", (int)includev);
          if (layerb)
            ent.Layer = layerv;

          if (countb)
            FactorSet(ent, "MM_CNT", countv);
          if (lengthb)
            FactorSet(ent, "MM_LEN", lengthv);
          if (areab)
            FactorSet(ent, "MM_ARE", areav);

          // Only curves carry a Thickness, so height is skipped for other figure types.
          if (heightb && ent is vdCurve)
            (ent as vdCurve).Thickness = heightv;

          // Only figures with an identity ECS are moved, because ZMin of a tilted figure is not
          // its base elevation.
          if (elevationb && ent.ECSMatrix.IsUnitMatrix())
          {
            // Same base rule as ReadItem: ZMin 0.0 and Thickness -2.0 give ebase 2.0; a target of
            // 3.0 then yields a Z offset of +1.0.
            double ebase = ent.BoundingBox.ZMin;
            double height = ent is vdCurve ? (ent as vdCurve).Thickness : 0.0;
            if (height < 0)
              ebase -= height;
            // Differences within the tolerance are left alone, avoiding needless transforms of
            // figures already at level.
            if (Math.Abs(elevationv - ebase) > Master.Settings.Tolerance)
            {
              // need to transform, although it will eliminate height information
              // it is mainly to fix invalid whole drawing to level on level 0.
              Matrix trans = new Matrix();
              trans.Offset = new gPoint(0.0, 0.0, elevationv - ebase);
              ent.Transformby(trans);
            }
          }

          if (wallb)
            FactorSet(ent, "MM_WAL", wallv);
          if (volumeb)
            FactorSet(ent, "MM_VOL", volumev);

          // Update recomputes the figure after its thickness, layer or position changed.
          ent.Update();
          ent.Invalidate();
        }

        if (drawing)
          sel.Dispose();

        if (ecount > 1)
          Master.Progress.Percent(0);
      }
      Utility.UndoEnd(doc, false, undo);

      // Clearing ensures a later drawing-mode call cannot reuse an entity from an earlier mark.
      lastentity = null;
    }

    public void CategoryReport()
    {
      // show summary report dialog
      ListDialog.Execute(this);
    }

    /// <summary>
    /// Prompts the user to pick one figure, copies that figure's settings into the panel controls,
    /// then applies them with a full DataUpdate to the current selection, or to the active layer
    /// when nothing is selected.
    /// </summary>
    public void ResultPick()
    {
      // start getting entity selection
      vdDocument doc = Master.Document;
      vdFigure fig;
      gPoint point;

      doc.Prompt("Osoita kappale, jonka laskenta asetetaan.");
      // fig stays null if the pick is cancelled, and then nothing changes.
      doc.ActionUtility.getUserEntity(out fig, out point);
      doc.Prompt(null);

      if (fig != null)
      {
        // got selection, update Category, Elevation and Height
        updating = true;
        // These locals shadow the fields of the same names, so the panel's stored totals are
        // untouched by the pick.
        Factor fcount, flength, farea, fwall, fvolume;
        CheckState list;
        vdLayer layer;
        int count;
        double length;
        double area;
        double elevation;
        double height;
        double wall;
        double volume;
        // ReadItem also measures the figure, but only its settings, layer, elevation and height
        // are used here.
        ReadItem(fig, Master.Settings.Tolerance,
          out list, out layer, out fcount, out count,
          out flength, out length, out farea, out area,
          out elevation, out height, out fwall, out wall,
          out fvolume, out volume);

        Master.CategoryInclude.Checked = list == CheckState.Checked;
        // IndexOf gives -1 if the layer name is not in the list, which leaves nothing selected.
        Master.CategoryList.SelectedIndex = Master.CategoryList.Items.IndexOf(layer.Name);
        ButtonsSet(Master.ResultCountPlus, Master.ResultCountMinus, Master.ResultCountNone, fcount);
        ButtonsSet(Master.ResultLengthPlus, Master.ResultLengthMinus, Master.ResultLengthNone, flength);
        ButtonsSet(Master.ResultAreaPlus, Master.ResultAreaMinus, Master.ResultAreaNone, farea);
        Master.ResultElevation.Text = Utility.NumberFormat(Master, elevation, Utility.NumberUnit.m);
        Master.ResultHeight.Text = Utility.NumberFormat(Master, height, Utility.NumberUnit.mm);
        ButtonsSet(Master.ResultWallPlus, Master.ResultWallMinus, Master.ResultWallNone, fwall);
        ButtonsSet(Master.ResultVolumePlus, Master.ResultVolumeMinus, Master.ResultVolumeNone, fvolume);
        updating = false;
        // A null sender makes DataUpdate write every setting, including inclusion only if the box
        // is now checked.
        DataUpdate(null, false);
      }
    }

    /// <summary>
    /// Shows one factor in a three-button group: the matching button gets Tag true and the active
    /// image, the other two get Tag false and the inactive image; Unknown leaves all three
    /// released.
    /// </summary>
    private void ButtonsSet(ButtonItem plus, ButtonItem minus, ButtonItem none, Factor value)
    {
      // update pressed state in toggle group buttons

      bool state = value == Factor.Plus;
      // Tag holds the pressed state as a bool, which ButtonsGet reads back.
      plus.Tag = state;
      plus.Image = state ? Properties.Resources.CalcPlus : Properties.Resources.CalcPlusNot;
      state = value == Factor.Minus;
      minus.Tag = state;
      minus.Image = state ? Properties.Resources.CalcMinus : Properties.Resources.CalcMinusNot;
      state = value == Factor.None;
      none.Tag = state;
      none.Image = state ? Properties.Resources.CalcNil : Properties.Resources.CalcNilNot;
    }

    /// <summary>
    /// Resolves a factor from a button group: with a null sender it reports the pressed button from
    /// the bool Tags, which ButtonsSet must already have set; with a sender it reports that
    /// button's meaning, or Unknown if the sender is not in this group.
    /// </summary>
    private Factor ButtonsGet(object sender, ButtonItem plus, ButtonItem minus, ButtonItem none)
    {
      // read pressed state of toggle group buttons

      if (sender == null)
      {
        // return state from group buttons
        if ((bool)plus.Tag)
          return Factor.Plus;
        if ((bool)minus.Tag)
          return Factor.Minus;
        if ((bool)none.Tag)
          return Factor.None;

        // no state yet set, unknown
        return Factor.Unknown;
      }

      // mark required state and return it
      if (sender == plus)
        return Factor.Plus;
      // A click reports the clicked button's factor even though the Tags still show the old state.
      if (sender == minus)
        return Factor.Minus;
      if (sender == none)
        return Factor.None;

      // no state matches inital sender
      return Factor.Unknown;
    }

    /// <summary>
    /// Returns the int stored under name, cast to Factor, or defvalue when the property is missing,
    /// marked deleted or not an int.
    /// </summary>
    private static Factor FactorGet(vdPrimary item, string name, Factor defvalue)
    {
      // read computed state factor
      int factor = (int)defvalue;
      vdXProperty prop = item.XProperties.FindName(name);
      // Deleted properties stay in the collection, as FactorSet leaves them, so they are treated
      // as absent.
      if (prop != null && !prop.Deleted)
      {
        object value = prop.PropValue;
        if (value is int)
          factor = (int)value;
      }
      // The cast is unchecked, so a stored 5 yields an out-of-range Factor value.
      return (Factor)factor;
    }

    /// <summary>
    /// Stores a factor as an int property, creating it if needed; Unknown marks any existing
    /// property deleted, so FactorGet falls back to its default; a null item is ignored.
    /// </summary>
    private static void FactorSet(vdPrimary item, string name, Factor value)
    {
      // write computed state factor
      if (item != null)
      {
        vdXProperty prop = item.XProperties.FindName(name);
        // Unknown never stores the value 2; it removes the setting so the default applies again.
        if (value == Factor.Unknown)
        {
          // mark for deletion
          if (prop != null)
            prop.Deleted = true;
        }
        else
        {
          // create and set value
          if (prop == null)
            prop = item.XProperties.Add(name);
          prop.PropValue = (int)value;
        }
      }
    }

    /// <summary>
    /// Reads inclusion and all five factors from one figure or layer; an absent factor reads as
    /// Plus and an absent MM_CLC as Unchecked.
    /// </summary>
    private static void ReadFactors(vdPrimary item,
      out CheckState list, out Factor fcnt, out Factor flen,
      out Factor fare, out Factor fwal, out Factor fvol)
    {
      // read state data from single item (usually document or layer)
      list = Utility.PropertyGet(item, "MM_CLC") == 0 ? CheckState.Unchecked : CheckState.Checked;
      // Each factor defaults to Plus, so an item with no settings counts positively.
      fcnt = FactorGet(item, "MM_CNT", Factor.Plus);
      fare = FactorGet(item, "MM_ARE", Factor.Plus);
      flen = FactorGet(item, "MM_LEN", Factor.Plus);
      fwal = FactorGet(item, "MM_WAL", Factor.Plus);
      fvol = FactorGet(item, "MM_VOL", Factor.Plus);
    }

    /// <summary>
    /// Measures one figure and applies its factors: count is the count factor itself, length and
    /// area come from the geometry, and wall and volume are length and area times the absolute
    /// height. Only curves and polyhatches yield lengths and areas; other figures report zeros
    /// apart from count and elevation.
    /// </summary>
    private static void ReadItem(vdFigure fig, double tolerance,
      out CheckState list, out vdLayer layer,
      out Factor fcount, out int count,
      out Factor flength, out double length,
      out Factor farea, out double area,
      out double elevation, out double height,
      out Factor fwall, out double wall,
      out Factor fvolume, out double volume)
    {
      // convert single item to calculations count+factor, length+factor, area+factor, elevation, height, wall+factor, volume+factor
      layer = fig.Layer;
      ReadFactors(fig, out list, out fcount, out flength, out farea, out fwall, out fvolume);

      length = 0.0;
      area = 0.0;
      height = 0.0;
      wall = 0.0;
      volume = 0.0;

      // Plus gives 1, Minus -1 and None 0, so summing counts nets pieces.
      count = (int)fcount;
      // For a figure extruded downward, the top is its base: ZMin 1.0 with Thickness -2.0 gives
      // elevation 3.0.
      elevation = fig.BoundingBox.ZMin;
      if (fig is vdCurve)
      {
        vdCurve curve = (vdCurve)(object)fig;
        height = curve.Thickness;
        if (height < 0)
          elevation -= height;
        // The factor carries the sign: a 4.0 m line with Minus yields -4.0, and with None yields
        // 0.
        length = (int)flength * Math.Abs(curve.Length());
        // Rectangles and circles are always closed, so their area is used directly.
        if ((curve is vdRect) || (curve is vdCircle))
          area = (int)farea * Math.Abs(curve.Area());
        if (curve is vdPolyline)
        {
          vdPolyline poly = (vdPolyline)(object)fig;
          // A polyline counts as closed when flagged closed, or when its first and last vertices
          // coincide within the tolerance.
          if (poly.Flag == VdConstPlineFlag.PlFlagCLOSE ||
            (poly.VertexList.Count > 0 && poly.VertexList[0].AreEqual(poly.VertexList.Last(), tolerance)))
          {
            // closed polyline, find out 2d area
            if (poly.VertexList.Count > 2)
            {
              // calculate normal of first segment, check if all is inplnae, if so, is 2d
              Vector atdNormal = new Vector(poly.ExtrusionVector);
              Vector normal = new Vector();
              // The plane normal comes from the first three vertices; Is2D then checks that all
              // vertices lie in that plane.
              Vector.NormalVector(poly.VertexList[0], poly.VertexList[1], poly.VertexList[2], ref normal);
              // Non-planar closed polylines keep an area of zero.
              if (poly.VertexList.Is2D(tolerance, normal))
              {
                // The extrusion is turned only to take the area: no undo step.
                poly.Document.UndoHistory.PushEnable(false);
                // Area is taken in the polyline's own plane, so the extrusion is set to that
                // plane's normal for the measurement and then restored.
                poly.ExtrusionVector = normal;
                poly.Update();
                area = (int)farea * Math.Abs(poly.Area());
                poly.ExtrusionVector = atdNormal;
                poly.Update();
                poly.Document.UndoHistory.PopEnable();
              }
            }
          }
        }
        double dheight = Math.Abs(height);
        // Uses absolute length and height, so the sign comes only from the wall factor: length 4.0
        // and Thickness -2.5 with Plus give 10.0, with Minus -10.0.
        wall = (int)fwall * Math.Abs(length) * dheight;
        volume = (int)fvolume * Math.Abs(area) * dheight;
      }
      else if (fig is vdPolyhatch)
      {
        vdPolyhatch pathatch = (vdPolyhatch)(object)fig;
        height = pathatch.Thickness;
        if (height < 0)
          elevation -= height;
        try
        {
          // A hatch that fails to mesh reports zero area instead of throwing.
          area = pathatch.ToMesh(0).Area();
        }
        catch
        {
          area = 0.0;
        }
        // Length is the summed perimeter of every boundary curve, holes included.
        foreach (vdCurves curves in pathatch.PolyCurves)
          foreach (vdCurve curve in curves)
            length += curve.Length();
        // The signs are applied after summing, so the magnitudes are taken first and then the
        // factors.
        area = (int)farea * Math.Abs(area);
        length = (int)flength * Math.Abs(length);
        double dheight = Math.Abs(height);
        wall = (int)fwall * Math.Abs(length) * dheight;
        volume = (int)fvolume * Math.Abs(area) * dheight;
      }
    }

    /// <summary>
    /// Sums ReadItem results over a selection and merges settings: quantities are added, while
    /// settings keep the first item's value until a later item disagrees. An empty selection
    /// returns zeros and Plus factors with a null layer. A null master skips progress reporting.
    /// </summary>
    private static void ReadItems(MasterForm master, vdSelection sel, double tolerance,
      out CheckState list, out vdLayer layer,
      out Factor fcount, out int count,
      out Factor flength, out double length,
      out Factor farea, out double area,
      out double elevation, out double height,
      out Factor fwall, out double wall,
      out Factor fvolume, out double volume)
    {
      // convert selected items to calculations count+factor, length+factor, area+factor, elevation, height, wall+factor, volume+factor
      list = CheckState.Unchecked;
      layer = null;
      fcount = Factor.Plus;
      count = 0;
      flength = Factor.Plus;
      length = 0.0;
      farea = Factor.Plus;
      area = 0.0;
      elevation = 0.0;
      height = 0.0;
      fwall = Factor.Plus;
      wall = 0.0;
      fvolume = Factor.Plus;
      volume = 0.0;

      // Progress goes from 0 up to the last item and is reset to 0 at the end.
      int ecount = sel.Count;
      for (int i = 0; i < ecount; i++)
      {
        if (master != null)
          master.Progress.Percent(Utility.Percent(i, ecount));
        vdFigure fig = sel[i];
        Factor fwork, flwork, fawork, fvwork;
        CheckState listwork;
        vdLayer layerwork;
        int countwork;

        // read next entity calculations
        double lengthwork, areawork, elevationwork, heightwork, wallwork, volumework;
        Factor fwwork;
        ReadItem(fig, tolerance,
          out listwork, out layerwork, out fwork, out countwork,
          out flwork, out lengthwork, out fawork, out areawork,
          out elevationwork, out heightwork, out fwwork, out wallwork,
          out fvwork, out volumework);

        // The first item seeds every output, including the quantities, so the else branch only
        // adds the later ones.
        if (i == 0)
        {
          // set initial values for common factors
          list = listwork;
          layer = layerwork;
          fcount = fwork;
          count = countwork;
          flength = flwork;
          length = lengthwork;
          farea = fawork;
          area = areawork;
          elevation = elevationwork;
          height = heightwork;
          fwall = fwwork;
          wall = wallwork;
          fvolume = fvwork;
          volume = volumework;
        }
        else
        {
          // compare common factors
          if (list != listwork)
            list = CheckState.Indeterminate;
          // A null layer means mixed layers; MenuUpdate then selects no category.
          if (layer != layerwork)
            layer = null;
          if (fcount != fwork)
            fcount = Factor.Unknown;
          if (flength != flwork)
            flength = Factor.Unknown;
          if (farea != fawork)
            farea = Factor.Unknown;
          // Elevations within the tolerance count as equal; NaN marks a mix for display.
          if (Math.Abs(elevation - elevationwork) > tolerance)
            elevation = Double.NaN;
          if (Math.Abs(height - heightwork) > tolerance)
            height = Double.NaN;
          if (fwall != fwwork)
            fwall = Factor.Unknown;
          if (fvolume != fvwork)
            fvolume = Factor.Unknown;

          // accumulate factor values
          count += countwork;
          // Count, length, area, wall and volume are summed even when their factors differ, since
          // each item's sign is already applied.
          length += lengthwork;
          area += areawork;
          wall += wallwork;
          volume += volumework;

        }
      }

      // done
      if (master != null)
        master.Progress.Percent(0);
    }

    /// <summary>
    /// Public entry giving one figure's signed quantities together with its elevation and height,
    /// discarding the factors, layer and count.
    /// </summary>
    public static void ReadItemInfo(vdFigure fig, double tolerance,
      out double length, out double area, out double elevation, out double height,
      out double wall, out double volume)
    {
      // main function to export calculation support
      CheckState list;
      vdLayer layer;
      Factor fcount;
      Factor flength;
      Factor farea;
      Factor fwall;
      Factor fvolume;
      int count;
      ReadItem(fig, tolerance,
        out list, out layer, out fcount, out count,
        out flength, out length, out farea, out area,
        out elevation, out height, out fwall, out wall,
        out fvolume, out volume);
    }

    /// <summary>
    /// Builds report rows by layer from the selection or, when not selected, from every included
    /// entity in the active layout, across all layers. Row 0 carries an RTF colour table in its
    /// Name; then, for each layer in name order, come optional per-entity rows, a total row and an
    /// empty separator.
    /// </summary>
    public static bool ReadList(MasterForm master, bool selected, bool grouped, out Calculation[] calcs)
    {
      // Main function to collect calc list
      calcs = null;

      List<Calculation> list = new List<Calculation>();
      // Placeholder for the colour table row, replaced once all layer colours are known.
      list.Add(new Calculation());

      // build color table
      string cap = @"{\colortbl;";

      vdDocument doc = master.Document;
      // The unselected case takes included entities from every layer, unlike MenuUpdate, which
      // takes only the active layer.
      vdSelection sel = selected ? master.Selection : new vdSelection();
      if (!selected)
      {
        foreach (vdFigure layerent in doc.ActiveLayOut.Entities)
        {
          if (layerent.Deleted)
            continue;
          if (Utility.PropertyGet(layerent, "MM_CLC") == 0)
            continue;
          sel.AddItem(layerent);
        }
      }

      // collect selection layers
      List<vdLayer> layers = new List<vdLayer>();
      // Layers are gathered once each, in first-seen order, before sorting.
      int ecount = sel.Count;
      for (int i = 0; i < ecount; i++)
      {
        vdLayer layer = sel[i].Layer;
        if (layers.IndexOf(layer) == -1)
          layers.Add(layer);
      }

      // sort layers in alphabetic order
      layers.Sort(delegate(vdLayer l1, vdLayer l2)
      {
        // Case-insensitive by current culture, so "a" and "B" sort before "C".
        return String.Compare(l1.Name, l2.Name, System.StringComparison.CurrentCultureIgnoreCase);
      });

      // process all category elements
      foreach (vdLayer layer in layers)
      {
        Calculation info = new Calculation();
        // Grouped reports name the total row after the layer; ungrouped ones use a fixed label
        // because the entity rows already carry the layer name.
        info.Name = grouped ? layer.Name : "Yhteensä";

        vdColor color = layer.PenColor;
        // Pure white pens are written as black, because white text would not show on a white page.
        if (color.Red == 255 && color.Green == 255 && color.Blue == 255)
          cap += @"\red0\green0\blue0;";
        else
          cap += @"\red" + color.Red.ToString() + @"\green" + color.Green.ToString() + @"\blue" + color.Blue.ToString() + ";";
        int colornum;
        // The colour index equals the table position: the empty first entry is index 0, and the
        // first sorted layer's colour is entry 1.
        info.Color = colornum = (layers.IndexOf(layer) + 1);

        // set initial collected height as invalid
        bool height = true;

        for (int i = 0; i < ecount; i++)
        {
          if (sel[i].Layer != layer)
            continue;
          CheckState listwork;
          vdLayer layerwork;
          int countwork;

          // fetch next value from category
          double lengthwork, areawork, elevationwork, heightwork, wallwork, volumework;
          Factor fcountwork, flengthwork, fareawork, fwallwork, fvolumework;
          ReadItem(sel[i], master.Settings.Tolerance,
            out listwork, out layerwork, out fcountwork, out countwork,
            out flengthwork, out lengthwork, out fareawork, out areawork,
            out elevationwork, out heightwork, out fwallwork, out wallwork,
            out fvolumework, out volumework);

          // add to category info values
          info.Pcs += countwork;
          info.Length += lengthwork;
          info.Area += areawork;
          info.Wall += wallwork;
          info.Volume += volumework;

          // check if height is the same than other items
          if (height)
          {
            info.Height = heightwork;
            height = false;
          }
          else
          {
            // The first item sets the height; any later item differing by more than the tolerance
            // turns it into NaN for the whole layer.
            if (Math.Abs(heightwork - info.Height) > master.Settings.Tolerance)
              info.Height = Double.NaN;
          }

          // Ungrouped reports add one row per entity ahead of the layer's total row.
          if (!grouped)
          {
            Calculation add = new Calculation();
            add.Name = layer.Name;
            add.Pcs += countwork;
            add.Length += lengthwork;
            add.Area += areawork;
            add.Height = heightwork;
            add.Wall += wallwork;
            add.Volume += volumework;
            add.Color = colornum;
            list.Add(add);
          }
        }

        // The empty row after each total separates layers in the report.
        list.Add(info);
        list.Add(new Calculation());
      }

      cap += "}";

      // Closing brace done, the complete colour table replaces the placeholder at index 0.
      Calculation work = new Calculation();
      work.Name = cap;
      list[0] = work;

      calcs = list.ToArray();

      return list.Count != 0;
    }

    /// <summary>
    /// Places count marks: each picked point inserts the MM_MARK block at the layer's elevation,
    /// scaled by the stored mark size, and applies the panel settings to it. Each mark is its own
    /// undo group; typing the cancel word takes back the previous mark, Escape stops, and
    /// continuous mode decides whether to keep asking.
    /// </summary>
    public void MarkCount()
    {
      // adding marks to count
      vdDocument doc = Master.Document;
      Utility.SelectNone(Master.Selection);
      vdLayer layer0 = doc.Layers.FindName("0");
      // Continuous mode comes from MM_CCM on layer "0", toggled by MarkContinuous.
      bool prot = Utility.PropertyGet(layer0, "MM_CCM") != 0;

      // read mark scale
      double markscale = Utility.NumberValue(doc, Utility.SettingRead("Kuva", "Merkki", "500"), Utility.NumberUnit.mm);

      // mark loop start
      bool abort = false;
      int mark = 0;
      // Runs once when continuous mode is off; otherwise it runs until the user escapes.
      while (!abort)
      {
        bool newmark = false;
        // Each pass opens an undo group, and UndoEnd below closes it.
        int undo = Utility.UndoBegin(doc);

        // insert a block and then maybe item to list
        doc.Prompt(mark == 0 ? "Osoita merkintäpiste" : "Osoita merkintäpiste tai Peruuta");
        // Once a mark is placed, the user may also type the cancel word to undo the previous mark.
        if (mark > 0)
          doc.ActionUtility.SetAcceptedStringValues(new string[] { "Peruuta;P;p", " " }, null);
        // The undo command is offered only when a previous mark exists, and is cleared right after
        // the prompt.
        Master.SetUndoCommand(mark == 0 ? null : "P");
        // The result is a gPoint for a pick, a string for an accepted word, or null for Escape.
        object text = doc.ActionUtility.getUserPoint();
        doc.Prompt(null);
        Master.SetUndoCommand(null);

        // The active layer is enabled and the block copied in only before the first mark of the
        // run.
        if (text is gPoint)
        {
          // add marking
          if (mark == 0)
          {
            // Ensures the active layer allows drawing before the first mark is placed on it.
            Utility.LayerEnable(doc.ActiveLayer);

            // if no mark at all, allow block to be added if it does not exist
            if (doc.Blocks.FindName("MM_MARK") == null)
              doc.Blocks.InsertCopyOf(Program.Defaults.Document.Blocks.FindName("MM_MARK"));

          }
          // The handler is attached only around the insert, so lastentity catches exactly the
          // inserted block reference.
          Master.CAD.AfterAddItem += new VectorDraw.Professional.Control.AfterAddItemEventHandler(Mark_AfterAddItem);
          double elevation = Utility.PropertyGet(doc.ActiveLayer, "MM_ELE");
          (text as gPoint).z = elevation;
          // markscale is used for both X and Y scale, with zero rotation.
          doc.CommandAction.CmdInsert("MM_MARK", text, markscale, markscale, 0.0);
          Master.CAD.AfterAddItem -= Mark_AfterAddItem;
          // Drawing mode writes the panel settings to the new mark only and always includes it.
          DataUpdate(null, true);
          newmark = true;
          mark++;
        }
        // The flag passed is true when this pass placed no mark.
        Utility.UndoEnd(doc, !newmark, undo);

        // abort upon escape
        if (text == null)
        {
          // escaped
          abort = true;
        }
        else if (text is string)
        {
          // undo given
          doc.CommandAction.Undo("");
          // The counter drops so that, after undoing back to none, the first-mark prompt returns.
          mark--;
        }

        // abort if marking continuous is not enabled
        if (newmark && !prot)
        {
          // do not continue
          abort = true;
        }
      }
    }

    /// <summary>
    /// Draws an included polyline mark at the layer's elevation.
    /// </summary>
    public void MarkLine()
    {
      // polyline marking
      MarkPoly(false);
    }

    /// <summary>
    /// Same as MarkLine, but the finished polyline becomes a hatched area entity.
    /// </summary>
    public void MarkArea()
    {
      // marking 2d area with recovery option
      MarkPoly(true);
    }

    /// <summary>
    /// Invoked by the CAD control for each added item while attached; non-figure items set
    /// lastentity to null.
    /// </summary>
    private void Mark_AfterAddItem(object obj)
    {
      // after adding every entity, do something
      lastentity = obj as vdFigure;
    }

    /// <summary>
    /// Runs the polyline command, flattens the result to the active layer's elevation, optionally
    /// replaces it with a polyhatch built on it, and stamps the settings with DataUpdate. It
    /// repeats while continuous mode is on; when the command leaves no polyline, the loop ends.
    /// </summary>
    private void MarkPoly(bool fill)
    {
      // generic polyline marking
      vdDocument doc = Master.Document;
      Utility.SelectNone(Master.Selection);
      vdLayer layer0 = doc.Layers.FindName("0");
      bool prot = Utility.PropertyGet(layer0, "MM_CCM") != 0;

      // mark loop start
      bool abort = false;
      bool first = true;
      while (!abort)
      {
        // One undo group per polyline; UndoEnd receives true when nothing was drawn.
        int undo = Utility.UndoBegin(doc);
        bool newmark = false;

        if (first)
        {
          Utility.LayerEnable(doc.ActiveLayer);
          first = false;
        }

        // command to add line with notification of end
        Master.CAD.AfterAddItem += new VectorDraw.Professional.Control.AfterAddItemEventHandler(Mark_AfterAddItem);
        // Blocks until the polyline command ends; lastentity holds the last item it added.
        doc.CommandAction.CmdPolyLine(null);
        Master.CAD.AfterAddItem -= Mark_AfterAddItem;

        // Anything other than a polyline, or nothing at all, is treated as an escape.
        VectorDraw.Professional.vdFigures.vdPolyline poly = lastentity as vdPolyline;

        if (poly != null)
        {
          // for area convert to area.
          int vertexcount = poly.VertexList.Count;
          // Every vertex gets the layer's MM_ELE as Z, so the mark lies flat at that level.
          double elevation = Utility.PropertyGet(doc.ActiveLayer, "MM_ELE");
          // set elevation on all points as specified
          for (int i = 0; i < vertexcount; i++)
            poly.VertexList[i].z = elevation;
          poly.Update();
          // An area needs at least three vertices; shorter polylines stay as lines.
          if (fill && poly.VertexList.Count > 2)
          {
            // convert polyline to hatched area. It is based
            // on active hatch settings.
            poly.Invalidate();
            // The polyline leaves the layout and is flagged Deleted, then reused as the hatch
            // boundary.
            doc.ActiveLayOut.Entities.RemoveItem(poly);
            poly.Deleted = true;
            vdCurves curves = new vdCurves();
            curves.SetUnRegisterDocument(doc);
            curves.AddItem(poly);
            vdPolyhatch area = new vdPolyhatch();

            // apply default hatch. Entity cannot be added to document
            // prior applying default properties.
            area.HatchProperties = new vdHatchProperties(VdConstFill.VdFillModeBoth2);

            // Scale, fill colour, pattern and angle come from the document's active hatch
            // settings.
            area.HatchProperties.HatchScale = doc.ActiveHatchProperties.HatchScale;
            area.HatchProperties.FillColor = doc.ActiveHatchProperties.FillColor;
            area.HatchProperties.HatchPattern = doc.ActiveHatchProperties.HatchPattern;
            area.HatchProperties.HatchAngle = doc.ActiveHatchProperties.HatchAngle;
            // The new hatch takes the document's active thickness as its height.
            area.Thickness = doc.ActiveThickness;
            area.SetUnRegisterDocument(doc);
            area.setDocumentDefaults();
            area.PolyCurves.AddItem(curves);
            // The hatch is added only after its document defaults are applied.
            doc.ActiveLayOut.Entities.AddItem(area);
            // DataUpdate must stamp the hatch, not the removed polyline.
            lastentity = area;
          }
          newmark = true;
          // Applies layer, inclusion and factors to the new mark; elevation is not rewritten in
          // drawing mode.
          DataUpdate(null, true);
        }
        else
        {
          // breaked upon escape
          abort = true;
        }

        // The flag passed is true when this pass added no mark.
        Utility.UndoEnd(doc, !newmark, undo);

        // abort if marking continuous is not enabled
        if (newmark && !prot)
        {
          // do not continue
          abort = true;
        }
      }
    }

    /// <summary>
    /// Asks for a wall width, then collects a path of points with a rubber-band preview and builds
    /// a closed polyline outline: the path reversed, joined to its offset copy at that width.
    /// Escape on a new start point ends the command; finishing a path with segments creates the
    /// wall and stamps it with DataUpdate.
    /// </summary>
    public void MarkWall()
    {
      // wall marking with recovery option
      vdDocument doc = Master.Document;
      Utility.SelectNone(Master.Selection);
      vdLayer layer0 = doc.Layers.FindName("0");
      bool prot = Utility.PropertyGet(layer0, "MM_CCM") != 0;

      doc.Prompt("Seinämäleveys");
      // A non-double result, such as a cancelled prompt, skips the whole command.
      object width = doc.ActionUtility.getUserDist(null);
      doc.Prompt(null);

      // The width stays fixed for all walls drawn in this run.
      if (width is double)
      {
        double wwidth = (double)width;

        // mark loop start
        bool abort = false;
        bool newmark = false;
        while (!abort)
        {
          int undo = Utility.UndoBegin(doc);
          doc.Prompt("Aloituspiste");
          object text = doc.ActionUtility.getUserPoint();
          doc.Prompt(null);

          if (text is gPoint)
          {
            gPoint point = (gPoint)text;
            ActionWall wall;
            // verts holds the picked path in user coordinates, starting from the start point.
            Vertexes verts = new Vertexes();
            verts.Add(point);

            // mark loop
            bool marked = false;
            int segment = 0;
            while (!marked)
            {
              doc.Prompt(segment == 0 ? "Seuraava piste" : "Seuraava piste tai Peruuta");
              if (segment > 0)
                doc.ActionUtility.SetAcceptedStringValues(new String[] { "Peruuta;P;p", " " }, null);
              Master.SetUndoCommand(segment == 0 ? null : "P");
              // A new preview entity is built each prompt from the current path and width.
              wall = new ActionWall(wwidth, verts, doc.ActiveLayOut);
              object text2 = doc.ActionUtility.getUserActionEntity(wall);
              doc.Prompt(null);
              Master.SetUndoCommand(null);

              // A picked point adds a segment; the inner loop keeps asking.
              if (text2 is gPoint)
              {
                segment++;
              }
              else if (text2 is string)
              {
                // The cancel word removes the last two entries of verts and steps the segment
                // count back.
                verts.RemoveAt(verts.Count - 1);
                verts.RemoveAt(verts.Count - 1);
                segment--;
              }
              else if (text2 == null)
              {
                // Ending with no segments abandons the command; otherwise the path becomes a wall.
                if (segment > 0)
                {
                  // Drops the last entry of verts before building the outline.
                  verts.RemoveAt(verts.Count - 1);
                  vdPolyline poly = new vdPolyline();
                  poly.SetUnRegisterDocument(doc);
                  poly.InitializeProperties();
                  poly.setDocumentDefaults();
                  poly.Flag = VdConstPlineFlag.PlFlagCLOSE;
                  doc.ActiveLayOut.Entities.AddItem(poly);

                  // The offset is taken from the path in its original order, before the reverse
                  // below.
                  vdArray<Vertexes> rev = VectorDraw.Geometry.Offset.OffsetStatic.Offset(verts, wwidth);
                  verts.Reverse();
                  // Reversed path plus offset path gives one closed ring: for a path A→B, the ring
                  // is B, A, then the offset copies.
                  verts.AddRange(rev[0]);

                  // Outline vertices are converted from user to world coordinates.
                  poly.Transformby(doc.User2WorldMatrix);
                  poly.VertexList = verts.GetTransformCopy(doc.User2WorldMatrix);
                  int vertexcount = poly.VertexList.Count;
                  // All vertices are set to the active layer's elevation, as in MarkPoly.
                  double elevation = Utility.PropertyGet(doc.ActiveLayer, "MM_ELE");
                  // set elevation on all points as specified
                  for (int i = 0; i < vertexcount; i++)
                    poly.VertexList[i].z = elevation;
                  poly.Update();
                  lastentity = poly;
                  // lastentity is set directly since the polyline was not added through a watched
                  // command.
                  DataUpdate(null, true);
                  newmark = true;
                }
                else
                {
                  abort = true;
                }
                marked = true;
              }
            }
          }

          // Since newmark is declared outside this loop, it stays true once a wall is made.
          Utility.UndoEnd(doc, !newmark, undo);

          // abort upon escape
          if (text == null)
          {
            // escaped
            abort = true;
          }

          // abort if marking continuous is not enabled
          if (newmark && !prot)
          {
            // do not continue
            abort = true;
          }
        }
      }
    }

    /// <summary>
    /// Flips MM_CCM on layer "0" between 0 and 1; the marking commands read it to decide whether to
    /// repeat.
    /// </summary>
    public void MarkContinuous()
    {
      // change protection
      vdDocument doc = Master.Document;
      vdLayer layer0 = doc.Layers.FindName("0");
      bool prot = Utility.PropertyGet(layer0, "MM_CCM") != 0;
      Utility.PropertySet(layer0, "MM_CCM", prot ? 0 : 1);
    }

    public void CalcView2D3D()
    {
    }

    /// <summary>
    /// Acts as a toggle: if the orbit action is paused it is cancelled, otherwise the form's orbit
    /// command is started.
    /// </summary>
    public void CalcViewOrbit()
    {
      // toggle Pause on/off upon call

      if (Master.ActionPaused("ViewOrbit"))
      {
        // was paused, cancel
        Master.CancelAction();
        return;
      }

      Master.MenuCommand(Master.ViewOrbit);
    }
  }
}
