/*
 * Runs a modal dialog over the IFC model held by the master form: it lets the user browse the
 * model in a hierarchy tree or a types tree, shows the properties of the focused node, and keeps
 * the tree checkboxes in step with the drawing selection. The two trees belong to the XBimModel.
 * Load attaches them and this dialog's handlers, and Execute detaches them again before disposing
 * the dialog. The selected and unselected dictionaries, filled by XBimModel.GetSelected, mirror
 * master.Selection. Every path that adds a figure to or removes one from the selection also moves
 * its id between them, then calls UpdateTreeCheckStatuses to redraw the checks and counts. On top
 * of this the dialog offers wildcard filters by kind, name, type or material, optionally limited
 * to the focused node's building or storey. It also offers hit counting, deletion with a stack of
 * undoable batches, moving to a layer, and creating and renaming layers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

namespace mm
{
    /// <summary>
    /// Form whose fields carry state between its event handlers; Execute is the only entry point,
    /// and all model data is bound in IfcDialog_Load.
    /// </summary>
    internal class IfcDialog : Form
    {
        /// <summary>
        /// Supplies the document, the drawing selection, the XBimModel and the progress bar used by
        /// every handler.
        /// </summary>
        private MasterForm master = null;
        private XBimModel xbimmodel = null;
        /// <summary>
        /// Id of the node to focus when the dialog opens; Execute turns an empty string into null,
        /// which skips that step.
        /// </summary>
        private string defaultid = null;
        /// <summary>
        /// Whichever of Tree1 or Tree2 is visible; the show, check-refresh and delete handlers act
        /// on this one only.
        /// </summary>
        private TreeView tree = null;
        /// <summary>
        /// Maps ids to drawing figures. A node counts as an element only if its Tag is a key here
        /// and the figure is not Deleted.
        /// </summary>
        private Dictionary<string, XBimModel.IfcEntity> ifcentities = null;
        private Dictionary<string, XBimModel.IfcEntity> ifcassemblies = null;
        /// <summary>
        /// Selected and unselected ids are kept disjoint: each handler that adds an id to one
        /// removes it from the other, except Delete, which drops ids from both.
        /// </summary>
        private Dictionary<string, XBimModel.IfcEntity> selected = null;
        private Dictionary<string, XBimModel.IfcEntity> unselected = null;
        /// <summary>
        /// Stack of deletion batches; each Delete_Click pushes one list of ids, and
        /// UndoDelete_Click pops the last one.
        /// </summary>
        private List<List<string>> deletedids = null;
        /// <summary>
        /// Distinct non-null Kind values from entities and assemblies, offered in ValueBox when
        /// filtering by kind.
        /// </summary>
        private List<string> kindvalues = null;
        /// <summary>
        /// Building and storey ids of the focused node, or the nonexistent sentinel when it has
        /// none.
        /// </summary>
        private string selectedbuilding, selectedstorey;
        /// <summary>
        /// Kind, name, type and material of the focused node, used to prefill ValueBox when the
        /// filter property changes.
        /// </summary>
        private string selectedkind, selectedname, selectedtype, selectedmaterial;
        /// <summary>
        /// Sentinel kept in selectedbuilding and selectedstorey instead of null, so that the
        /// building or storey filter still compares against a value rather than being skipped, as
        /// Match skips null.
        /// </summary>
        private const string nonexistent = "O_L_E_M_A_T_O_N";
        /// <summary>
        /// Cached entity count shown after the slash; only GetSelectedTotalText(true) refreshes it.
        /// </summary>
        private int total;

        /// <summary>
        /// Holds the tooltip and image lists, which are released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Button CloseButton;
        private ToolTip Tooltip;
        private ImageList TypeImages;
        private TreeView Tree1;
        private RichTextBox PropertiesBox;
        private ImageList StateImages;
        private ToolButton LayersEnable;
        private ToolButton OpenAll;
        private ToolButton CloseAll;
        private ToolButton OpenSelected;
        private TableLayoutPanel TreeShowPanel;
        private TableLayoutPanel TreeOptionsPanel;
        private Panel PropertiesPanel;
        private GroupBox SelectGroup;
        private ToolButton SelectAdd;
        private TableLayoutPanel SelectPanel;
        private ToolButton SelectRemove;
        private Label SelectedLabel;
        private Label SelectedTotal;
        private TableLayoutPanel TreesPanel;
        private ToolButton TypesTree;
        private ToolButton HierarchyTree;
        private TreeView Tree2;
        /// <summary>
        /// LayerBox.Tag holds the last confirmed layer name, which renaming, new-layer creation and
        /// Escape all compare against.
        /// </summary>
        private TextComboBox LayerBox;
        private ToolButton LayerMove;
        private ToolButton Delete;
        private ToolButton UndoDelete;
        private ToolButton SelectRemoveAll;
        private TextComboBox SelectFromBox;
        private Label LayerLabel;
        private TextComboBox PropertyBox;
        private Label label1;
        private TextComboBox ValueBox;
        /// <summary>
        /// Index 0 means the filter must match; index 1 means it must not.
        /// </summary>
        private ImageComboBox Oper;
        private ImageList OperImages;
        private ToolButton SelectFilter;
        private Panel TreesContainerPanel;
        private ToolButton LayerNew;
        private ToolButton UpdateHitsButton;
        private Label SelectLabel;
        private Label FilterLabel;
        private Label ReleaseLabel;

        /// <summary>
        /// Builds the designer controls only; the model trees and all data are bound later in
        /// IfcDialog_Load.
        /// </summary>
        public IfcDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the dialog modally for the master form's model and always returns true; it does
        /// nothing when no model is loaded.
        /// </summary>
        public static bool Execute(MasterForm master, string ifcid = null)
        {
            if (master.XBimModel != null)
            {
                // Opens an undo block whose returned value is handed back to Utility.UndoEnd once
                // the dialog has closed.
                int doundo = Utility.UndoBegin(master.Document);
                int undolenbeg = master.Document.UndoHistory.UndoStackLength;

                // Fields are set before ShowDialog because the Load event, raised inside
                // ShowDialog, reads master, xbimmodel and defaultid.
                IfcDialog dialog = new IfcDialog();
                dialog.master = master;
                dialog.xbimmodel = master.XBimModel;
                dialog.defaultid = (ifcid == "" ? null : ifcid);
                // Blocks until the dialog closes; CloseButton is the form's CancelButton and
                // carries DialogResult.Cancel.
                dialog.ShowDialog(dialog.master);

                // The trees belong to the model, so their handlers are removed and they are taken
                // out of both containers. Otherwise disposing the dialog would dispose them as
                // child controls, and later dialogs would receive stale handlers.
                dialog.Tree1.BeforeCheck -= dialog.Tree_BeforeCheck;
                dialog.Tree1.AfterCheck -= dialog.Tree_AfterCheck;
                dialog.Tree1.AfterSelect -= dialog.Tree_AfterSelect;
                dialog.TreesContainerPanel.Controls.Remove(dialog.Tree1);
                dialog.Controls.Remove(dialog.Tree1);

                dialog.Tree2.BeforeCheck -= dialog.Tree_BeforeCheck;
                dialog.Tree2.AfterCheck -= dialog.Tree_AfterCheck;
                dialog.Tree2.AfterSelect -= dialog.Tree_AfterSelect;
                dialog.TreesContainerPanel.Controls.Remove(dialog.Tree2);
                dialog.Controls.Remove(dialog.Tree2);

                dialog.Dispose();

                // Redraws the document, because figures may have been deleted, restored or moved
                // to other layers while the dialog was open.
                master.Document.Invalidate();
                master.Document.CommandAction.RegenAll();

                bool doundo2 = (undolenbeg == master.Document.UndoHistory.UndoStackLength);
                Utility.UndoEnd(master.Document, false, doundo);
            }
            return(true);
        }

        /// <summary>
        /// Order matters here: the trees must be attached and the dictionaries loaded before check
        /// states are set and nodes focused, and kindvalues must exist before PropertyBox's index
        /// is set at the end.
        /// </summary>
        private void IfcDialog_Load(object sender, EventArgs e)
        {
            // Hierarchy tree settings.

            Tree1 = xbimmodel.HierarchyTree;
            // Cleared before the handlers are attached, so this reset does not run
            // Tree_AfterSelect.
            Tree1.SelectedNode = null;
            Tree1.ImageList = TypeImages;
            Tree1.BeforeCheck += Tree_BeforeCheck;
            Tree1.AfterCheck += Tree_AfterCheck;
            Tree1.AfterSelect += Tree_AfterSelect;
            Tree1.Visible = true;
            // Only root nodes with image index 1 are expanded; deeper levels stay as the model
            // left them.
            foreach (TreeNode project in Tree1.Nodes)
            {
                if (project.ImageIndex == 1)
                {
                    project.Expand();
                }
            }
            // Adding the tree to TreesContainerPanel afterwards moves it there, since a control
            // has one parent; docking then fills the panel.
            Controls.Add(Tree1);
            Tree1.Dock = DockStyle.Fill;
            TreesContainerPanel.Controls.Add(Tree1);

            // Types tree settings.

            Tree2 = xbimmodel.TypesTree;
            Tree2.SelectedNode = null;
            Tree2.ImageList = TypeImages;
            Tree2.BeforeCheck += Tree_BeforeCheck;
            Tree2.AfterCheck += Tree_AfterCheck;
            Tree2.AfterSelect += Tree_AfterSelect;
            // Starts hidden, matching the designer state in which the HierarchyTree button is
            // checked and TypesTree is not.
            Tree2.Visible = false;
            Controls.Add(Tree2);
            Tree2.Dock = DockStyle.Fill;
            TreesContainerPanel.Controls.Add(Tree2);

            // Initialize hierarchy tree as the tree to operate.

            tree = Tree1;

            // Remove false "IFC" selections.

            vdSelection vdselection = master.Selection;
            if (vdselection.Count > 0)
            {
                vdEntities entities = master.Document.ActiveLayOut.Entities;

                // Events and modify notifications are frozen and undo recording is switched off
                // during the cleanup; they are restored in reverse order below.
                vdselection.FreezeEvents = true;
                vdselection.Document.FreezeModifyEvents.Push(true);
                vdselection.Document.UndoHistory.PushEnable(false);
                // The count is read once into i; removing items from the selection does not change
                // the layout's entity list being walked.
                for (int i = entities.Count, j = 0; j < i; ++j)
                {
                    vdFigure figure = entities[j];
                    if (vdselection.FindItem(figure) && figure.XProperties.FindName("MMIFC_ID") == null)
                    {
                        vdselection.RemoveItem(figure);
                        // Invalidating before and after the highlight change repaints both the old
                        // and the new look of the figure; this pattern recurs at every selection
                        // change.
                        figure.Invalidate();
                        figure.HighLight = false;
                        figure.ShowGrips = false;
                        figure.Invalidate();
                    }
                }
                vdselection.Document.Invalidate();
                vdselection.Document.UndoHistory.PopEnable();
                vdselection.Document.FreezeModifyEvents.Pop();
                vdselection.FreezeEvents = false;
            }

            ifcentities = xbimmodel.IfcEntities;
            ifcassemblies = xbimmodel.IfcAssemblies;
            // Splits the model's entities into selected and unselected according to the current
            // drawing selection.
            xbimmodel.GetSelected(out selected, out unselected);
            SelectedTotal.Text = GetSelectedTotalText(true);

            // Sets checks with the check handlers detached and clears the hit labels.
            UpdateTreeCheckStatuses(tree, selected);

            // Setting SelectedNode raises Tree_AfterSelect, which fills the properties box and the
            // selected* fields.
            if (defaultid != null)
            {
                TreeNode node;
                if (XBimModel.FindNodeByID(Tree1.Nodes, defaultid, out node))
                {
                    Tree1.SelectedNode = node;
                }
                if (XBimModel.FindNodeByID(Tree2.Nodes, defaultid, out node))
                {
                    Tree2.SelectedNode = node;
                }
            }
            // With no requested node, a selection of exactly one entity decides the focused node
            // in both trees.
            if (Tree1.SelectedNode == null && Tree2.SelectedNode == null &&
                selected.Count == 1)
            {
                List<string> keys = new List<string>(selected.Keys);
                TreeNode node;
                if (XBimModel.FindNodeByID(Tree1.Nodes, keys[0], out node))
                {
                    Tree1.SelectedNode = node;
                }
                if (XBimModel.FindNodeByID(Tree2.Nodes, keys[0], out node))
                {
                    Tree2.SelectedNode = node;
                }
            }
            // Last fallback: the first root of the hierarchy tree, with the types tree following
            // it when a node with the same Tag exists there.
            if (Tree1.SelectedNode == null && Tree1.Nodes.Count > 0)
            {
                Tree1.SelectedNode = Tree1.Nodes[0];

                TreeNode node;
                if (XBimModel.FindNodeByID(Tree2.Nodes, Tree1.SelectedNode.Tag as string, out node))
                {
                    Tree2.SelectedNode = node;
                }
            }

            deletedids = new List<List<string>>();

            tree.Focus();

            // Create "kind" value list for "kind" selection filter.

            kindvalues = new List<string>();
            foreach (string id in ifcentities.Keys)
            {
                string kind = ifcentities[id].Kind;
                if (kind != null && !kindvalues.Contains(kind))
                {
                    kindvalues.Add(kind);
                }
            }
            foreach (string id in ifcassemblies.Keys)
            {
                string kind = ifcassemblies[id].Kind;
                if (kind != null && !kindvalues.Contains(kind))
                {
                    kindvalues.Add(kind);
                }
            }

            // Overwrites whatever Tree_AfterSelect stored during the preselection above. Until the
            // next node selection, the building and storey filters compare against the sentinel.
            selectedbuilding = nonexistent;
            selectedstorey = nonexistent;

            LayerBoxUpdate();
            // Shows the layer of the single selected figure, otherwise the active layer, and
            // records it in Tag as the confirmed name.
            string currentlayer = vdselection.Count == 1 ? vdselection[0].Layer.Name : master.Document.ActiveLayer.Name;
            LayerBox.SelectedText = currentlayer;
            LayerBox.Tag = LayerBox.Text;
            // Setting these indexes raises their SelectedIndexChanged handlers; PropertyBox index
            // 0 fills ValueBox from kindvalues, so kindvalues must already be built.
            SelectFromBox.SelectedIndex = 0;
            PropertyBox.SelectedIndex = 0;
            Oper.SelectedIndex = 0;
        }

        /// <summary>
        /// Returns "selected / total"; for example, 3 selected out of 120 entities gives "3 / 120".
        /// Load, Delete and UndoDelete pass true because the entity count may change; check
        /// handlers pass false and reuse the cached total.
        /// </summary>
        private string GetSelectedTotalText(bool updatetotal)
        {

            if (updatetotal)
            {
                total = xbimmodel.GetIfcEntitiesCount();
            }

            return (selected.Count.ToString() + " / " + total.ToString());
        }

        /// <summary>
        /// Check handlers are detached while Checked is set from code, so that refreshing the tree
        /// does not run the BeforeCheck or AfterCheck logic that edits the drawing selection.
        /// </summary>
        private void UpdateTreeCheckStatuses(TreeView tree, Dictionary<string, XBimModel.IfcEntity> selected)
        {

            tree.BeforeCheck -= Tree_BeforeCheck;
            tree.AfterCheck -= Tree_AfterCheck;

            bool allchecked;
            UpdateNodesCheckStatuses(tree.Nodes, selected, out allchecked);

            tree.BeforeCheck += Tree_BeforeCheck;
            tree.AfterCheck += Tree_AfterCheck;

            SelectedTotal.Text = GetSelectedTotalText(false);

            // Clears the hit labels, because the counts no longer match the selection.
            UpdateHits(true);
        }

        /// <summary>
        /// Sets each node's check recursively and reports whether every node in the collection
        /// ended up checked. An empty collection reports true.
        /// </summary>
        private void UpdateNodesCheckStatuses(TreeNodeCollection nodes, Dictionary<string, XBimModel.IfcEntity> selected, out bool allchecked)
        {
            allchecked = true;
            foreach (TreeNode node in nodes)
            {
                // If node is a project/building/floor/assembly, set node check status as "all children checked"...

                int imageindex = node.ImageIndex;
                string id = node.Tag as string;
                string nodename = node.Name;
                bool allchildrenchecked = false;
                if (node.Nodes.Count > 0)
                {
                    UpdateNodesCheckStatuses(node.Nodes, selected, out allchildrenchecked);
                }
                // Container nodes are checked only when all their children are. For example, a
                // storey with one unselected element is unchecked, and so is its building. A
                // container without children is left unchecked.
                if (imageindex == 1 || imageindex == 2 || imageindex == 4 ||
                    id == "type" || nodename == "IfcCurtainWall" || nodename == "IfcSpace")
                {
                    node.Checked = allchildrenchecked;
                    allchecked &= allchildrenchecked;
                    continue;
                }

                // ...else node is an element, set node check status as "element is selected".

                if (selected.ContainsKey(id))
                {
                    node.Checked = true;
                }
                else
                {
                    node.Checked = false;
                    allchecked = false;
                }
            }
        }

        /// <summary>
        /// Refills the properties box for the focused node and records its building, storey and
        /// properties for the filters. Other handlers call it with a null sender to refresh after
        /// deleting, moving or renaming.
        /// </summary>
        private void Tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            PropertiesBox.Clear();

            string id;
            if (e.Node != null && e.Node.Tag != null)
            {
                id = e.Node.Tag as string;
            }
            else
            {
                id = null;
            }

            if (id != null)
            {
                // Fill properties box when a tree node has been selected.

                #region Data

                if (id == "type")
                {
                    PropertiesBox.AppendText(e.Node.Text + "\n");
                    selectedbuilding = nonexistent;
                    selectedstorey = nonexistent;
                    selectedkind = null;
                    selectedname = null;
                    selectedtype = null;
                    selectedmaterial = null;
                }
                else
                {
                    // All fields start empty, so any property the object lacks simply produces no
                    // line below.
                    string type = "", typefin = "", name = "", description = "", guid = "", objecttype = "";
                    string predefinedtype = "", tag = "", building = "", storey = "", sring = "", material = "", propsets = "";

                    Xbim.Ifc4.Interfaces.IIfcObjectDefinition xbimobject;
                    // When the id resolves to no object, the fields stay empty, but building and
                    // storey ids are still looked up below.
                    if ((xbimobject = xbimmodel.GetObjectByID(id)) != null)
                    {
                        Xbim.Ifc4.Interfaces.IIfcElement ifcelem = xbimobject as Xbim.Ifc4.Interfaces.IIfcElement;

                        XBimModel.IfcEntity ifcentity;
                        // Notes in the box when the object has no live figure; otherwise it
                        // collects warnings about the figure's layer and changed geometry.
                        bool included = ifcentities.TryGetValue(id, out ifcentity) && !ifcentity.Entity.Deleted;
                        if (!included)
                        {
                            PropertiesBox.AppendText("Ei kuvassa!\n");
                        }
                        else
                        {
                            vdFigure entity = ifcentity.Entity;
                            sring = entity.Layer.Name;
                            bool frozen = entity.Layer.Frozen;
                            bool locked = entity.Layer.Lock;
                            bool changed = (entity.XProperties.FindName("MMIFC_CHNGD") != null);

                            // Builds one warning line; frozen and locked are joined when both
                            // apply, and an MMIFC_CHNGD property adds a second line.
                            string attentit = "";
                            if (frozen)
                            {
                                attentit += "Piilotetulla";
                            }
                            if (frozen && locked)
                            {
                                attentit += " ja ";
                            }
                            if (locked)
                            {
                                attentit += "Lukitulla";
                            }
                            if (frozen || locked)
                            {
                                attentit += " kuvatasolla!\n";
                            }
                            if (changed)
                            {
                                attentit += "Kappaleen geometria muuttunut!\n";
                            }
                            if (attentit.Length > 0)
                            {
                                PropertiesBox.AppendText(attentit);
                            }
                        }

                        name = xbimobject.Name.HasValue ? (string)xbimobject.Name.Value : null;

                        type = xbimobject.ExpressType.Name;

                        typefin = BuildingModel.TypeFin(type, true);

                        description = xbimobject.Description.HasValue ? (string)xbimobject.Description.Value : null;

                        // Takes the first 22 characters, the length of an IFC GlobalId; Substring
                        // needs the id to be at least that long.
                        guid = id.Substring(0, 22);

                        propsets = BuildingModel.PropertySets(xbimobject);

                        tag = ifcelem != null ? ifcelem.Tag.ToString() : "";

                        objecttype = ifcelem != null ? ifcelem.ObjectType.ToString() : "";

                        // Only element assemblies, curtain walls and spaces supply a predefined
                        // type; a null cast or an unset value becomes "".
                        predefinedtype = type == "IfcElementAssembly"
                            ? (((xbimobject as Xbim.Ifc4.Interfaces.IIfcElementAssembly)?.PredefinedType?.ToString()) ?? "")
                            : type == "IfcCurtainWall"
                            ? (((xbimobject as Xbim.Ifc4.Interfaces.IIfcCurtainWall)?.PredefinedType?.ToString()) ?? "")
                            : type == "IfcSpace"
                            ? (((xbimobject as Xbim.Ifc4.Interfaces.IIfcSpace)?.PredefinedType?.ToString()) ?? "")
                            : "";

                        building = xbimmodel.BuildingName(id);

                        storey = xbimmodel.StoreyName(id);

                        // Only a material assigned directly as IIfcMaterial gives a name; other
                        // material kinds give "".
                        var ifcmaterial = xbimobject.Material as Xbim.Ifc4.Interfaces.IIfcMaterial;
                        material = ifcmaterial != null && ifcmaterial.Name != null ? ifcmaterial.Name.ToString() : "";
                    }

                    if (! Utility.StringEmpty(sring))
                    {
                        PropertiesBox.AppendText("Kuvataso: \t" + sring + "\n");
                    }
                    if (! Utility.StringEmpty(type))
                    {
                        PropertiesBox.AppendText("Laji: \t\t" + typefin + " (" + type + ")\n");
                    }
                    if (! Utility.StringEmpty(name))
                    {
                        PropertiesBox.AppendText("Nimi: \t\t" + name + "\n");
                    }
                    if (! Utility.StringEmpty(building))
                    {
                        PropertiesBox.AppendText("Rakennus: \t" + building + "\n");
                    }
                    if (! Utility.StringEmpty(storey))
                    {
                        PropertiesBox.AppendText("Kerros: \t\t" + storey + "\n");
                    }
                    if (! Utility.StringEmpty(guid))
                    {
                        PropertiesBox.AppendText("GUID: \t\t" + guid + "\n");
                    }
                    // The object type takes precedence, and the predefined type is shown only when
                    // it is empty; selectedtype below follows the same rule.
                    if (! Utility.StringEmpty(objecttype))
                    {
                        PropertiesBox.AppendText("Tyyppi: \t\t" + objecttype + "\n");
                    }
                    else if (! Utility.StringEmpty(predefinedtype))
                    {
                        PropertiesBox.AppendText("Tyyppi: \t\t" + predefinedtype + "\n");
                    }
                    if (! Utility.StringEmpty(tag))
                    {
                        PropertiesBox.AppendText("Viite: \t\t" + tag + "\n");
                    }
                    if (! Utility.StringEmpty(description))
                    {
                        PropertiesBox.AppendText("Kuvaus: \t\t" + description + "\n");
                    }
                    if (! Utility.StringEmpty(material))
                    {
                        PropertiesBox.AppendText("Materiaali: \t" + material + "\n");
                    }

                    if (! Utility.StringEmpty(propsets))
                    {
                        PropertiesBox.AppendText("\n" + propsets + "\n");
                    }

                    // A missing building or storey id becomes the sentinel, so the matching filter
                    // finds no entities instead of being ignored.
                    selectedbuilding = xbimmodel.BuildingID(id);
                    if (selectedbuilding == null)
                    {
                        selectedbuilding = nonexistent;
                    }
                    selectedstorey = xbimmodel.StoreyID(id);
                    if (selectedstorey == null)
                    {
                        selectedstorey = nonexistent;
                    }
                    selectedkind = type;
                    selectedname = name;
                    selectedtype = (Utility.StringEmpty(objecttype) ? predefinedtype : objecttype);
                    selectedmaterial = material;
                }

                #region SelectionFilter

                // Copies the focused node's value for the current filter property into ValueBox;
                // the index is cleared first so that no old item stays selected.
                string valuetype = PropertyBox.SelectedItem as string;
                ValueBox.SelectedIndex = -1;
                if (valuetype == "Laji")
                {
                    ValueBox.SelectedItem = selectedkind;
                }
                else if (valuetype == "Nimi")
                {
                    ValueBox.Text = selectedname;
                }
                else if (valuetype == "Tyyppi")
                {
                    ValueBox.Text = selectedtype;
                }
                else if (valuetype == "Materiaali")
                {
                    ValueBox.Text = selectedmaterial;
                }

                #endregion
                #endregion
            }

            // Any focus change resets the hit counts, since the filter context may have changed.
            UpdateHits(true);
        }

        /// <summary>
        /// Passes the current enablelayers setting to the handler of the tree that raised the
        /// event.
        /// </summary>
        private void Tree_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            if (sender == Tree1)
            {
                IfcTree1BeforeCheck(e, enablelayers);
            }
            else if (sender == Tree2)
            {
                IfcTree2BeforeCheck(e, enablelayers);
            }
        }

        /// <summary>
        /// For element nodes on frozen or locked layers, it cancels the check or thaws and unlocks
        /// the whole layer, depending on enablelayers. For other nodes, a user check on a parent is
        /// passed to all descendants, and a childless non-element is never checkable.
        /// </summary>
        private void IfcTree1BeforeCheck(TreeViewCancelEventArgs e, bool enablelayers)
        {
            // True for mouse and keyboard actions only. Checks set from code, as
            // CheckAllChildNodes does, are excluded, so that nested containers do not start
            // another pass of their own.
            bool keyboard = (e.Action == TreeViewAction.ByMouse || e.Action == TreeViewAction.ByKeyboard);
            string id = (e.Node != null && e.Node.Tag != null ? e.Node.Tag as string : null);

			XBimModel.IfcEntity ifcentity;
			bool included = ifcentities.TryGetValue(id, out ifcentity) && !ifcentity.Entity.Deleted;
            if (included)
            {
                vdFigure entity = ifcentity.Entity;
                if (entity.Layer.Frozen || entity.Layer.Lock)
                {
                    if (! enablelayers)
                    {
                        e.Cancel = true;
                    }
                    else
                    {
						// Unfreezing and unlocking act on the whole layer, so every figure on it
						// becomes visible and editable.
						entity.Layer.Frozen = false;
						entity.Layer.Lock = false;
                    }
                }
			}
            else
            {
                if (keyboard && e.Node.Nodes.Count > 0)
                {
                    // BeforeCheck runs before the toggle, so !Checked is the state being set; each
                    // child's Checked change raises AfterCheck, which updates the selection.
                    CheckAllChildNodes(e.Node, !e.Node.Checked);
                }
                else if (e.Node.Nodes.Count == 0)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Same layer rule as the hierarchy tree; in the types tree, building and floor nodes are
        /// never checkable, and assembly-like nodes check their members.
        /// </summary>
        private void IfcTree2BeforeCheck(TreeViewCancelEventArgs e, bool enablelayers)
        {
            bool keyboard = (e.Action == TreeViewAction.ByMouse || e.Action == TreeViewAction.ByKeyboard);
            string id = (e.Node != null && e.Node.Tag != null ? e.Node.Tag as string : null);

            XBimModel.IfcEntity ifcentity;
            bool included = ifcentities.TryGetValue(id, out ifcentity) && !ifcentity.Entity.Deleted;
            if (included)
            {
                vdFigure entity = ifcentity.Entity;
                if (entity.Layer.Frozen || entity.Layer.Lock)
                {
                    if (!enablelayers)
                    {
                        e.Cancel = true;
                    }
                    else
                    {
                        entity.Layer.Frozen = false;
                        entity.Layer.Lock = false;
                    }
                }
            }
            else
            {
                // Disallow checking of building and floor nodes.

                int imageindex = e.Node.ImageIndex;
                if (imageindex == 1 || imageindex == 2)
                {
                    e.Cancel = true;
                    return;
                }

                // If node is expandable but not selectable (eg. body elements etc.), check all child nodes...

                if (keyboard && e.Node.Nodes.Count > 0)
                {
                    CheckAllChildNodes(e.Node, !e.Node.Checked);
                    return;
                }

                // ...else if is assembly

                if (imageindex == 4 || e.Node.Name == "IfcCurtainWall" || e.Node.Name == "IfcSpace")
                {
                    Cursor.Current = Cursors.WaitCursor;
                    CheckFromAssembly(e.Node, !e.Node.Checked);
                    Cursor.Current = Cursors.Default;
                    return;
                }

                // ...else if is element:

                if (e.Node.Nodes.Count == 0)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// For live element nodes, adds the figure to or removes it from the drawing selection and
        /// moves its id between the dictionaries. Parent checkboxes are not recomputed here; they
        /// catch up at the next UpdateTreeCheckStatuses call.
        /// </summary>
        private void Tree_AfterCheck(object sender, TreeViewEventArgs e)
        {
            bool check = e.Node.Checked;
            string id = (e.Node != null && e.Node.Tag != null ? e.Node.Tag as string : null);
            XBimModel.IfcEntity ifcentity;
            bool included = ifcentities.TryGetValue(id, out ifcentity) && !ifcentity.Entity.Deleted;
            if (included)
            {
                vdSelection selection = master.Selection;
                vdFigure entity = ifcentity.Entity;

                // Selection events are frozen and undo recording is off while the figure changes,
                // as in every selection change in this dialog.
                selection.FreezeEvents = true;
                selection.Document.UndoHistory.PushEnable(false);
                // The FindItem guards keep a figure from being added twice or removed when absent.
                if (check && ! selection.FindItem(entity))
                {
                    entity.Invalidate();
                    selection.AddItem(entity, false);
                    entity.HighLight = true;
                    entity.ShowGrips = true;
                    entity.Invalidate();

                    if (! selected.ContainsKey(id))
                    {
                        selected.Add(id, ifcentity);
                    }
                    unselected.Remove(id);
                }
                else if (!check && selection.FindItem(entity))
                {
                    selection.RemoveItem(entity);
                    entity.Invalidate();
                    entity.HighLight = false;
                    entity.ShowGrips = false;
                    entity.Invalidate();

                    if (! unselected.ContainsKey(id))
                    {
                        unselected.Add(id, ifcentity);
                    }
                    selected.Remove(id);
                }
                selection.Document.UndoHistory.PopEnable();
                selection.FreezeEvents = false;
            }

            SelectedTotal.Text = GetSelectedTotalText(false);

            UpdateHits(true);
        }

        /// <summary>
        /// Switches between the hierarchy and types trees. Clicking the active button does nothing.
        /// Otherwise the check states of the newly shown tree are recomputed, since checks made in
        /// the other tree have not been mirrored there.
        /// </summary>
        private void TreeViewChange_Click(object sender, EventArgs e)
        {
            ToolButton button = sender as ToolButton;
            if (button != null)
            {
                if ((button == HierarchyTree && HierarchyTree.Checked) ||
                    (button == TypesTree && TypesTree.Checked))
                {
                    return;
                }

                HierarchyTree.Checked = (button == HierarchyTree);
                TypesTree.Checked = (button == TypesTree);

                Tree1.Visible = HierarchyTree.Checked;
                Tree2.Visible = TypesTree.Checked;
                tree = (Tree1.Visible ? Tree1 : Tree2);

                tree.Update();
                UpdateTreeCheckStatuses(tree, selected);

                TreeNode node1 = Tree1.SelectedNode;
                string selid1 = (node1 != null ? node1.Tag as string : null);

                TreeNode node2 = Tree2.SelectedNode;
                string selid2 = (node2 != null ? node2.Tag as string : null);

                // The newly shown tree follows the other tree's focused node by Tag, and its
                // selection is cleared when no matching node exists.
                if (selid1 != selid2)
                {
                    TreeNode node;
                    if (HierarchyTree.Checked)
                    {
                        if (selid2 != null && XBimModel.FindNodeByID(Tree1.Nodes, selid2, out node))
                        {
                            Tree1.SelectedNode = node;
                        }
                        else
                        {
                            Tree1.SelectedNode = null;
                        }
                    }
                    else if (TypesTree.Checked)
                    {
                        if (selid1 != null && XBimModel.FindNodeByID(Tree2.Nodes, selid1, out node))
                        {
                            Tree2.SelectedNode = node;
                        }
                        else
                        {
                            Tree2.SelectedNode = null;
                        }
                    }
                }

                // Focusing the tree shows its selected node; with no selection, the properties box
                // is cleared.
                if (HierarchyTree.Checked && Tree1.SelectedNode != null)
                {
                    Tree1.Focus();
                }
                else if (TypesTree.Checked && Tree2.SelectedNode != null)
                {
                    Tree2.Focus();
                }
                else
                {
                    PropertiesBox.Clear();
                }
            }
        }

        /// <summary>
        /// Each assignment raises the tree's BeforeCheck and AfterCheck, so leaf elements join or
        /// leave the selection one by one.
        /// </summary>
        private void CheckAllChildNodes(TreeNode node, bool check)
        {
            foreach (TreeNode childnode in node.Nodes)
            {
                childnode.Checked = check;
                if (childnode.Nodes.Count > 0)
                {
                    CheckAllChildNodes(childnode, check);
                }
            }
        }

        /// <summary>
        /// Finds the assembly in the hierarchy tree, where its members are children. It then checks
        /// the matching types-tree nodes of those members, skipping nested assemblies (image 4).
        /// Each of those checks goes through the types tree's handlers.
        /// </summary>
        private void CheckFromAssembly(TreeNode node, bool check)
        {
            TreeNode node1;
            if (XBimModel.FindNodeByID(Tree1.Nodes, node.Tag as string, out node1))
            {
                foreach (TreeNode childnode in node1.Nodes)
                {
                    TreeNode node2;
                    if (childnode.ImageIndex != 4 && XBimModel.FindNodeByID(Tree2.Nodes, childnode.Tag as string, out node2))
                    {
                        node2.Checked = check;
                    }
                }
            }
        }

        /// <summary>
        /// Expands every ancestor up to the root, so the node becomes visible.
        /// </summary>
        private void ExpandParentNodes(TreeNode node)
        {
            if (node.Parent != null)
            {
                node.Parent.Expand();
                ExpandParentNodes(node.Parent);
            }
        }

        /// <summary>
        /// Walks the whole tree, making every checked node visible.
        /// </summary>
        private void ExpandCheckedNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Checked)
                {
                    ExpandParentNodes(node);
                }
                if (node.Nodes.Count > 0)
                {
                    ExpandCheckedNodes(node.Nodes);
                }
            }
        }

        // Functions of tree show buttons.

        private bool enablelayers = true;

        private void LayersEnable_Click(object sender, EventArgs e)
        {
            // AutoCheck is off on the ToolButtons, so each click toggles the state here.
            LayersEnable.Checked = !LayersEnable.Checked;
            enablelayers = LayersEnable.Checked;
        }

        private void OpenAll_Click(object sender, EventArgs e)
        {
            // Restoring TopNode after ExpandAll keeps the scroll position.
            TreeNode topnode = tree.TopNode;
            tree.ExpandAll();
            tree.TopNode = topnode;
        }

        private void CloseAll_Click(object sender, EventArgs e)
        {
            // Collapsing does not raise AfterSelect, so the properties box is refreshed by calling
            // the handler directly.
            tree.CollapseAll();
            TreeNode node = tree.SelectedNode;
            TreeViewEventArgs e1 = new TreeViewEventArgs(node);
            Tree_AfterSelect(null, e1);
        }

        private void OpenSelected_Click(object sender, EventArgs e)
        {
            // Collapses everything and then opens only the ancestors of checked nodes; Update
            // repaints before the scroll position is restored.
            TreeNode topnode = tree.TopNode;
            tree.CollapseAll();
            ExpandCheckedNodes(tree.Nodes);
            tree.Update();
            TreeNode node = tree.SelectedNode;
            TreeViewEventArgs e1 = new TreeViewEventArgs(node);
            Tree_AfterSelect(null, e1);
            tree.TopNode = topnode;
        }

        // Functions of selection buttons.

        private void UpdateHitsButton_Click(object sender, EventArgs e)
        {
            // Counts hits on request only, since counting runs Match over every entity.
            UpdateHits(false);
        }

        /// <summary>
        /// With reset true it clears the three labels and enables the count button. Otherwise it
        /// counts: a, unselected matches on usable layers; r, selected matches; x, selected
        /// non-matches. It then disables the button until something resets it. Example: 5 selected
        /// with 2 matching, and 10 unselected with 4 matching, one of them on a locked layer while
        /// enablelayers is off, gives a=3, r=2, x=3.
        /// </summary>
        private void UpdateHits(bool reset)
        {
            int a = 0, r = 0, x = 0;
            if (! reset)
            {
                SelectionProperties selprops = GetSelectionProperties();
                int n = 0;
                // The progress bar advances over all selected and unselected entities and is reset
                // to 0 afterwards.
                int t = selected.Count + unselected.Count;
                foreach (XBimModel.IfcEntity ifcentity in selected.Values)
                {
                    master.Progress.Percent(Utility.Percent(n++, t));
                    vdFigure entity = ifcentity.Entity;
                    bool enablelay = (enablelayers || (! entity.Layer.Frozen && ! entity.Layer.Lock));
                    bool match = Match(selprops, ifcentity);
                    if (match) r++; else x++;
                }
                foreach (XBimModel.IfcEntity ifcentity in unselected.Values)
                {
                    master.Progress.Percent(Utility.Percent(n++, t));
                    vdFigure entity = ifcentity.Entity;
                    bool enablelay = (enablelayers || (! entity.Layer.Frozen && ! entity.Layer.Lock));
                    if (enablelay)
                    {
                        bool match = Match(selprops, ifcentity);
                        if (match) a++;
                    }
                }
                master.Progress.Percent(0);
            }
            SelectLabel.Text = (reset ? "" : (a.ToString() + " osuma(a)"));
            ReleaseLabel.Text = (reset ? "" : (r.ToString() + " osuma(a)"));
            FilterLabel.Text = (reset ? "" : (x.ToString() + " osuma(a)"));
            UpdateHitsButton.Enabled = reset;
        }

        /// <summary>
        /// Holds one filter evaluation: a null field places no constraint; the reg fields hold
        /// anchored regex forms of the upper-cased name, type and material patterns.
        /// </summary>
        private struct SelectionProperties
        {
            public string building;
            public string storey;
            public string kind;
            public string name;
            public string type;
            public string material;
            public string namereg;
            public string typereg;
            public string materialreg;
            public bool equal;
        }

        /// <summary>
        /// SelectFromBox index 1 limits the filter to the focused node's building and index 2 to
        /// its storey. PropertyBox decides which single property receives ValueBox.Text. Kind is
        /// compared exactly; the others are wildcard patterns compared case-insensitively through
        /// ToUpper.
        /// </summary>
        private SelectionProperties GetSelectionProperties()
        {
            SelectionProperties selprops;
            selprops.building = (SelectFromBox.SelectedIndex == 1 ? selectedbuilding : null);
            selprops.storey = (SelectFromBox.SelectedIndex == 2 ? selectedstorey : null);
            selprops.kind = (PropertyBox.SelectedIndex == 0 ? ValueBox.Text : null);
            selprops.name = (PropertyBox.SelectedIndex == 1 ? ValueBox.Text : null);
            selprops.type = (PropertyBox.SelectedIndex == 2 ? ValueBox.Text : null);
            selprops.material = (PropertyBox.SelectedIndex == 3 ? ValueBox.Text : null);
            selprops.namereg = (selprops.name != null ? WildCardToRegular(selprops.name.ToUpper()) : null);
            selprops.typereg = (selprops.type != null ? WildCardToRegular(selprops.type.ToUpper()) : null);
            selprops.materialreg = (selprops.material != null ? WildCardToRegular(selprops.material.ToUpper()) : null);
            selprops.equal = (Oper.SelectedIndex == 0);

            return (selprops);
        }

        /// <summary>
        /// The property test is inverted for the not-equal operator, but the building and storey
        /// limits are applied after the inversion and so always hold. Example: kind IfcWall,
        /// not-equal and same storey match every non-wall entity in that storey.
        /// </summary>
        private static bool Match(SelectionProperties selprops, XBimModel.IfcEntity ifcentity)
        {

            bool match = ((selprops.kind == null || selprops.kind == ifcentity.Kind) &&
                          (selprops.name == null || System.Text.RegularExpressions.Regex.IsMatch(ifcentity.Name.ToUpper(), selprops.namereg)) &&
                          (selprops.type == null || System.Text.RegularExpressions.Regex.IsMatch(ifcentity.Type.ToUpper(), selprops.typereg)) &&
                          (selprops.material == null || System.Text.RegularExpressions.Regex.IsMatch(ifcentity.Material.ToUpper(), selprops.materialreg)));
            match = (selprops.equal ? match : !match);

            match = (match && (selprops.building == null || selprops.building == ifcentity.BuildingID) &&
                              (selprops.storey == null || selprops.storey == ifcentity.StoreyID));

            return (match);
        }

        /// <summary>
        /// Shared by three buttons. Add scans unselected entities and selects matches. Remove scans
        /// selected entities and deselects matches. Filter scans selected entities and deselects
        /// non-matches. Without any property criterion, only the tree checks and counts are
        /// refreshed.
        /// </summary>
        private void Select_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            bool select = (sender == SelectAdd);
            bool filter = (sender == SelectFilter);

            Dictionary<string, XBimModel.IfcEntity> where = (select ? unselected : selected);

            SelectionProperties selprops = GetSelectionProperties();

            if (selprops.kind != null || selprops.name != null || selprops.type != null || selprops.material != null)
            {
                vdSelection selection = master.Selection;
                selection.FreezeEvents = true;
                selection.Document.UndoHistory.PushEnable(false);

                // Keys are copied first because the loop moves ids between the dictionaries being
                // scanned.
                List<string> keys = new List<string>(where.Keys);
                foreach (string id in keys)
                {
                    XBimModel.IfcEntity ifcentity;
                    if (where.TryGetValue(id, out ifcentity))
                    {
                        bool match = Match(selprops, ifcentity);
                        if (! filter && match)
                        {
                            vdFigure entity = ifcentity.Entity;
                            // Frozen or locked layers either skip the figure or are thawed and
                            // unlocked, depending on enablelayers, as in the check handlers.
                            bool disabled = false;
                            if (entity.Layer.Frozen || entity.Layer.Lock)
                            {
                                if (! enablelayers)
                                {
                                    disabled = true;
                                }
                                else
                                {
                                    entity.Layer.Frozen = false;
                                    entity.Layer.Lock = false;
                                }
                            }
                            if (! disabled)
                            {
                                if (select && ! selection.FindItem(entity))
                                {
                                    entity.Invalidate();
                                    selection.AddItem(entity);
                                    entity.HighLight = true;
                                    entity.ShowGrips = true;
                                    entity.Invalidate();
                                    if (! selected.ContainsKey(id))
                                    {
                                        selected.Add(id, ifcentity);
                                    }
                                    unselected.Remove(id);
                                }
                                else if (! select && selection.FindItem(entity))
                                {
                                    selection.RemoveItem(entity);
                                    entity.Invalidate();
                                    entity.HighLight = false;
                                    entity.ShowGrips = false;
                                    entity.Invalidate();
                                    if (!unselected.ContainsKey(id))
                                    {
                                        unselected.Add(id, ifcentity);
                                    }
                                    selected.Remove(id);
                                }
                            }
                        }
                        else if (filter && ! match)
                        {
                            vdFigure entity = ifcentity.Entity;
                            bool disabled = false;
                            if (entity.Layer.Frozen || entity.Layer.Lock)
                            {
                                if (!enablelayers)
                                {
                                    disabled = true;
                                }
                                else
                                {
                                    entity.Layer.Frozen = false;
                                    entity.Layer.Lock = false;
                                }
                            }
                            // In filter mode select is always false, so this only removes selected
                            // figures that failed the match.
                            if (! disabled && ! select && selection.FindItem(entity))
                            {
                                selection.RemoveItem(entity);
                                entity.Invalidate();
                                entity.HighLight = false;
                                entity.ShowGrips = false;
                                entity.Invalidate();
                                if (!unselected.ContainsKey(id))
                                {
                                    unselected.Add(id, ifcentity);
                                }
                                selected.Remove(id);
                            }
                        }
                    }
                }
                selection.Document.UndoHistory.PopEnable();
                selection.FreezeEvents = false;

                // When adding, each matching assembly also brings in its member elements through
                // the hierarchy tree.
                if (select)
                {
                    keys = new List<string>(ifcassemblies.Keys);
                    foreach (string id in keys)
                    {
                        XBimModel.IfcEntity ifcentity;
                        if (ifcassemblies.TryGetValue(id, out ifcentity))
                        {
                            bool match = Match(selprops, ifcentity);
                            if (match)
                            {
                                SelectFromAssembly(id, select);
                            }
                        }
                    }
                }
            }

            // Checks, count label and hit labels are refreshed once after all changes.
            UpdateTreeCheckStatuses(tree, selected);

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Walks the assembly's children in the hierarchy tree and selects or deselects those found
        /// in the opposite dictionary. Any other child is treated as a nested assembly and searched
        /// by its own id, including one that is already in the target state.
        /// </summary>
        private void SelectFromAssembly(string assemblyid, bool select)
        {

            TreeNode node;
            if (XBimModel.FindNodeByID(Tree1.Nodes, assemblyid, out node))
            {
                vdSelection selection = master.Selection;

                foreach (TreeNode childnode in node.Nodes)
                {
                    string id = (childnode.Tag as string);
                    XBimModel.IfcEntity ifcentity;
                    if (select && unselected.TryGetValue(id, out ifcentity) ||
                       !select && selected.TryGetValue(id, out ifcentity))
                    {
                        vdFigure entity = ifcentity.Entity;
                        bool disabled = false;
                        if (entity.Layer.Frozen || entity.Layer.Lock)
                        {
                            if (!enablelayers)
                            {
                                disabled = true;
                            }
                            else
                            {
                                entity.Layer.Frozen = false;
                                entity.Layer.Lock = false;
                            }
                        }
                        if (! disabled)
                        {
                            // Events are frozen and undo is disabled per member, just around its
                            // own change.
                            selection.FreezeEvents = true;
                            selection.Document.UndoHistory.PushEnable(false);
                            if (select && ! selection.FindItem(entity))
                            {
                                entity.Invalidate();
                                selection.AddItem(entity);
                                entity.HighLight = true;
                                entity.ShowGrips = true;
                                entity.Invalidate();
                                if (!selected.ContainsKey(id))
                                {
                                    selected.Add(id, ifcentity);
                                }
                                unselected.Remove(id);
                            }
                            else if (!select && selection.FindItem(entity))
                            {
                                selection.RemoveItem(entity);
                                entity.Invalidate();
                                entity.HighLight = false;
                                entity.ShowGrips = false;
                                entity.Invalidate();
                                if (!unselected.ContainsKey(id))
                                {
                                    unselected.Add(id, ifcentity);
                                }
                                selected.Remove(id);
                            }
                            selection.Document.UndoHistory.PopEnable();
                            selection.FreezeEvents = false;
                        }
                    }
                    else
                    {
                        SelectFromAssembly(id, select);
                    }
                }
            }
        }

        /// <summary>
        /// Toggles all at once: if anything is selected, everything is deselected; otherwise every
        /// unselected entity is selected, whatever the state of its layer.
        /// </summary>
        private void SelectRemoveAll_Click(object sender, EventArgs e)
        {
            vdSelection selection = master.Selection;

            selection.FreezeEvents = true;
            selection.Document.UndoHistory.PushEnable(false);
            if (selected.Count > 0)
            {
                List<string> keys = new List<string>(selected.Keys);
                foreach (string id in keys)
                {
                    XBimModel.IfcEntity ifcentity;
                    if (selected.TryGetValue(id, out ifcentity))
                    {
                        vdFigure entity = ifcentity.Entity;
                        if (selection.FindItem(entity))
                        {
                            selection.RemoveItem(entity);
                            entity.Invalidate();
                            entity.HighLight = false;
                            entity.ShowGrips = false;
                            entity.Invalidate();
                            if (!unselected.ContainsKey(id))
                            {
                                unselected.Add(id, ifcentity);
                            }
                            selected.Remove(id);
                        }
                    }
                }
            }
            else
            {
                List<string> keys = new List<string>(unselected.Keys);
                foreach (string id in keys)
                {
                    XBimModel.IfcEntity ifcentity;
                    if (unselected.TryGetValue(id, out ifcentity))
                    {
                        vdFigure entity = ifcentity.Entity;
                        if (! selection.FindItem(entity))
                        {
                            entity.Invalidate();
                            selection.AddItem(entity);
                            entity.HighLight = true;
                            entity.ShowGrips = true;
                            entity.Invalidate();
                            if (!selected.ContainsKey(id))
                            {
                                selected.Add(id, ifcentity);
                            }
                            unselected.Remove(id);
                        }
                    }
                }
            }
            selection.Document.UndoHistory.PopEnable();
            selection.FreezeEvents = false;

            UpdateTreeCheckStatuses(tree, selected);
        }

        // Functions that concern layer / kind / name / type / material selection.

        private void LayerBoxUpdate()
        {
            LayerBox.BeginUpdate();
            LayerBox.Items.Clear();
            foreach (vdLayer layer in master.Document.Layers)
            {
                if (!layer.Deleted)
                {
                    LayerBox.Items.Add(layer.Name);
                }
            }
            LayerBox.DropDownWidth = Utility.ListWidth(LayerBox);
            LayerBox.EndUpdate();
        }

        /// <summary>
        /// Fills ValueBox with the collected kinds; used only for the kind filter.
        /// </summary>
        private void ValueBoxUpdate()
        {
            ValueBox.BeginUpdate();
            ValueBox.Items.Clear();

            foreach (string kind in kindvalues)
            {
                ValueBox.Items.Add(kind);
            }
            ValueBox.DropDownWidth = Utility.ListWidth(ValueBox);
            ValueBox.EndUpdate();
        }

        // Delete buttons functions...

        private void Delete_Click(object sender, EventArgs e)
        {
            vdSelection selection = master.Selection;

            List<string> addtodeleted = new List<string>();
            List<string> keys = new List<string>(selected.Keys);
            foreach (string id in keys)
            {
                XBimModel.IfcEntity ifcentity;
                if (selected.TryGetValue(id, out ifcentity))
                {
                    vdFigure entity = ifcentity.Entity;

                    selection.FreezeEvents = true;
                    selection.Document.UndoHistory.PushEnable(false);
                    selection.RemoveItem(entity);
                    entity.Invalidate();
                    entity.HighLight = false;
                    entity.ShowGrips = false;
                    entity.Invalidate();
                    selection.Document.UndoHistory.PopEnable();
                    selection.FreezeEvents = false;

                    entity.Deleted = true;
                    entity.Invalidate();
                    selected.Remove(id);
                    addtodeleted.Add(id);
                }
            }
            if (addtodeleted.Count > 0)
            {
                deletedids.Add(addtodeleted);
            }

            // Recounts the total, since deleted figures change the entity count.
            SelectedTotal.Text = GetSelectedTotalText(true);

            UpdateTreeCheckStatuses(tree, selected);

            UndoDelete.Enabled = (deletedids.Count > 0);

            // The focused node may now be deleted, so the properties box is rebuilt to show that.
            Tree_AfterSelect(null, new TreeViewEventArgs(tree.SelectedNode));
        }

        /// <summary>
        /// Restores only the most recent batch (last in, first out). Its figures come back
        /// unselected. Example: after deleting [a, b] and then [c], the first undo restores c, and
        /// the second restores a and b.
        /// </summary>
        private void UndoDelete_Click(object sender, EventArgs e)
        {
            // Holds the number of stacked batches, so the last batch sits at index id - 1.
            int id = deletedids.Count;
            if (id > 0)
            {
                List<string> ids = deletedids[id - 1];
                foreach (string guid in ids)
                {
                    XBimModel.IfcEntity ifcentity;
                    if (ifcentities.TryGetValue(guid, out ifcentity))
                    {
                        vdFigure entity = ifcentity.Entity;
                        entity.Invalidate();
                        entity.Deleted = false;
                        entity.Invalidate();
                        if (!unselected.ContainsKey(guid))
                        {
                            unselected.Add(guid, ifcentity);
                        }
                    }
                }

                SelectedTotal.Text = GetSelectedTotalText(true);

                deletedids.RemoveAt(id - 1);
                if (deletedids.Count == 0)
                {
                    UndoDelete.Enabled = false;
                }
            }

            Tree_AfterSelect(null, new TreeViewEventArgs(tree.SelectedNode));

            UpdateHits(true);
        }

        /// <summary>
        /// Moves every selected figure to the layer named in LayerBox. Nothing happens when the
        /// name matches no layer. The properties box is then refreshed to show the new layer.
        /// </summary>
        private void LayerMove_Click(object sender, EventArgs e)
        {
            if (! string.IsNullOrEmpty(LayerBox.Text))
            {
                vdLayer layer = master.Document.Layers.FindName(LayerBox.Text);
                if (layer != null)
                {
                    List<string> keys = new List<string>(selected.Keys);
                    foreach (string id in keys)
                    {
                        XBimModel.IfcEntity ifcentity;
                        if (selected.TryGetValue(id, out ifcentity))
                        {
                            ifcentity.Entity.Layer = layer;
                        }
                    }
                }
            }
            Tree_AfterSelect(null, new TreeViewEventArgs(tree.SelectedNode));
        }

        /// <summary>
        /// Acts only when the box text equals the confirmed name in Tag, that is, not during an
        /// unconfirmed edit. It appends a counter until the name is free: with A and A1 taken, base
        /// A gives A2.
        /// </summary>
        private void LayerNew_Click(object sender, EventArgs e)
        {
            string basename = LayerBox.Text;
            if (string.IsNullOrEmpty(basename) || ! Utility.StringEqual(basename, LayerBox.Tag as string))
            {
                return;
            }

            string newname = basename;
            int counter = 0;
            while (master.Document.Layers.FindName(newname) != null)
            {
                counter++;
                newname = basename + counter.ToString();
            }
            vdLayer newlayer = master.Document.Layers.Add(newname);
            LayerBoxUpdate();
            LayerBox.Text = newname;
            LayerBox.Tag = newname;
        }

        // Callback functions for layer, kind, name, type and material selection.

        private void LayerBox_SelectedIndexChanged(object sender, EventArgs e)
        {

            LayerBox.Tag = LayerBox.Text;
        }

        /// <summary>
        /// Changing any filter input invalidates the hit counts.
        /// </summary>
        private void SelectFromBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateHits(true);
        }

        private void Oper_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateHits(true);
        }

        private void ValueBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateHits(true);
        }

        private void ValueBox_SelectedTextChanged(object sender, EventArgs e)
        {
            UpdateHits(true);
        }

        /// <summary>
        /// Return and Escape are marked as input keys, so the combo box receives KeyDown for them
        /// instead of the form handling them, for example Escape triggering the CancelButton.
        /// </summary>
        private void Value_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Escape)
            {
                e.IsInputKey = true;
            }
        }

        /// <summary>
        /// Return runs the rename check at once; Escape restores the text from Tag. For ValueBox
        /// the rename branch does not apply, so Return only suppresses the key.
        /// </summary>
        private void Value_KeyDown(object sender, KeyEventArgs e)
        {
            Control cont = sender as Control;
            if (e.KeyCode == Keys.Return)
            {
                LayerBoxValue_Validating(sender, new System.ComponentModel.CancelEventArgs(false));
                e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                cont.Text = cont.Tag as string;
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// Renames the layer named in Tag when LayerBox holds a different, non-empty name that no
        /// layer uses. It cancels when the name is taken or Tag names no layer. On cancel, the text
        /// is selected, a beep sounds and a message is shown. When raised as Validating, cancelling
        /// also keeps focus in the box.
        /// </summary>
        private void LayerBoxValue_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Control control = sender as Control;

            vdDocument doc = master.Document;

            #region LayerName

            if (sender == LayerBox)
            {
                bool cancel = false;
                string newname = LayerBox.Text;
                if (! string.IsNullOrEmpty(newname) && ! Utility.StringEqual(newname, (string)LayerBox.Tag))
                {
                    vdLayer newlayer = doc.Layers.FindName(newname);
                    if (newlayer == null)
                    {
                        vdLayer currentlayer = doc.Layers.FindName((string)LayerBox.Tag);
                        if (currentlayer != null)
                        {
                            currentlayer.Name = newname;
                            LayerBoxUpdate();
                            LayerBox.Tag = newname;
                            Tree_AfterSelect(null, new TreeViewEventArgs(tree.SelectedNode));
                        }
                        else
                        {
                            cancel = true;
                        }
                    }
                    else
                    {
                        cancel = true;
                    }
                }
                e.Cancel = cancel;
            }

            #endregion

            if (e.Cancel)
            {
                if (control is ComboBox)
                {
                    (control as ComboBox).SelectAll();
                }
                Utility.Beep();
                MessageBox.Show(master, 
    "Kuvatason nimi on jo varattu toiselle (ehkä poistetulle) kuvatasolle", "Nimi"
                              , MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Rebuilds ValueBox for the chosen property. Kind becomes a fixed drop-down list of
        /// collected kinds; the others become editable fields for wildcard patterns. Each is
        /// prefilled from the focused node when the tree has one.
        /// </summary>
        private void PropertyBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            string valuetype = PropertyBox.Text;

            ValueBox.BeginUpdate();
            ValueBox.Items.Clear();
            ValueBox.Visible = true;
            ValueBox.Sorted = true;
            if (valuetype == "Laji")
            {
                ValueBox.DropDownStyle = ComboBoxStyle.DropDownList;
                ValueBoxUpdate();
                if (tree.SelectedNode != null)
                {
                    ValueBox.SelectedItem = selectedkind;
                }
            }
            else if (valuetype == "Nimi")
            {
                ValueBox.DropDownStyle = ComboBoxStyle.DropDown;
                if (tree.SelectedNode != null)
                {
                    ValueBox.Text = selectedname;
                }
            }
            else if (valuetype == "Tyyppi")
            {
                ValueBox.DropDownStyle = ComboBoxStyle.DropDown;
                if (tree.SelectedNode != null)
                {
                    ValueBox.Text = selectedtype;
                }
            }
            else if (valuetype == "Materiaali")
            {
                ValueBox.DropDownStyle = ComboBoxStyle.DropDown;
                if (tree.SelectedNode != null)
                {
                    ValueBox.Text = selectedmaterial;
                }
            }
            ValueBox.EndUpdate();

            UpdateHits(true);
        }

        /// <summary>
        /// Escapes the whole value, then turns each escaped * back into .*, and anchors both ends.
        /// Example: IV*.1 becomes ^IV.*\.1$, so only * is a wildcard and every other character is
        /// literal.
        /// </summary>
        private static string WildCardToRegular(string value)
        {
            return "^" + System.Text.RegularExpressions.Regex.Escape(value).Replace("\\*", ".*") + "$";
        }

        private void Tree_DoubleClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Disposes the designer components; the model's trees are already detached by Execute at
        /// this point.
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
        /// Designer-built layout. The Tree1 and Tree2 created here are replaced by the model's
        /// trees in Load. The ToolButtons have AutoCheck off, so their Click handlers manage
        /// Checked, and SelectAdd, SelectRemove and SelectFilter share Select_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IfcDialog));
            this.CloseButton = new System.Windows.Forms.Button();
            this.Tooltip = new System.Windows.Forms.ToolTip(this.components);
            this.LayerNew = new mm.ToolButton();
            this.TypeImages = new System.Windows.Forms.ImageList(this.components);
            this.Tree1 = new System.Windows.Forms.TreeView();
            this.StateImages = new System.Windows.Forms.ImageList(this.components);
            this.PropertiesBox = new System.Windows.Forms.RichTextBox();
            this.TreeShowPanel = new System.Windows.Forms.TableLayoutPanel();
            this.OpenAll = new mm.ToolButton();
            this.OpenSelected = new mm.ToolButton();
            this.CloseAll = new mm.ToolButton();
            this.TreeOptionsPanel = new System.Windows.Forms.TableLayoutPanel();
            this.LayersEnable = new mm.ToolButton();
            this.PropertiesPanel = new System.Windows.Forms.Panel();
            this.SelectGroup = new System.Windows.Forms.GroupBox();
            this.SelectPanel = new System.Windows.Forms.TableLayoutPanel();
            this.UpdateHitsButton = new mm.ToolButton();
            this.SelectLabel = new System.Windows.Forms.Label();
            this.FilterLabel = new System.Windows.Forms.Label();
            this.ReleaseLabel = new System.Windows.Forms.Label();
            this.SelectFilter = new mm.ToolButton();
            this.Oper = new mm.ImageComboBox();
            this.OperImages = new System.Windows.Forms.ImageList(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.SelectFromBox = new mm.TextComboBox();
            this.LayerLabel = new System.Windows.Forms.Label();
            this.LayerMove = new mm.ToolButton();
            this.LayerBox = new mm.TextComboBox();
            this.SelectRemove = new mm.ToolButton();
            this.SelectAdd = new mm.ToolButton();
            this.Delete = new mm.ToolButton();
            this.UndoDelete = new mm.ToolButton();
            this.PropertyBox = new mm.TextComboBox();
            this.ValueBox = new mm.TextComboBox();
            this.SelectRemoveAll = new mm.ToolButton();
            this.SelectedTotal = new System.Windows.Forms.Label();
            this.SelectedLabel = new System.Windows.Forms.Label();
            this.TreesPanel = new System.Windows.Forms.TableLayoutPanel();
            this.TypesTree = new mm.ToolButton();
            this.HierarchyTree = new mm.ToolButton();
            this.TreesContainerPanel = new System.Windows.Forms.Panel();
            this.Tree2 = new System.Windows.Forms.TreeView();
            this.TreeShowPanel.SuspendLayout();
            this.TreeOptionsPanel.SuspendLayout();
            this.PropertiesPanel.SuspendLayout();
            this.SelectGroup.SuspendLayout();
            this.SelectPanel.SuspendLayout();
            this.TreesPanel.SuspendLayout();
            this.TreesContainerPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // CloseButton
            // 
            this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CloseButton.Location = new System.Drawing.Point(638, 455);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(78, 25);
            this.CloseButton.TabIndex = 0;
            this.CloseButton.Text = "&Sulje";
            this.CloseButton.UseVisualStyleBackColor = true;
            // 
            // LayerNew
            // 
            this.LayerNew.Appearance = System.Windows.Forms.Appearance.Button;
            this.LayerNew.AutoCheck = false;
            this.LayerNew.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LayerNew.FlatAppearance.BorderSize = 0;
            this.LayerNew.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.LayerNew.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.LayerNew.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.LayerNew.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.LayerNew.ForeColor = System.Drawing.SystemColors.ControlText;
            this.LayerNew.Image = ((System.Drawing.Image)(resources.GetObject("LayerNew.Image")));
            this.LayerNew.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LayerNew.Location = new System.Drawing.Point(239, 156);
            this.LayerNew.Margin = new System.Windows.Forms.Padding(0);
            this.LayerNew.Name = "LayerNew";
            this.LayerNew.Size = new System.Drawing.Size(23, 23);
            this.LayerNew.TabIndex = 135;
            this.LayerNew.TabStop = false;
            this.LayerNew.Text = "      ";
            this.Tooltip.SetToolTip(this.LayerNew, "Uusi kuvataso");
            this.LayerNew.Click += new System.EventHandler(this.LayerNew_Click);
            // 
            // TypeImages
            // 
            this.TypeImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("TypeImages.ImageStream")));
            this.TypeImages.TransparentColor = System.Drawing.Color.Transparent;
            this.TypeImages.Images.SetKeyName(0, "Ifc_tontti.png");
            this.TypeImages.Images.SetKeyName(1, "Ifc_rakennus.png");
            this.TypeImages.Images.SetKeyName(2, "Ifc_kerros.png");
            this.TypeImages.Images.SetKeyName(3, "Ifc_katto.png");
            this.TypeImages.Images.SetKeyName(4, "Ifc_kokoonpano.png");
            this.TypeImages.Images.SetKeyName(5, "Ifc_laatta.png");
            this.TypeImages.Images.SetKeyName(6, "Ifc_merkinnät.png");
            this.TypeImages.Images.SetKeyName(7, "Ifc_moduuliverkko.png");
            this.TypeImages.Images.SetKeyName(8, "Ifc_ikkunaovi.png");
            this.TypeImages.Images.SetKeyName(9, "Ifc_palkki.png");
            this.TypeImages.Images.SetKeyName(10, "Ifc_perustus.png");
            this.TypeImages.Images.SetKeyName(11, "Ifc_pilari.png");
            this.TypeImages.Images.SetKeyName(12, "Ifc_portaat.png");
            this.TypeImages.Images.SetKeyName(13, "Ifc_seinä.png");
            this.TypeImages.Images.SetKeyName(14, "Ifc_talotekniikka.png");
            this.TypeImages.Images.SetKeyName(15, "Ifc_täydentävä.png");
            // 
            // Tree1
            // 
            this.Tree1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Tree1.CheckBoxes = true;
            this.Tree1.FullRowSelect = true;
            this.Tree1.HideSelection = false;
            this.Tree1.ImageIndex = 0;
            this.Tree1.ImageList = this.TypeImages;
            this.Tree1.Location = new System.Drawing.Point(63, 143);
            this.Tree1.Name = "Tree1";
            this.Tree1.SelectedImageIndex = 0;
            this.Tree1.ShowNodeToolTips = true;
            this.Tree1.Size = new System.Drawing.Size(37, 37);
            this.Tree1.TabIndex = 1;
            this.Tree1.Visible = false;
            // 
            // StateImages
            // 
            this.StateImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("StateImages.ImageStream")));
            this.StateImages.TransparentColor = System.Drawing.Color.Transparent;
            this.StateImages.Images.SetKeyName(0, "VisibleNot.png");
            this.StateImages.Images.SetKeyName(1, "Visible.png");
            // 
            // PropertiesBox
            // 
            this.PropertiesBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PropertiesBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PropertiesBox.Location = new System.Drawing.Point(0, 0);
            this.PropertiesBox.Name = "PropertiesBox";
            this.PropertiesBox.ReadOnly = true;
            this.PropertiesBox.Size = new System.Drawing.Size(379, 130);
            this.PropertiesBox.TabIndex = 25;
            this.PropertiesBox.Text = "";
            // 
            // TreeShowPanel
            // 
            this.TreeShowPanel.ColumnCount = 5;
            this.TreeShowPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.TreeShowPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.TreeShowPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.TreeShowPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.TreeShowPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.TreeShowPanel.Controls.Add(this.OpenAll, 0, 0);
            this.TreeShowPanel.Controls.Add(this.OpenSelected, 4, 0);
            this.TreeShowPanel.Controls.Add(this.CloseAll, 2, 0);
            this.TreeShowPanel.Location = new System.Drawing.Point(16, 455);
            this.TreeShowPanel.Name = "TreeShowPanel";
            this.TreeShowPanel.RowCount = 2;
            this.TreeShowPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.TreeShowPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.TreeShowPanel.Size = new System.Drawing.Size(302, 30);
            this.TreeShowPanel.TabIndex = 129;
            // 
            // OpenAll
            // 
            this.OpenAll.Appearance = System.Windows.Forms.Appearance.Button;
            this.OpenAll.AutoCheck = false;
            this.OpenAll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OpenAll.FlatAppearance.BorderSize = 0;
            this.OpenAll.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.OpenAll.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.OpenAll.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.OpenAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.OpenAll.ForeColor = System.Drawing.SystemColors.ControlText;
            this.OpenAll.Image = ((System.Drawing.Image)(resources.GetObject("OpenAll.Image")));
            this.OpenAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.OpenAll.Location = new System.Drawing.Point(0, 0);
            this.OpenAll.Margin = new System.Windows.Forms.Padding(0);
            this.OpenAll.Name = "OpenAll";
            this.OpenAll.Size = new System.Drawing.Size(100, 23);
            this.OpenAll.TabIndex = 16;
            this.OpenAll.TabStop = false;
            this.OpenAll.Text = "      Avaa kaikki";
            this.OpenAll.Click += new System.EventHandler(this.OpenAll_Click);
            // 
            // OpenSelected
            // 
            this.OpenSelected.Appearance = System.Windows.Forms.Appearance.Button;
            this.OpenSelected.AutoCheck = false;
            this.OpenSelected.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OpenSelected.FlatAppearance.BorderSize = 0;
            this.OpenSelected.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.OpenSelected.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.OpenSelected.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.OpenSelected.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.OpenSelected.ForeColor = System.Drawing.SystemColors.ControlText;
            this.OpenSelected.Image = ((System.Drawing.Image)(resources.GetObject("OpenSelected.Image")));
            this.OpenSelected.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.OpenSelected.Location = new System.Drawing.Point(202, 0);
            this.OpenSelected.Margin = new System.Windows.Forms.Padding(0);
            this.OpenSelected.Name = "OpenSelected";
            this.OpenSelected.Size = new System.Drawing.Size(100, 23);
            this.OpenSelected.TabIndex = 18;
            this.OpenSelected.TabStop = false;
            this.OpenSelected.Text = "      Avaa valitut";
            this.OpenSelected.Click += new System.EventHandler(this.OpenSelected_Click);
            // 
            // CloseAll
            // 
            this.CloseAll.Appearance = System.Windows.Forms.Appearance.Button;
            this.CloseAll.AutoCheck = false;
            this.CloseAll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CloseAll.FlatAppearance.BorderSize = 0;
            this.CloseAll.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.CloseAll.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.CloseAll.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.CloseAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CloseAll.ForeColor = System.Drawing.SystemColors.ControlText;
            this.CloseAll.Image = ((System.Drawing.Image)(resources.GetObject("CloseAll.Image")));
            this.CloseAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.CloseAll.Location = new System.Drawing.Point(101, 0);
            this.CloseAll.Margin = new System.Windows.Forms.Padding(0);
            this.CloseAll.Name = "CloseAll";
            this.CloseAll.Size = new System.Drawing.Size(100, 23);
            this.CloseAll.TabIndex = 17;
            this.CloseAll.TabStop = false;
            this.CloseAll.Text = "      Sulje kaikki";
            this.CloseAll.Click += new System.EventHandler(this.CloseAll_Click);
            // 
            // TreeOptionsPanel
            // 
            this.TreeOptionsPanel.ColumnCount = 2;
            this.TreeOptionsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 250F));
            this.TreeOptionsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 95F));
            this.TreeOptionsPanel.Controls.Add(this.LayersEnable, 0, 0);
            this.TreeOptionsPanel.Location = new System.Drawing.Point(334, 16);
            this.TreeOptionsPanel.Name = "TreeOptionsPanel";
            this.TreeOptionsPanel.RowCount = 2;
            this.TreeOptionsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.TreeOptionsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.TreeOptionsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.TreeOptionsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.TreeOptionsPanel.Size = new System.Drawing.Size(345, 28);
            this.TreeOptionsPanel.TabIndex = 130;
            // 
            // LayersEnable
            // 
            this.LayersEnable.Appearance = System.Windows.Forms.Appearance.Button;
            this.LayersEnable.AutoCheck = false;
            this.LayersEnable.Checked = true;
            this.LayersEnable.CheckState = System.Windows.Forms.CheckState.Checked;
            this.LayersEnable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LayersEnable.FlatAppearance.BorderSize = 0;
            this.LayersEnable.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.LayersEnable.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.LayersEnable.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.LayersEnable.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.LayersEnable.ForeColor = System.Drawing.SystemColors.ControlText;
            this.LayersEnable.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LayersEnable.Location = new System.Drawing.Point(0, 0);
            this.LayersEnable.Margin = new System.Windows.Forms.Padding(0);
            this.LayersEnable.Name = "LayersEnable";
            this.LayersEnable.Size = new System.Drawing.Size(250, 23);
            this.LayersEnable.TabIndex = 20;
            this.LayersEnable.TabStop = false;
            this.LayersEnable.Text = "Aktivoi passiiviset tasot automaattisesti";
            this.LayersEnable.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.LayersEnable.UseVisualStyleBackColor = true;
            this.LayersEnable.Click += new System.EventHandler(this.LayersEnable_Click);
            // 
            // PropertiesPanel
            // 
            this.PropertiesPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PropertiesPanel.Controls.Add(this.PropertiesBox);
            this.PropertiesPanel.Location = new System.Drawing.Point(334, 53);
            this.PropertiesPanel.Margin = new System.Windows.Forms.Padding(0);
            this.PropertiesPanel.Name = "PropertiesPanel";
            this.PropertiesPanel.Size = new System.Drawing.Size(381, 132);
            this.PropertiesPanel.TabIndex = 131;
            // 
            // SelectGroup
            // 
            this.SelectGroup.Controls.Add(this.SelectPanel);
            this.SelectGroup.ForeColor = System.Drawing.SystemColors.GrayText;
            this.SelectGroup.Location = new System.Drawing.Point(334, 193);
            this.SelectGroup.Name = "SelectGroup";
            this.SelectGroup.Size = new System.Drawing.Size(381, 249);
            this.SelectGroup.TabIndex = 132;
            this.SelectGroup.TabStop = false;
            this.SelectGroup.Text = "Valinta";
            // 
            // SelectPanel
            // 
            this.SelectPanel.ColumnCount = 10;
            this.SelectPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 116F));
            this.SelectPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.SelectPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 49F));
            this.SelectPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.SelectPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 71F));
            this.SelectPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.SelectPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.SelectPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.SelectPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 101F));
            this.SelectPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 7F));
            this.SelectPanel.Controls.Add(this.UpdateHitsButton, 0, 4);
            this.SelectPanel.Controls.Add(this.SelectLabel, 0, 8);
            this.SelectPanel.Controls.Add(this.FilterLabel, 6, 8);
            this.SelectPanel.Controls.Add(this.ReleaseLabel, 2, 8);
            this.SelectPanel.Controls.Add(this.LayerNew, 6, 10);
            this.SelectPanel.Controls.Add(this.SelectFilter, 6, 6);
            this.SelectPanel.Controls.Add(this.Oper, 2, 2);
            this.SelectPanel.Controls.Add(this.label1, 0, 12);
            this.SelectPanel.Controls.Add(this.SelectFromBox, 0, 0);
            this.SelectPanel.Controls.Add(this.LayerLabel, 0, 10);
            this.SelectPanel.Controls.Add(this.LayerMove, 8, 10);
            this.SelectPanel.Controls.Add(this.LayerBox, 2, 10);
            this.SelectPanel.Controls.Add(this.SelectRemove, 2, 6);
            this.SelectPanel.Controls.Add(this.SelectAdd, 0, 6);
            this.SelectPanel.Controls.Add(this.Delete, 2, 12);
            this.SelectPanel.Controls.Add(this.UndoDelete, 6, 12);
            this.SelectPanel.Controls.Add(this.PropertyBox, 0, 2);
            this.SelectPanel.Controls.Add(this.ValueBox, 4, 2);
            this.SelectPanel.Controls.Add(this.SelectRemoveAll, 6, 0);
            this.SelectPanel.Controls.Add(this.SelectedTotal, 6, 4);
            this.SelectPanel.Controls.Add(this.SelectedLabel, 2, 4);
            this.SelectPanel.Location = new System.Drawing.Point(8, 20);
            this.SelectPanel.Name = "SelectPanel";
            this.SelectPanel.RowCount = 14;
            this.SelectPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.SelectPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.SelectPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.SelectPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.SelectPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.SelectPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.SelectPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.SelectPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.SelectPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.SelectPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.SelectPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.SelectPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.SelectPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.SelectPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.SelectPanel.Size = new System.Drawing.Size(371, 224);
            this.SelectPanel.TabIndex = 137;
            // 
            // UpdateHitsButton
            // 
            this.UpdateHitsButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.UpdateHitsButton.AutoCheck = false;
            this.UpdateHitsButton.FlatAppearance.BorderSize = 0;
            this.UpdateHitsButton.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.UpdateHitsButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.UpdateHitsButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.UpdateHitsButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.UpdateHitsButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.UpdateHitsButton.Image = ((System.Drawing.Image)(resources.GetObject("UpdateHitsButton.Image")));
            this.UpdateHitsButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.UpdateHitsButton.Location = new System.Drawing.Point(0, 62);
            this.UpdateHitsButton.Margin = new System.Windows.Forms.Padding(0);
            this.UpdateHitsButton.Name = "UpdateHitsButton";
            this.UpdateHitsButton.Size = new System.Drawing.Size(116, 23);
            this.UpdateHitsButton.TabIndex = 35;
            this.UpdateHitsButton.TabStop = false;
            this.UpdateHitsButton.Text = "      Laske osumat";
            this.UpdateHitsButton.Click += new System.EventHandler(this.UpdateHitsButton_Click);
            // 
            // SelectLabel
            // 
            this.SelectLabel.AutoSize = true;
            this.SelectLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SelectLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this.SelectLabel.Location = new System.Drawing.Point(3, 117);
            this.SelectLabel.Name = "SelectLabel";
            this.SelectLabel.Size = new System.Drawing.Size(110, 23);
            this.SelectLabel.TabIndex = 137;
            this.SelectLabel.Text = "( )";
            this.SelectLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FilterLabel
            // 
            this.FilterLabel.AutoSize = true;
            this.SelectPanel.SetColumnSpan(this.FilterLabel, 3);
            this.FilterLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FilterLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this.FilterLabel.Location = new System.Drawing.Point(242, 117);
            this.FilterLabel.Name = "FilterLabel";
            this.FilterLabel.Size = new System.Drawing.Size(119, 23);
            this.FilterLabel.TabIndex = 138;
            this.FilterLabel.Text = "( )";
            this.FilterLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ReleaseLabel
            // 
            this.ReleaseLabel.AutoSize = true;
            this.SelectPanel.SetColumnSpan(this.ReleaseLabel, 3);
            this.ReleaseLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ReleaseLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ReleaseLabel.Location = new System.Drawing.Point(120, 117);
            this.ReleaseLabel.Name = "ReleaseLabel";
            this.ReleaseLabel.Size = new System.Drawing.Size(115, 23);
            this.ReleaseLabel.TabIndex = 138;
            this.ReleaseLabel.Text = "( )";
            this.ReleaseLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // SelectFilter
            // 
            this.SelectFilter.Appearance = System.Windows.Forms.Appearance.Button;
            this.SelectFilter.AutoCheck = false;
            this.SelectPanel.SetColumnSpan(this.SelectFilter, 3);
            this.SelectFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SelectFilter.FlatAppearance.BorderSize = 0;
            this.SelectFilter.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.SelectFilter.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.SelectFilter.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.SelectFilter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.SelectFilter.ForeColor = System.Drawing.SystemColors.ControlText;
            this.SelectFilter.Image = ((System.Drawing.Image)(resources.GetObject("SelectFilter.Image")));
            this.SelectFilter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.SelectFilter.Location = new System.Drawing.Point(239, 93);
            this.SelectFilter.Margin = new System.Windows.Forms.Padding(0);
            this.SelectFilter.Name = "SelectFilter";
            this.SelectFilter.Size = new System.Drawing.Size(125, 23);
            this.SelectFilter.TabIndex = 38;
            this.SelectFilter.TabStop = false;
            this.SelectFilter.Text = "      Suodata valintaa";
            this.SelectFilter.Click += new System.EventHandler(this.Select_Click);
            // 
            // Oper
            // 
            this.Oper.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Oper.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.Oper.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Oper.FormattingEnabled = true;
            this.Oper.ImageList = this.OperImages;
            this.Oper.Items.AddRange(new object[] {
            "",
            ""});
            this.Oper.Location = new System.Drawing.Point(117, 31);
            this.Oper.Margin = new System.Windows.Forms.Padding(0);
            this.Oper.Name = "Oper";
            this.Oper.Size = new System.Drawing.Size(49, 24);
            this.Oper.TabIndex = 33;
            this.Oper.SelectedIndexChanged += new System.EventHandler(this.Oper_SelectedIndexChanged);
            // 
            // OperImages
            // 
            this.OperImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("OperImages.ImageStream")));
            this.OperImages.TransparentColor = System.Drawing.Color.Transparent;
            this.OperImages.Images.SetKeyName(0, "OpEqual.png");
            this.OperImages.Images.SetKeyName(1, "OpNonEq.png");
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.ForeColor = System.Drawing.SystemColors.GrayText;
            this.label1.Location = new System.Drawing.Point(3, 195);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(110, 23);
            this.label1.TabIndex = 138;
            this.label1.Text = "Kappaleiden poisto";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // SelectFromBox
            // 
            this.SelectPanel.SetColumnSpan(this.SelectFromBox, 3);
            this.SelectFromBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SelectFromBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.SelectFromBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SelectFromBox.FormattingEnabled = true;
            this.SelectFromBox.Items.AddRange(new object[] {
            "Kaikkialta",
            "Samasta rakennuksesta",
            "Samasta kerroksesta"});
            this.SelectFromBox.Location = new System.Drawing.Point(0, 0);
            this.SelectFromBox.Margin = new System.Windows.Forms.Padding(0);
            this.SelectFromBox.Name = "SelectFromBox";
            this.SelectFromBox.Size = new System.Drawing.Size(166, 24);
            this.SelectFromBox.TabIndex = 30;
            this.SelectFromBox.SelectedIndexChanged += new System.EventHandler(this.SelectFromBox_SelectedIndexChanged);
            // 
            // LayerLabel
            // 
            this.LayerLabel.AutoSize = true;
            this.LayerLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LayerLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this.LayerLabel.Location = new System.Drawing.Point(3, 156);
            this.LayerLabel.Name = "LayerLabel";
            this.LayerLabel.Size = new System.Drawing.Size(110, 23);
            this.LayerLabel.TabIndex = 137;
            this.LayerLabel.Text = "Kuvatasolle siirto";
            this.LayerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LayerMove
            // 
            this.LayerMove.Appearance = System.Windows.Forms.Appearance.Button;
            this.LayerMove.AutoCheck = false;
            this.LayerMove.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LayerMove.FlatAppearance.BorderSize = 0;
            this.LayerMove.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.LayerMove.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.LayerMove.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.LayerMove.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.LayerMove.ForeColor = System.Drawing.SystemColors.ControlText;
            this.LayerMove.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LayerMove.Location = new System.Drawing.Point(263, 156);
            this.LayerMove.Margin = new System.Windows.Forms.Padding(0);
            this.LayerMove.Name = "LayerMove";
            this.LayerMove.Size = new System.Drawing.Size(101, 23);
            this.LayerMove.TabIndex = 40;
            this.LayerMove.TabStop = false;
            this.LayerMove.Text = " Siirrä valitut";
            this.LayerMove.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.LayerMove.UseVisualStyleBackColor = true;
            this.LayerMove.Click += new System.EventHandler(this.LayerMove_Click);
            // 
            // LayerBox
            // 
            this.SelectPanel.SetColumnSpan(this.LayerBox, 3);
            this.LayerBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LayerBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.LayerBox.FormattingEnabled = true;
            this.LayerBox.Location = new System.Drawing.Point(117, 156);
            this.LayerBox.Margin = new System.Windows.Forms.Padding(0);
            this.LayerBox.Name = "LayerBox";
            this.LayerBox.Size = new System.Drawing.Size(121, 24);
            this.LayerBox.Sorted = true;
            this.LayerBox.TabIndex = 39;
            this.LayerBox.SelectedIndexChanged += new System.EventHandler(this.LayerBox_SelectedIndexChanged);
            this.LayerBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Value_KeyDown);
            this.LayerBox.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Value_PreviewKeyDown);
            this.LayerBox.Validating += new System.ComponentModel.CancelEventHandler(this.LayerBoxValue_Validating);
            // 
            // SelectRemove
            // 
            this.SelectRemove.Appearance = System.Windows.Forms.Appearance.Button;
            this.SelectRemove.AutoCheck = false;
            this.SelectPanel.SetColumnSpan(this.SelectRemove, 3);
            this.SelectRemove.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SelectRemove.FlatAppearance.BorderSize = 0;
            this.SelectRemove.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.SelectRemove.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.SelectRemove.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.SelectRemove.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.SelectRemove.ForeColor = System.Drawing.SystemColors.ControlText;
            this.SelectRemove.Image = ((System.Drawing.Image)(resources.GetObject("SelectRemove.Image")));
            this.SelectRemove.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.SelectRemove.Location = new System.Drawing.Point(117, 93);
            this.SelectRemove.Margin = new System.Windows.Forms.Padding(0);
            this.SelectRemove.Name = "SelectRemove";
            this.SelectRemove.Size = new System.Drawing.Size(121, 23);
            this.SelectRemove.TabIndex = 37;
            this.SelectRemove.TabStop = false;
            this.SelectRemove.Text = "      Poista valinnasta";
            this.SelectRemove.Click += new System.EventHandler(this.Select_Click);
            // 
            // SelectAdd
            // 
            this.SelectAdd.Appearance = System.Windows.Forms.Appearance.Button;
            this.SelectAdd.AutoCheck = false;
            this.SelectAdd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SelectAdd.FlatAppearance.BorderSize = 0;
            this.SelectAdd.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.SelectAdd.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.SelectAdd.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.SelectAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.SelectAdd.ForeColor = System.Drawing.SystemColors.ControlText;
            this.SelectAdd.Image = ((System.Drawing.Image)(resources.GetObject("SelectAdd.Image")));
            this.SelectAdd.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.SelectAdd.Location = new System.Drawing.Point(0, 93);
            this.SelectAdd.Margin = new System.Windows.Forms.Padding(0);
            this.SelectAdd.Name = "SelectAdd";
            this.SelectAdd.Size = new System.Drawing.Size(116, 23);
            this.SelectAdd.TabIndex = 36;
            this.SelectAdd.TabStop = false;
            this.SelectAdd.Text = "      Lisää valintaan";
            this.SelectAdd.Click += new System.EventHandler(this.Select_Click);
            // 
            // Delete
            // 
            this.Delete.Appearance = System.Windows.Forms.Appearance.Button;
            this.Delete.AutoCheck = false;
            this.SelectPanel.SetColumnSpan(this.Delete, 3);
            this.Delete.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Delete.FlatAppearance.BorderSize = 0;
            this.Delete.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.Delete.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.Delete.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.Delete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Delete.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Delete.Image = ((System.Drawing.Image)(resources.GetObject("Delete.Image")));
            this.Delete.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Delete.Location = new System.Drawing.Point(117, 195);
            this.Delete.Margin = new System.Windows.Forms.Padding(0);
            this.Delete.Name = "Delete";
            this.Delete.Size = new System.Drawing.Size(121, 23);
            this.Delete.TabIndex = 41;
            this.Delete.TabStop = false;
            this.Delete.Text = "      Poista valitut";
            this.Delete.Click += new System.EventHandler(this.Delete_Click);
            // 
            // UndoDelete
            // 
            this.UndoDelete.Appearance = System.Windows.Forms.Appearance.Button;
            this.UndoDelete.AutoCheck = false;
            this.SelectPanel.SetColumnSpan(this.UndoDelete, 3);
            this.UndoDelete.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UndoDelete.Enabled = false;
            this.UndoDelete.FlatAppearance.BorderSize = 0;
            this.UndoDelete.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.UndoDelete.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.UndoDelete.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.UndoDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.UndoDelete.ForeColor = System.Drawing.SystemColors.ControlText;
            this.UndoDelete.Image = ((System.Drawing.Image)(resources.GetObject("UndoDelete.Image")));
            this.UndoDelete.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.UndoDelete.Location = new System.Drawing.Point(239, 195);
            this.UndoDelete.Margin = new System.Windows.Forms.Padding(0);
            this.UndoDelete.Name = "UndoDelete";
            this.UndoDelete.Size = new System.Drawing.Size(125, 23);
            this.UndoDelete.TabIndex = 42;
            this.UndoDelete.TabStop = false;
            this.UndoDelete.Text = "      Kumoa poisto";
            this.UndoDelete.Click += new System.EventHandler(this.UndoDelete_Click);
            // 
            // PropertyBox
            // 
            this.PropertyBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PropertyBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.PropertyBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PropertyBox.FormattingEnabled = true;
            this.PropertyBox.Items.AddRange(new object[] {
            "Laji",
            "Nimi",
            "Tyyppi",
            "Materiaali"});
            this.PropertyBox.Location = new System.Drawing.Point(0, 31);
            this.PropertyBox.Margin = new System.Windows.Forms.Padding(0);
            this.PropertyBox.Name = "PropertyBox";
            this.PropertyBox.Size = new System.Drawing.Size(116, 24);
            this.PropertyBox.TabIndex = 32;
            this.PropertyBox.SelectedIndexChanged += new System.EventHandler(this.PropertyBox_SelectedIndexChanged);
            // 
            // ValueBox
            // 
            this.SelectPanel.SetColumnSpan(this.ValueBox, 5);
            this.ValueBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ValueBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.ValueBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ValueBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ValueBox.Items.AddRange(new object[] {
            "Laji",
            "Nimi",
            "Tyyppi"});
            this.ValueBox.Location = new System.Drawing.Point(167, 31);
            this.ValueBox.Margin = new System.Windows.Forms.Padding(0);
            this.ValueBox.Name = "ValueBox";
            this.ValueBox.Size = new System.Drawing.Size(197, 24);
            this.ValueBox.TabIndex = 34;
            this.ValueBox.SelectedIndexChanged += new System.EventHandler(this.ValueBox_SelectedIndexChanged);
            this.ValueBox.TextChanged += new System.EventHandler(this.ValueBox_SelectedTextChanged);
            this.ValueBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Value_KeyDown);
            this.ValueBox.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Value_PreviewKeyDown);
            // 
            // SelectRemoveAll
            // 
            this.SelectRemoveAll.Appearance = System.Windows.Forms.Appearance.Button;
            this.SelectRemoveAll.AutoCheck = false;
            this.SelectPanel.SetColumnSpan(this.SelectRemoveAll, 3);
            this.SelectRemoveAll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SelectRemoveAll.FlatAppearance.BorderSize = 0;
            this.SelectRemoveAll.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.SelectRemoveAll.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.SelectRemoveAll.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.SelectRemoveAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.SelectRemoveAll.ForeColor = System.Drawing.SystemColors.ControlText;
            this.SelectRemoveAll.Image = ((System.Drawing.Image)(resources.GetObject("SelectRemoveAll.Image")));
            this.SelectRemoveAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.SelectRemoveAll.Location = new System.Drawing.Point(239, 0);
            this.SelectRemoveAll.Margin = new System.Windows.Forms.Padding(0);
            this.SelectRemoveAll.Name = "SelectRemoveAll";
            this.SelectRemoveAll.Size = new System.Drawing.Size(125, 23);
            this.SelectRemoveAll.TabIndex = 31;
            this.SelectRemoveAll.TabStop = false;
            this.SelectRemoveAll.Text = "      Kaikki / Ei mitään";
            this.SelectRemoveAll.Click += new System.EventHandler(this.SelectRemoveAll_Click);
            // 
            // SelectedTotal
            // 
            this.SelectedTotal.AutoSize = true;
            this.SelectPanel.SetColumnSpan(this.SelectedTotal, 3);
            this.SelectedTotal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SelectedTotal.ForeColor = System.Drawing.SystemColors.GrayText;
            this.SelectedTotal.Location = new System.Drawing.Point(239, 62);
            this.SelectedTotal.Margin = new System.Windows.Forms.Padding(0);
            this.SelectedTotal.Name = "SelectedTotal";
            this.SelectedTotal.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.SelectedTotal.Size = new System.Drawing.Size(125, 23);
            this.SelectedTotal.TabIndex = 137;
            this.SelectedTotal.Text = " /";
            this.SelectedTotal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // SelectedLabel
            // 
            this.SelectedLabel.AutoSize = true;
            this.SelectPanel.SetColumnSpan(this.SelectedLabel, 3);
            this.SelectedLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SelectedLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this.SelectedLabel.Location = new System.Drawing.Point(120, 62);
            this.SelectedLabel.Name = "SelectedLabel";
            this.SelectedLabel.Size = new System.Drawing.Size(115, 23);
            this.SelectedLabel.TabIndex = 136;
            this.SelectedLabel.Text = "Valittuna";
            this.SelectedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TreesPanel
            // 
            this.TreesPanel.ColumnCount = 4;
            this.TreesPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.TreesPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.TreesPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.TreesPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.TreesPanel.Controls.Add(this.TypesTree, 2, 0);
            this.TreesPanel.Controls.Add(this.HierarchyTree, 0, 0);
            this.TreesPanel.Controls.Add(this.TreesContainerPanel, 0, 2);
            this.TreesPanel.Location = new System.Drawing.Point(16, 16);
            this.TreesPanel.Name = "TreesPanel";
            this.TreesPanel.RowCount = 4;
            this.TreesPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.TreesPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 14F));
            this.TreesPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 387F));
            this.TreesPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.TreesPanel.Size = new System.Drawing.Size(312, 433);
            this.TreesPanel.TabIndex = 134;
            // 
            // TypesTree
            // 
            this.TypesTree.Appearance = System.Windows.Forms.Appearance.Button;
            this.TypesTree.AutoCheck = false;
            this.TypesTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TypesTree.FlatAppearance.BorderSize = 0;
            this.TypesTree.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.TypesTree.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.TypesTree.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.TypesTree.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.TypesTree.ForeColor = System.Drawing.SystemColors.ControlText;
            this.TypesTree.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.TypesTree.Location = new System.Drawing.Point(152, 0);
            this.TypesTree.Margin = new System.Windows.Forms.Padding(0);
            this.TypesTree.Name = "TypesTree";
            this.TypesTree.Size = new System.Drawing.Size(150, 23);
            this.TypesTree.TabIndex = 11;
            this.TypesTree.TabStop = false;
            this.TypesTree.Text = "Lajeittain";
            this.TypesTree.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.TypesTree.UseVisualStyleBackColor = true;
            this.TypesTree.Click += new System.EventHandler(this.TreeViewChange_Click);
            // 
            // HierarchyTree
            // 
            this.HierarchyTree.Appearance = System.Windows.Forms.Appearance.Button;
            this.HierarchyTree.AutoCheck = false;
            this.HierarchyTree.Checked = true;
            this.HierarchyTree.CheckState = System.Windows.Forms.CheckState.Checked;
            this.HierarchyTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HierarchyTree.FlatAppearance.BorderSize = 0;
            this.HierarchyTree.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.HierarchyTree.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
            this.HierarchyTree.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.HierarchyTree.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.HierarchyTree.ForeColor = System.Drawing.SystemColors.ControlText;
            this.HierarchyTree.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.HierarchyTree.Location = new System.Drawing.Point(0, 0);
            this.HierarchyTree.Margin = new System.Windows.Forms.Padding(0);
            this.HierarchyTree.Name = "HierarchyTree";
            this.HierarchyTree.Size = new System.Drawing.Size(150, 23);
            this.HierarchyTree.TabIndex = 10;
            this.HierarchyTree.TabStop = false;
            this.HierarchyTree.Text = "Mallipuu";
            this.HierarchyTree.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.HierarchyTree.UseVisualStyleBackColor = true;
            this.HierarchyTree.Click += new System.EventHandler(this.TreeViewChange_Click);
            // 
            // TreesContainerPanel
            // 
            this.TreesPanel.SetColumnSpan(this.TreesContainerPanel, 3);
            this.TreesContainerPanel.Controls.Add(this.Tree2);
            this.TreesContainerPanel.Controls.Add(this.Tree1);
            this.TreesContainerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TreesContainerPanel.Location = new System.Drawing.Point(0, 37);
            this.TreesContainerPanel.Margin = new System.Windows.Forms.Padding(0);
            this.TreesContainerPanel.Name = "TreesContainerPanel";
            this.TreesContainerPanel.Size = new System.Drawing.Size(302, 387);
            this.TreesContainerPanel.TabIndex = 12;
            // 
            // Tree2
            // 
            this.Tree2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Tree2.CheckBoxes = true;
            this.Tree2.FullRowSelect = true;
            this.Tree2.HideSelection = false;
            this.Tree2.ImageIndex = 0;
            this.Tree2.ImageList = this.TypeImages;
            this.Tree2.Location = new System.Drawing.Point(152, 143);
            this.Tree2.Name = "Tree2";
            this.Tree2.SelectedImageIndex = 0;
            this.Tree2.ShowNodeToolTips = true;
            this.Tree2.Size = new System.Drawing.Size(34, 37);
            this.Tree2.TabIndex = 15;
            this.Tree2.Visible = false;
            // 
            // IfcDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.CloseButton;
            this.ClientSize = new System.Drawing.Size(731, 495);
            this.Controls.Add(this.TreesPanel);
            this.Controls.Add(this.SelectGroup);
            this.Controls.Add(this.PropertiesPanel);
            this.Controls.Add(this.TreeOptionsPanel);
            this.Controls.Add(this.TreeShowPanel);
            this.Controls.Add(this.CloseButton);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IfcDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "IFC luettelo";
            this.Load += new System.EventHandler(this.IfcDialog_Load);
            this.TreeShowPanel.ResumeLayout(false);
            this.TreeOptionsPanel.ResumeLayout(false);
            this.PropertiesPanel.ResumeLayout(false);
            this.SelectGroup.ResumeLayout(false);
            this.SelectPanel.ResumeLayout(false);
            this.SelectPanel.PerformLayout();
            this.TreesPanel.ResumeLayout(false);
            this.TreesContainerPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
