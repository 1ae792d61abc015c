/*
 * Runs a modal dialog that lists a drawing's blocks, or its external references and image
 * definitions, and lets the user rename, add, delete, bind, select and preview them. Execute opens
 * the dialog between Utility.UndoBegin and Utility.UndoEnd, and on OK inserts the block whose name
 * is in the name box. List_Click rebuilds the list and ends by calling
 * BlockList_ItemSelectionChanged, which refills the side panel and preview from the selected
 * items. Each button handler first calls ValidateName, so a pending rename that fails validation
 * blocks the action. The updating flag and BlockName.Tag are shared between the refresh code and
 * the rename handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using VectorDraw.Generics;
using VectorDraw.Render;
using VectorDraw.Geometry;
using VectorDraw.Professional.ActionUtilities;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.Utilities;

namespace mm
 {

  //======================================================================================================================================================
  internal partial class BlockDialog : Form
   {
    /// <summary>
    /// True while BlockList_ItemSelectionChanged refills the fields, so Name_Validating returns
    /// early instead of renaming with half-updated text.
    /// </summary>
    private bool updating;
    private MasterForm master;
    private bool selected;
    //----------------------------------------------------------------------------------------------------------------------------------------------------
    public static bool Execute(MasterForm master, bool xrefs)
     {
      // The handle from UndoBegin is passed back to UndoEnd at the end, so the dialog's edits and
      // the final insert sit between the same pair of calls.
      int handle = Utility.UndoBegin(master.Document);
      BlockDialog dlg = new BlockDialog();
      dlg.master = master;
      dlg.selected = false;
      dlg.BlockPreview.BackColor = master.Document.Palette.Background;
      // Both list buttons start unchecked, and List_Click toggles its sender, so this checks
      // exactly one of them and fills the list with that kind of entry.
      dlg.List_Click(xrefs ? dlg.ListXrefs : dlg.ListBlocks, null);
      bool res = dlg.ShowDialog(master) == DialogResult.OK;
      // The name is read before Dispose, because the insert below runs after the dialog is gone.
      string result = res ? dlg.BlockName.Text : null;
      dlg.Dispose();
      if (res)
       {
        master.Document.CommandAction.CmdInsert(result, null, VectorDraw.Professional.CommandActions.FollowMode.Normal, null, null, null, null, null);
       }
      Utility.UndoEnd(master.Document, false, handle);
      return res;
     }
    //----------------------------------------------------------------------------------------------------------------------------------------------------
    public BlockDialog()
     {
      InitializeComponent();
     }
    //----------------------------------------------------------------------------------------------------------------------------------------------------
    private void List_Click(object sender, EventArgs e)
     {
      // A null sender means an internal refresh, so validation and the toggle are skipped and only
      // the list is rebuilt.
      if (sender != null)
        if (!ValidateName())
          return;
      if (sender != null)
        (sender as ToolButton).Checked = !(sender as ToolButton).Checked;
      BlockList.BeginUpdate();
      BlockList.Items.Clear();
 	  // Both buttons can be checked at once, and then both kinds of entry are listed together.
 	  if (this.ListBlocks.Checked)
       {
        vdBlock def = master.Document.Blocks.VDDIM_DEFAULT;
        vdBlock none = master.Document.Blocks.VDDIM_NONE;
        // Skips deleted and xref blocks, the two dimension default blocks, a block named MM_TICK
        // and any block carrying one of the three MM_ extended properties.
        foreach (vdBlock item in master.Document.Blocks)
          if (!item.Deleted && !item.IsXref && (item != def) && (item != none) && (!Utility.StringEqual(item.Name, "MM_TICK")) && (item.XProperties.FindName("MM_PNT") == null) && (item.XProperties.FindName("MM_PLN") == null) && (item.XProperties.FindName("MM_CTL") == null))
           {
            var lvi = BlockList.Items.Add(item.Name, 0);
            // The Tag keeps the document object; later handlers and the item drawing code branch
            // on its type.
            lvi.Tag = item;
           }
       }
      if (this.ListXrefs.Checked)
       {
        // External references are listed by file name without extension, and image definitions by
        // name.
        foreach (vdDocument item in master.Document.ExternalReferences)
         {
          var lvi = BlockList.Items.Add(vdGlobals.GetFileNameWithoutExtension(item.FileName), 0);
          lvi.Tag = item;
         }
        foreach (vdImageDef item in master.Document.Images)
          if (!item.Deleted)
           {
            var lvi = BlockList.Items.Add(item.Name, 0);
            lvi.Tag = item;
           }
       }
      BlockList.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
      BlockList.EndUpdate();
      // Called with null so the side panel is refreshed without validating the name box.
      BlockList_ItemSelectionChanged(null, null);
     }
    //----------------------------------------------------------------------------------------------------------------------------------------------------
    private void BlockList_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
     {
      // Tracing a selection of two images placed 3 and 2 times: the first sets name and path and
      // starts the count at 3, and the second blanks name and path and adds 2, giving 5 inserts.
      if (sender != null)
        if (!ValidateName())
          return;
      updating = true;
      bool enableBind = false;
      string name = "";
      int numInserts = 0;
      string path = "";
      int numSelected = 0;
      vdImageDef image = null;
      vdBlock block = null;
      vdDocument xref = null;
      bool previewEnabled = false;
      foreach (ListViewItem item in BlockList.SelectedItems)
       {
        bool first = (numSelected == 0);
        if (item.Tag is vdImageDef)
         {
          image = (vdImageDef)item.Tag;
          name = first ? image.Name : "";
          path = first ? image.FileName : "";
          // Bind stays enabled only while every selected image has no embedded bytes.
          enableBind = (first || enableBind) && (image.Bytes.Count == 0);
          numInserts = (first ? 0 : numInserts) + CalcInserts(image);
         }
        else if (item.Tag is vdDocument)
         {
          xref = (vdDocument)item.Tag;
          name = first ? vdGlobals.GetFileNameWithoutExtension(xref.FileName) : "";
          path = first ? xref.FileName : "";
          // For a document this is just first, so a document later in the selection turns Bind
          // off.
          enableBind = first || false;
          numInserts++;
         }
        else
         {
          block = master.Document.Blocks.FindName(item.Text);
          name = first ? block.Name : "";
          path = first ? block.ExternalReferencePath : "";
          // Bind stays enabled only while every selected block is an xref block.
          enableBind = (first || enableBind) && block.IsXref;
          numInserts = (first ? 0 : numInserts) + CalcInserts(block);
         }
        ++numSelected;
       }
      BlockName.Text = name;
      // The Tag keeps the name as shown, so Escape can restore it and the rename code can tell
      // whether it changed.
      BlockName.Tag = name;
      Utility.MenuEnable(BlockName, numSelected == 1);
      BlockInserts.Text = (numSelected > 0) ? numInserts.ToString() : "";
      Utility.MenuEnable(BlockSelect, numInserts > 0);
      BlockPath.Text = path;
      Utility.MenuEnable(BlockBind, enableBind);
      // Adding needs exactly one list kind checked, since BlockAdd_Click decides by
      // ListBlocks.Checked what to create.
      Utility.MenuEnable(BlockAdd, ListBlocks.Checked ^ ListXrefs.Checked);
      Utility.MenuEnable(BlockDelete, numSelected > 0);
      // OK needs a single selected block; an xref block is accepted only while it has no inserts.
      Utility.MenuEnable(OKButton, (numSelected == 1) && (block != null) && ((numInserts == 0) || (!block.IsXref)));
      // The previous preview bitmap is disposed before it is replaced, because each selection
      // change creates a new one.
      if (BlockPreview.Image != null)
        BlockPreview.Image.Dispose();
      BlockPreview.Image = null;
      if (numSelected == 1)
       {
        if (image != null)
         {
          BlockPreview.Image = image.Image.GetThumbnailImage(BlockPreview.Size);
          previewEnabled = true;
         }
        else if (xref == null)
         {
          // Block preview: a temporary insert of the block is drawn with a GDI+ renderer into a
          // bitmap sized to the picture box.
          Bitmap bitmap = new Bitmap(BlockPreview.Width, BlockPreview.Height);
          vdRender render = new GDIPlusRender(null);
          render.graphics = Graphics.FromImage(bitmap);
          render.UpperLeft = new Point(0, 0);
          render.Width = bitmap.Width;
          render.Height = bitmap.Height;
          // These view values are provisional; both are replaced once the insert's bounding box is
          // known.
          render.ViewSize = (double)bitmap.Height;
          render.ViewCenter = new gPoint((double)render.Width / 2, (double)render.Height / 2);
          render.Init();
          render.StartDraw(false);
          render.Clear(master.Document.Palette.Background);
          vdGdiPenStyle style = new vdGdiPenStyle();
          style.LineType = master.Document.LineTypes.Solid.GetgrLineType();
          style.color = Color.Black;
          render.PushPenstyle(style);
          vdInsert entity = new vdInsert();
          entity.SetUnRegisterDocument(master.Document);
          entity.setDocumentDefaults();
          entity.Block = block;
          // The block is placed at the origin, so the bounding box is the block's own extent
          // shifted by its origin.
          entity.InsertionPoint = new gPoint(0, 0, 0);
          // Update computes the bounding box that the view fit below reads.
          entity.Update();
          // The scale fits the tighter axis with a 20% margin: for a 234x165 box and a 100x50
          // extent, min(2.34, 3.3) = 2.34, so ViewSize = 1.2*165/2.34 ≈ 84.6 units, about 1.95
          // pixels per unit, and the 100-unit width spans about 120 units of view.
          render.ViewSize = 1.2 * BlockPreview.Height / Math.Min(BlockPreview.Width / entity.BoundingBox.Width, BlockPreview.Height / entity.BoundingBox.Height);
          render.ViewCenter = new gPoint(entity.BoundingBox.MidPoint);
          entity.Invalidate();
          entity.Draw(render);
          render.PopPenstyle();
          render.EndDraw();
          // Only the Graphics is released here; the bitmap stays with the picture box until the
          // next selection change disposes it.
          render.graphics.Dispose();
          render.graphics = null;
          BlockPreview.Image = bitmap;
          previewEnabled = true;
         }
       }
      BlockPreview.Enabled = previewEnabled;
      updating = false;
     }
    //----------------------------------------------------------------------------------------------------------------------------------------------------
    private int CalcInserts(object item)
     {
      // Counts the non-deleted inserts of a block, or image entities of an image definition, among
      // the top-level entities of the model and of every layout in the object's own document. Any
      // argument that is not a vdBlock is cast to vdImageDef.
      int result = 0;
      if (item is vdBlock)
       {
        vdBlock block = (vdBlock)item;
        foreach (vdFigure entity in block.Document.Model.Entities)
          if (!entity.Deleted)
            if (entity is vdInsert && (entity as vdInsert).Block == block)
              result++;
        foreach (vdLayout layout in block.Document.LayOuts)
          foreach (vdFigure entity in layout.Entities)
            if (!entity.Deleted)
              if (entity is vdInsert && (entity as vdInsert).Block == block)
                result++;
       }
      else
       {
        vdImageDef def = (vdImageDef)item;
        foreach (vdFigure entity in def.Document.Model.Entities)
          if (!entity.Deleted)
            if (entity is vdImage && (entity as vdImage).ImageDefinition == def)
              result++;
        foreach (vdLayout layout in def.Document.LayOuts)
          foreach (vdFigure entity in layout.Entities)
            if (!entity.Deleted)
              if (entity is vdImage && (entity as vdImage).ImageDefinition == def)
                result++;
       }
      return result;
     }
    //----------------------------------------------------------------------------------------------------------------------------------------------------
    private void BlockList_DrawItem(object sender, DrawListViewItemEventArgs e)
     {
      // The list still draws text and selection itself; the icon is then drawn over the top-left
      // 16x16 pixels of the item.
      e.DrawDefault = true;
      Rectangle rect = e.Item.Bounds;
      if (e.Graphics.ClipBounds.IntersectsWith(new Rectangle(rect.Left, rect.Top, 16, 16)))
       {
        // The icon is picked from the Tag's type, with the block icon as the default.
        Image image = Properties.Resources.InsertBlock;
        if (e.Item.Tag is vdDocument)
          image = Properties.Resources.XRef;
        else if (e.Item.Tag is vdImageDef)
          image = Properties.Resources.InsertImage;
        e.Graphics.DrawImage(image, new Point(rect.Left, rect.Top));
       }
     }
    //----------------------------------------------------------------------------------------------------------------------------------------------------
    private void Name_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
     {
      // Marking Return and Escape as input keys lets them reach Name_KeyDown instead of Return
      // pressing the form's accept button.
      if ((e.KeyCode == Keys.Return) || (e.KeyCode == Keys.Escape))
        e.IsInputKey = true;
     }
    //----------------------------------------------------------------------------------------------------------------------------------------------------
    private void Name_KeyDown(object sender, KeyEventArgs e)
     {
      Control ctrl = sender as Control;
      if (e.KeyCode == Keys.Return)
       {
        // Return runs the rename directly; the fresh CancelEventArgs is not checked afterwards.
        Name_Validating(sender, new CancelEventArgs(false));
        e.SuppressKeyPress = true;
       }
      else if (e.KeyCode == Keys.Escape)
       {
        // Escape restores the name saved in the Tag when the panel was last filled.
        ctrl.Text = ctrl.Tag as string;
        e.SuppressKeyPress = true;
       }
     }
    //----------------------------------------------------------------------------------------------------------------------------------------------------
    private void Name_Validating(object sender, CancelEventArgs e)
     {
      // Skipped while the panel is being refilled or the form is not visible.
      if (updating || (!this.Visible))
        return;
      try
       {
        // Any exception, including none being selected so SelectedItems[0] throws, cancels
        // validation, selects the text and beeps.
        if (BlockList.SelectedItems[0].Tag is vdImageDef)
          (BlockList.SelectedItems[0].Tag as vdImageDef).Name = BlockName.Text;
        else
          master.Document.Blocks.FindName(BlockList.SelectedItems[0].Text).Name = BlockName.Text;
       }
      catch
       {
        e.Cancel = true;
        BlockName.SelectAll();
        Utility.Beep();
       }
      // On a real change the item text is updated, the list re-sorted and the panel refilled,
      // which also stores the new name in the Tag.
      if (!e.Cancel && (!Utility.StringEqual(BlockName.Text, BlockName.Tag as string)))
       {
        BlockList.SelectedItems[0].Text = BlockName.Text;
        BlockList.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
        BlockList.Sort();
        BlockList.SelectedItems[0].Focused = true;
        BlockList_ItemSelectionChanged(null, null);
       }
     }
    //----------------------------------------------------------------------------------------------------------------------------------------------------
    private bool ValidateName()
     {
      // Validation runs only when the name box has focus and its text differs from the saved name;
      // otherwise any pending edit counts as valid.
      if ((this.ActiveControl == BlockName) && (!Utility.StringEqual(BlockName.Text, BlockName.Tag as string)) && (!Utility.CheckValidation(BlockName)))
        return false;
      return true;
     }
    //----------------------------------------------------------------------------------------------------------------------------------------------------
    private void Select_Click(object sender, EventArgs e)
     {
      if (!ValidateName())
        return;
      BlockList.BeginUpdate();
      int n = BlockList.Items.Count;
      for (int i = 0; i < n; ++i)
        BlockList.Items[i].Selected = (sender == SelectAll || !BlockList.Items[i].Selected);
      BlockList.EndUpdate();
     }
    //----------------------------------------------------------------------------------------------------------------------------------------------------
    private void BlockSelect_Click(object sender, EventArgs e)
     {
      if (!ValidateName())
        return;
      // Matching entities are added to the main form's selection; only the active layout is
      // searched, not the model and every layout as in CalcInserts.
      vdSelection sel = master.Selection;
      bool grips = false;
      foreach (ListViewItem item in BlockList.SelectedItems)
        if (item.Tag is vdImageDef)
         {
          vdImageDef def = (vdImageDef)item.Tag;
          foreach (vdFigure entity in master.Document.ActiveLayOut.Entities)
            if (!entity.Deleted)
              if (entity is vdImage && (entity as vdImage).ImageDefinition == def)
                if (sel.AddItem(entity, true, vdSelection.AddItemCheck.All))
                  grips = true;
         }
        else
         {
          vdBlock block = master.Document.Blocks.FindName(item.Text);
          foreach (vdFigure entity in master.Document.ActiveLayOut.Entities)
            if (!entity.Deleted)
              if (entity is vdInsert && (entity as vdInsert).Block == block)
                if (sel.AddItem(entity, true, vdSelection.AddItemCheck.All))
                  grips = true;
         }
      // Grips are shown once, after the loop, and only if any entity was added.
      if (grips)
        sel.ShowGrips(true);
     }
    //----------------------------------------------------------------------------------------------------------------------------------------------------
    private void BlockBind_Click(object sender, EventArgs e)
     {
      if (!ValidateName())
        return;
      // Images are embedded in place, and an empty byte array afterwards counts as a failure;
      // other items are bound through the xref command with option B on the document's file.
      bool failed = false;
      bool embeddeds = false;
      bool xrefs = false;
      foreach (ListViewItem item in BlockList.SelectedItems)
        try
         {
          if (item.Tag is vdImageDef)
           {
            vdImageDef def = item.Tag as vdImageDef;
            def.EmbedImage();
            if (def.Bytes.Count == 0)
              failed = true;
            else
              embeddeds = true;
           }
          else if (!master.Document.CommandAction.CmdXref("B", (item.Tag as vdDocument).FileName, null, null, null, 0))
            failed = true;
          else
            xrefs = true;
         }
        catch
         {
          failed = true;
         }
      // Binding an xref changes the document lists, so the whole list is rebuilt; embedding only
      // changes the panel state, so just the panel is refreshed.
      if (xrefs)
        List_Click(null, null);
      else if (embeddeds)
        BlockList_ItemSelectionChanged(null, null);
      if (failed)
        MessageBox.Show(this, "Puuttuvia liitetiedosto(j)a ei voi yhdistää.", "Yhdistä", MessageBoxButtons.OK, MessageBoxIcon.Error);
     }
    //----------------------------------------------------------------------------------------------------------------------------------------------------
    private void BlockAdd_Click(object sender, EventArgs e)
     {
      if (!ValidateName())
        return;
      // A null file name means the open-file dialog was cancelled, and nothing happens.
      string file = (string)master.Document.GetOpenFileNameDlg(0, "", 0);
      if (file != null)
       {
        // The new entry is named after the file, for example a file door.dwg becomes door, and a
        // non-deleted block of that name is rejected.
        string name = Path.GetFileNameWithoutExtension(file);
        vdBlock block = master.Document.Blocks.FindName(name);
        if ((block != null) && (!block.Deleted))
         {
          MessageBox.Show(this, "Samanniminen lohko tai liite on jo olemassa.", "Lisää", MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
         }
        // The flag starts true and is cleared only when adding throws; while it stays true the new
        // entry is listed, otherwise an error is shown.
        bool failed = true;
        try
         {
          if (ListBlocks.Checked)
            block = master.Document.Blocks.AddFromFile(file, false);
          else
           {
            // In xref mode a deleted block of the same name is restored and reused rather than
            // added again.
            if (block == null)
              block = master.Document.Blocks.Add(name);
            else
              block.Deleted = false;
            block.ExternalReferencePath = file;
            // The block origin is taken from the referenced drawing's base point.
            block.Origin = block.ExternalReference.BasePoint;
           }
         }
        catch
         {
          failed = false;
         }
        if (failed)
         {
          BlockList.BeginUpdate();
          BlockList.SelectedItems.Clear();
          var lvi = BlockList.Items.Add(name, 0);
          lvi.Tag = block;
          lvi.Selected = true;
          lvi.Focused = true;
          BlockList.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
          BlockList.EndUpdate();
          // The new entry is selected and the name box focused so it can be renamed at once.
          BlockName.Focus();
         }
        else
          MessageBox.Show(this, "Tiedostoa ei voi lisätä (tiedostomuoto saataa olla väärä).", "Lisää", MessageBoxButtons.OK, MessageBoxIcon.Error);
       }
     }
    //----------------------------------------------------------------------------------------------------------------------------------------------------
    private void BlockDelete_Click(object sender, EventArgs e)
     {
      if (!ValidateName())
        return;
      // The prompt shows how many entries are selected before anything is deleted.
      if (MessageBox.Show(this, "Poistetaanko " + BlockList.SelectedItems.Count.ToString() + " osio(ta)?\t", "Poista", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
       {
        bool failed = false;
        bool changed = false;
        foreach (ListViewItem item in BlockList.SelectedItems)
         {
          try
           {
            // Image definitions and ordinary blocks are only marked deleted; an xref block whose
            // ExternalReference is null is removed through the xref command with option D.
            if (item.Tag is vdImageDef)
              (item.Tag as vdImageDef).Deleted = true;
            else
             {
              vdBlock block = master.Document.Blocks.FindName(item.Text);
              if (block.IsXref && (block.ExternalReference == null))
                master.Document.CommandAction.CmdXref("D", (item.Tag as vdDocument).FileName, null, null, null, 0);
              else
                block.Deleted = true;
             }
            changed = true;
           }
          catch
           {
            failed = true;
           }
          if (changed)
            item.Remove();
         }
        // After removal the list is rebuilt from the document and the panel refreshed.
        if (changed)
          List_Click(null, null);
        if (failed)
          MessageBox.Show(this, "Lisättyjä lohkoja ja liitteitä ei voi poistaa.", "Poista", MessageBoxButtons.OK, MessageBoxIcon.Error);
       }
     }
  }
 //----------------------------------------------------------------------------------------------------------------------------------------------------
 }
