/*
 * Runs IFC reading and writing through the main form. Triangulated grounds are written to an IFC
 * file and opened again, and hand-written IFC2X3 texts are opened with File > Open. The opened
 * figures are checked for their coordinates, layers, colours, links to their IFC entities and the
 * background model kept with the drawing. The info and IFC dialogs are driven by handlers set up
 * before the command that shows them. Temp gives each file a fresh folder, and WriteAndOpen and
 * OpenText wrap the two ways of opening.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdFigures;
using Xunit;
using static mm.Tests.DialogsTests;
using static mm.Tests.FileCommandsTests;

namespace mm.Tests
{
    public class IfcTests
    {
        // Two triangulated grounds on their own layers, written by ModelWriteGround, then opened
        // as the program opens a file given to it (FileRecent1).
        static vdPolyface[] WriteAndOpen(MasterForm master, string file)
        {
            // The two grounds lie 20 units apart in x on the layers "Maa" and "Kallio", so their
            // bounding boxes don't overlap.
            var grounds = new[] { Ground(master, "Maa", 0), Ground(master, "Kallio", 20) };
            // The written figures are returned so a test can compare them with the ones read back,
            // which are new objects.
            Assert.True(BuildingModel.ModelWriteGround(master, grounds, file));
            // Emptying the undo history drops the steps of the grounds' setup before the file is
            // opened.
            master.Document.UndoHistory.Clear();
            // Giving the recent-file item the path and running it opens that file without a file
            // dialog.
            master.FileRecent1.Text = file;
            master.MenuCommand(master.FileRecent1);
            return grounds;
        }

        /// <summary>
        /// Each call creates a new folder named by a GUID under the temp path, so equal names never
        /// collide and two calls always give files in different folders, which the moved-model test
        /// needs.
        /// </summary>
        static string Temp(string name) =>
            Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName, name);

        // Writes an IFC file of the given text and opens it with File > Open.
        static void OpenText(MasterForm master, string name, string text)
        {
            string file = Temp(name);
            File.WriteAllText(file, text);
            // The answer is registered before the menu command because File > Open shows its
            // dialog inside that call; answered() runs once the command has returned.
            var answered = OnForms(dlg => AnswerFile(dlg, file));
            master.MenuCommand(master.FileOpen);
            answered();
        }

        /// <summary>
        /// Builds a 10 by 5 rectangle from x to x + 10 with z rising 1 to 4 round its corners, on
        /// its own layer and added to the model.
        /// </summary>
        static vdPolyface Ground(MasterForm master, string layer, double x)
        {
            var pf = new vdPolyface(master.Document);
            pf.setDocumentDefaults();
            pf.Layer = master.Document.Layers.Add(layer);
            pf.VertexList = new gPoints(new[] { new gPoint(x, 0, 1), new gPoint(x + 10, 0, 2), new gPoint(x + 10, 5, 3), new gPoint(x, 5, 4) });
            // Each face is five entries: four 1-based vertex indices, the first repeated to make a
            // triangle, and colour index 0; the two faces split the rectangle along the diagonal
            // from vertex 1 to vertex 3.
            pf.FaceList = new Int32Array(new[] { 1, 2, 3, 1, 0, 1, 3, 4, 1, 0 });
            master.Document.Model.Entities.AddItem(pf);
            return pf;
        }

        [Fact]
        public void GroundWrittenAsIfcReadsBackWithSameTriangles()
        {
            Ui.WithMaster(master =>
            {
                string file = Temp("maasto.ifc");
                var grounds = WriteAndOpen(master, file);
                // Only two polyfaces remain after the open, so the written grounds have been
                // replaced by the ones read back.
                var read = master.Document.Model.Entities.OfType<vdPolyface>().ToList();
                Assert.Equal(2, read.Count);
                // The drawing is in metres; the IFC file in millimetres, which the drawing read back takes.
                Assert.Equal(VectorDraw.Professional.vdObjects.vdDocument.InsUnitsEnum.InsUnitMillimeters, master.Document.InsUnits);
                for (int k = 0; k < 2; k++)
                {
                    // Triangles are compared pairwise in order; each read corner must be the
                    // written one times 1000, e.g. (20, 0, 1) read back as (20000, 0, 1000),
                    // within 1e-6.
                    var before = grounds[k].GetTriangles();
                    var after = read[k].GetTriangles();
                    Assert.Equal(before.Count, after.Count);
                    for (int i = 0; i < before.Count; i++)
                        foreach (var (b, a) in new[] { (before[i].P1, after[i].P1), (before[i].P2, after[i].P2), (before[i].P3, after[i].P3) })
                            Assert.True(a.Distance3D(b * 1000) < 1e-6, a + " <> " + b);
                    // Each read figure carries the MMIFC_ID property that ties it to its entity in
                    // the file.
                    Assert.NotNull(read[k].XProperties.FindName("MMIFC_ID"));
                }
                // The file stays attached as the background model.
                Assert.Equal(file, Utility.PropertyGet(master.Document.Layers.FindName("0"), "MMIFC_FILE", ""));
                // The background model holds the file's two entities, one per ground.
                Assert.NotNull(master.XBimModel);
                Assert.Equal(2, master.XBimModel.GetIfcEntitiesCount());
            });
        }

        [Fact]
        public void RightClickInfoOpensIfcDialogWhichSelectsDeletesAndMovesToLayer()
        {
            Ui.WithMaster(master =>
            {
                WriteAndOpen(master, Temp("maasto.ifc"));
                // The second read ground is the one clicked; its ID is kept to find it in the
                // dialogs and the info rows.
                var figs = master.Document.Model.Entities.OfType<vdPolyface>().ToList();
                string id = Utility.PropertyGet(figs[1], "MMIFC_ID", "");
                string[] rows = null;
                // Two handlers for the two forms that open in turn: the info dialog from the right
                // click, whose IFC button opens the IFC dialog handled by the second.
                var answered = OnForms(info =>
                {
                    // The texts of the InfoTable's boxes are kept so the ID can be looked for in
                    // them after the dialogs close.
                    rows = info.Controls.Find("InfoTable", true)[0].Controls.OfType<TextBox>().Select(t => t.Text).ToArray();
                    Click(Field<Control>(info, "IfcButton"));
                }, dlg =>
                {
                    var tree = Field<TreeView>(dlg, "Tree1");
                    // The IFC tree opens with the clicked figure's node selected, its Tag holding
                    // that figure's ID.
                    Assert.Equal(id, tree.SelectedNode.Tag);
                    // Checking the node selects the figure in the drawing, and the counter then
                    // reads one selected of two.
                    tree.SelectedNode.Checked = true;
                    Assert.True(master.Selection.FindItem(figs[1]));
                    Assert.Equal("1 / 2", Field<Label>(dlg, "SelectedTotal").Text);
                    var layer = Field<TextComboBox>(dlg, "LayerBox");
                    // Both Text and Tag of the layer box get the name; LayerNew and then LayerMove
                    // put the checked figure on that layer.
                    layer.Text = "Kallio"; layer.Tag = "Kallio";
                    Click(Field<Control>(dlg, "LayerNew"));
                    Click(Field<Control>(dlg, "LayerMove"));
                    Assert.Equal("Kallio", figs[1].Layer.Name);
                    // Delete removes the checked figure, leaving none selected of one.
                    Click(Field<Control>(dlg, "Delete"));
                    Assert.Equal("0 / 1", Field<Label>(dlg, "SelectedTotal").Text);
                    // Cancel closes the dialog, yet the move and the delete stay in the drawing,
                    // as the asserts below show.
                    dlg.DialogResult = DialogResult.Cancel;
                });
                // The right click is aimed at the middle of the figure's bounding box.
                RightClick(master, figs[1].BoundingBox.MidPoint);
                answered();
                // The first 22 characters of the ID, the length of an IFC GlobalId, must be among
                // the info rows.
                Assert.Contains(id.Substring(0, 22), rows);
                Assert.True(figs[1].Deleted);
                Assert.False(figs[0].Deleted);
                // The dialog session is one undo group.
                master.Document.UndoHistory.Undo();
                Assert.False(figs[1].Deleted);
            });
        }

        [Fact]
        public void OtherSchemaIsRefusedAndSwitchedOffTypesAreNotDrawn()
        {
            Ui.WithMaster(master =>
            {
                string file = Temp("vanha.ifc");
                WriteAndOpen(master, file);
                // The written file is changed to declare the IFC2X2_FINAL schema.
                File.WriteAllText(file, File.ReadAllText(file).Replace("'IFC2X3'", "'IFC2X2_FINAL'"));
                var messages = new System.Collections.Generic.List<string>();
                // Both message boxes, the version notice and the failed open, are answered OK and
                // their texts kept in the order shown.
                Action<Form> ok = box => { messages.Add(MessageText(box)); box.DialogResult = DialogResult.OK; };
                var answered = OnForms(ok, ok);
                master.FileRecent1.Text = file;
                master.MenuCommand(master.FileRecent1);
                answered();
                Assert.Contains("IFC tiedoston versio on IFC2X2_FINAL", messages[0]);
                Assert.StartsWith("Tiedostoa " + file + " ei pysty avamaan.", messages[1]);
                // The drawing read before stays.
                Assert.Equal(2, master.Document.Model.Entities.OfType<vdPolyface>().Count());

                // Proxies (the ground's type) switched off in the settings are passed over.
                Utility.SettingWrite("IFC", "Korvikkeet", 0);
                // The setting is put back in finally, so a failing open cannot leave proxies
                // switched off for later tests.
                try { WriteAndOpen(master, Temp("maasto.ifc")); }
                finally { Utility.SettingWrite("IFC", "Korvikkeet", 1); }
                // The open leaves no polyface at all, so the ground proxies were passed over.
                Assert.Empty(master.Document.Model.Entities.OfType<vdPolyface>());
            });
        }

        [Fact]
        public void DrawingFindsItsMovedBackgroundModelBesideIt()
        {
            Ui.WithMaster(master =>
            {
                // The two Temp calls give different folders, so the IFC file starts apart from the
                // drawing.
                string ifc = Temp("tausta.ifc"), drawing = Temp("piirros.vdml");
                // The IFC file's new path: beside the drawing, under the same name.
                string moved = Path.Combine(Path.GetDirectoryName(drawing), "tausta.ifc");
                // The stored path is tried first, then the same name beside the drawing.
                WriteAndOpen(master, ifc);
                // The drawing is saved while the model is at its first path, then the file is
                // moved so that stored path no longer exists.
                Assert.True(master.Document.SaveAs(drawing));
                File.Move(ifc, moved);
                master.FileRecent1.Text = drawing;
                master.MenuCommand(master.FileRecent1);
                // Reopening the drawing finds the model at the moved path, with both its entities.
                Assert.Equal(moved, master.XBimModel.Filename);
                Assert.Equal(2, master.XBimModel.GetIfcEntitiesCount());
            });
        }

        // An IFC2x3 file in metres, as a modelling program writes one: a wall (a rectangle profile
        // extruded, its placement turned a quarter round), a slab (an L-shaped polyline profile
        // extruded below its placement), a window (a faceted B-rep pane with a coloured, partly
        // transparent surface style) and a grid of two axes.
        const string Building = @"ISO-10303-21;
HEADER;
FILE_DESCRIPTION(('ViewDefinition [CoordinationView]'),'2;1');
FILE_NAME('talo.ifc','2024-05-02T10:00:00',(''),(''),'','','');
FILE_SCHEMA(('IFC2X3'));
ENDSEC;
DATA;
#1=IFCSIUNIT(*,.LENGTHUNIT.,$,.METRE.);
#2=IFCUNITASSIGNMENT((#1));
#3=IFCCARTESIANPOINT((0.,0.,0.));
#4=IFCAXIS2PLACEMENT3D(#3,$,$);
#5=IFCGEOMETRICREPRESENTATIONCONTEXT($,'Model',3,1.E-05,#4,$);
#6=IFCPROJECT('0Projekti0000000000001',$,'Talo',$,$,$,$,(#5),#2);
#10=IFCDIRECTION((0.,0.,1.));
#11=IFCDIRECTION((0.,1.,0.));
#12=IFCCARTESIANPOINT((10.,0.,0.));
#13=IFCAXIS2PLACEMENT3D(#12,#10,#11);
#14=IFCLOCALPLACEMENT($,#13);
#15=IFCCARTESIANPOINT((2.,0.1));
#16=IFCAXIS2PLACEMENT2D(#15,$);
#17=IFCRECTANGLEPROFILEDEF(.AREA.,$,#16,4.,0.2);
#18=IFCEXTRUDEDAREASOLID(#17,#4,#10,3.);
#19=IFCSHAPEREPRESENTATION(#5,'Body','SweptSolid',(#18));
#20=IFCPRODUCTDEFINITIONSHAPE($,$,(#19));
#21=IFCWALLSTANDARDCASE('0Seina0000000000000001',$,'Seina',$,$,#14,#20,$);
#30=IFCCARTESIANPOINT((0.,0.,3.));
#31=IFCAXIS2PLACEMENT3D(#30,$,$);
#32=IFCLOCALPLACEMENT($,#31);
#33=IFCCARTESIANPOINT((0.,0.));
#34=IFCCARTESIANPOINT((6.,0.));
#35=IFCCARTESIANPOINT((6.,2.));
#36=IFCCARTESIANPOINT((2.,2.));
#37=IFCCARTESIANPOINT((2.,5.));
#38=IFCCARTESIANPOINT((0.,5.));
#39=IFCPOLYLINE((#33,#34,#35,#36,#37,#38,#33));
#40=IFCARBITRARYCLOSEDPROFILEDEF(.AREA.,$,#39);
#41=IFCCARTESIANPOINT((0.,0.,-0.25));
#42=IFCAXIS2PLACEMENT3D(#41,$,$);
#43=IFCEXTRUDEDAREASOLID(#40,#42,#10,0.25);
#44=IFCSHAPEREPRESENTATION(#5,'Body','SweptSolid',(#43));
#45=IFCPRODUCTDEFINITIONSHAPE($,$,(#44));
#46=IFCSLAB('0Laatta000000000000001',$,'Laatta',$,$,#32,#45,$,.FLOOR.);
#50=IFCCARTESIANPOINT((3.,0.,1.));
#51=IFCAXIS2PLACEMENT3D(#50,$,$);
#52=IFCLOCALPLACEMENT($,#51);
#53=IFCCARTESIANPOINT((1.2,0.,0.));
#54=IFCCARTESIANPOINT((1.2,0.,1.5));
#55=IFCCARTESIANPOINT((0.,0.,1.5));
#56=IFCPOLYLOOP((#3,#53,#54,#55));
#57=IFCFACEOUTERBOUND(#56,.T.);
#58=IFCFACE((#57));
#59=IFCCLOSEDSHELL((#58));
#60=IFCFACETEDBREP(#59);
#61=IFCSHAPEREPRESENTATION(#5,'Body','Brep',(#60));
#62=IFCPRODUCTDEFINITIONSHAPE($,$,(#61));
#63=IFCWINDOW('0Ikkuna000000000000001',$,'Ikkuna',$,$,#52,#62,$,1.5,1.2);
#64=IFCCOLOURRGB($,0.2,0.4,0.6);
#65=IFCSURFACESTYLERENDERING(#64,0.3,$,$,$,$,$,$,.NOTDEFINED.);
#66=IFCSURFACESTYLE('Lasi',.BOTH.,(#65));
#67=IFCPRESENTATIONSTYLEASSIGNMENT((#66));
#68=IFCSTYLEDITEM(#60,(#67),$);
#70=IFCCARTESIANPOINT((0.,-2.,0.));
#71=IFCAXIS2PLACEMENT3D(#70,$,$);
#72=IFCLOCALPLACEMENT($,#71);
#73=IFCPOLYLINE((#33,#34));
#74=IFCPOLYLINE((#33,#38));
#75=IFCGRIDAXIS('A',#73,.T.);
#76=IFCGRIDAXIS('1',#74,.T.);
#77=IFCGRID('0Verkko000000000000001',$,'Verkko',$,$,#72,$,(#75),(#76),$);
ENDSEC;
END-ISO-10303-21;
";

        [Fact]
        public void BuildingElementsGridAndColourOfIfc2x3FileAreDrawnOnTheirLayersAndListedByType()
        {
            Ui.WithMaster(master =>
            {
                // Building is in metres, and the boxes below are the file's values with no
                // scaling.
                OpenText(master, "talo.ifc", Building);
                // One polyface per layer: ToDictionary throws on a repeated layer name, so each
                // type's layer must hold exactly one figure.
                var faces = master.Document.Model.Entities.OfType<vdPolyface>().ToDictionary(p => p.Layer.Name);
                // Checks the corners of a layer's figure's bounding box against the expected ones
                // within 1e-9.
                void At(string layer, gPoint min, gPoint max)
                {
                    var box = faces[layer].BoundingBox;
                    Assert.True(box.Min.Distance3D(min) < 1e-9 && box.Max.Distance3D(max) < 1e-9, layer + ": " + box.Min + " - " + box.Max);
                }
                // The wall's placement at (10,0,0) turns local x to world y and local y to world
                // −x; the 4 by 0.2 profile centred at (2,0.1) spans local x 0..4 and y 0..0.2,
                // giving world x 9.8..10 and y 0..4, and the 3 m extrusion gives z 0..3.
                At("_IfcSeinät", new gPoint(9.8, 0, 0), new gPoint(10, 4, 3));
                // The slab's solid starts 0.25 below its placement at z 3 and is extruded 0.25 up,
                // so z runs 2.75..3 under the L shape's 6 by 5 extent.
                At("_IfcLaatat", new gPoint(0, 0, 2.75), new gPoint(6, 5, 3));
                // The window pane, 1.2 wide in x and 1.5 high in z, is shifted by its placement
                // (3,0,1). Below, the slab's area adds its sides: the L's perimeter 6 + 2 + 4 + 3
                // + 2 + 5 = 22 m times the 0.25 m depth.
                At("_IfcOvet ja ikkunat", new gPoint(3, 0, 1), new gPoint(4.2, 0, 2.5));
                // The slab is closed: its L shape (18 m²) at the bottom and top, and its sides.
                Assert.Equal(2 * 18 + 22 * 0.25, faces["_IfcLaatat"].Area(), 9);
                // The window takes its style's colour, and its opacity from the transparency.
                var pen = faces["_IfcOvet ja ikkunat"].PenColor;
                // The channels are 0.2, 0.4 and 0.6 of 255, giving 51, 102 and 153; the opacity is
                // (1 − 0.3) × 255 = 178.5, read as 178.
                Assert.Equal((51, 102, 153, 178), (pen.Red, pen.Green, pen.Blue, (int)pen.AlphaBlending));

                // The grid is a block of its axis lines, tagged at both ends, at the grid's placement.
                var grid = master.Document.Model.Entities.OfType<vdInsert>().Single(i => i.Layer.Name == "_IfcModuuliverkot");
                // The grid block holds one line per axis, axis A first and then axis 1.
                var lines = grid.Block.Entities.OfType<vdLine>().ToList();
                Assert.Equal(2, lines.Count);
                // Axis A runs from (0,0) to (6,0) and axis 1 from (0,0) to (0,5); the placement
                // (0,-2,0) makes both start at (0,-2,0) and end at (6,-2,0) and (0,3,0).
                foreach (var (line, end) in new[] { (lines[0], new gPoint(6, -2, 0)), (lines[1], new gPoint(0, 3, 0)) })
                {
                    Assert.True(line.StartPoint.Distance3D(new gPoint(0, -2, 0)) < 1e-9, "start " + line.StartPoint);
                    Assert.True(line.EndPoint.Distance3D(end) < 1e-9, "end " + line.EndPoint);
                }
                // Each axis's tag appears twice, once at each end, in axis order.
                Assert.Equal(new[] { "A", "A", "1", "1" }, grid.Block.Entities.OfType<vdText>().Select(t => t.TextString));

                string[] types = null;
                // The IFC list dialog is read for the texts of its second tree's top nodes, then
                // cancelled.
                var answered = OnForms(dlg =>
                {
                    types = Field<TreeView>(dlg, "Tree2").Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
                    dlg.DialogResult = DialogResult.Cancel;
                });
                master.MenuCommand(master.IfcList);
                answered();
                // Ordinal sorting fixes the expected order whatever the culture; each type shows
                // its one element in brackets.
                Assert.Equal(new[] { "Laatat (1)", "Moduuliverkot (1)", "Ovet ja ikkunat (1)", "Seinät (1)" }, types.OrderBy(t => t, StringComparer.Ordinal));
            });
        }

        // A column extruded from a triangle with a red surface style and a door of one face with a green one, in millimetres.
        const string Styled = @"ISO-10303-21;
HEADER;
FILE_DESCRIPTION(('ViewDefinition [CoordinationView]'),'2;1');
FILE_NAME('varit.ifc','2024-05-02T10:00:00',(''),(''),'','','');
FILE_SCHEMA(('IFC2X3'));
ENDSEC;
DATA;
#1=IFCSIUNIT(*,.LENGTHUNIT.,.MILLI.,.METRE.);
#2=IFCUNITASSIGNMENT((#1));
#3=IFCCARTESIANPOINT((0.,0.,0.));
#4=IFCAXIS2PLACEMENT3D(#3,$,$);
#5=IFCGEOMETRICREPRESENTATIONCONTEXT($,'Model',3,1.E-05,#4,$);
#6=IFCPROJECT('0Projekti0000000000001',$,'Varit',$,$,$,$,(#5),#2);
#7=IFCLOCALPLACEMENT($,#4);
#10=IFCDIRECTION((0.,0.,1.));
#11=IFCCARTESIANPOINT((0.,0.));
#12=IFCCARTESIANPOINT((300.,0.));
#13=IFCCARTESIANPOINT((0.,300.));
#14=IFCPOLYLINE((#11,#12,#13,#11));
#15=IFCARBITRARYCLOSEDPROFILEDEF(.AREA.,$,#14);
#16=IFCEXTRUDEDAREASOLID(#15,#4,#10,3000.);
#17=IFCSHAPEREPRESENTATION(#5,'Body','SweptSolid',(#16));
#18=IFCPRODUCTDEFINITIONSHAPE($,$,(#17));
#19=IFCCOLUMN('0Pilari000000000000001',$,'Pilari',$,$,#7,#18,$);
#20=IFCCOLOURRGB($,1.,0.,0.);
#21=IFCSURFACESTYLERENDERING(#20,0.,$,$,$,$,$,$,.NOTDEFINED.);
#22=IFCSURFACESTYLE('Punainen',.BOTH.,(#21));
#23=IFCPRESENTATIONSTYLEASSIGNMENT((#22));
#24=IFCSTYLEDITEM(#16,(#23),$);
#30=IFCCARTESIANPOINT((2000.,0.,0.));
#31=IFCCARTESIANPOINT((2900.,0.,0.));
#32=IFCCARTESIANPOINT((2900.,0.,2100.));
#33=IFCCARTESIANPOINT((2000.,0.,2100.));
#34=IFCPOLYLOOP((#30,#31,#32,#33));
#35=IFCFACEOUTERBOUND(#34,.T.);
#36=IFCFACE((#35));
#37=IFCCLOSEDSHELL((#36));
#38=IFCFACETEDBREP(#37);
#39=IFCSHAPEREPRESENTATION(#5,'Body','Brep',(#38));
#40=IFCPRODUCTDEFINITIONSHAPE($,$,(#39));
#41=IFCDOOR('0Ovi00000000000000001',$,'Ovi',$,$,#7,#40,$,2100.,900.);
#42=IFCCOLOURRGB($,0.,1.,0.);
#43=IFCSURFACESTYLERENDERING(#42,0.,$,$,$,$,$,$,.NOTDEFINED.);
#44=IFCSURFACESTYLE('Vihrea',.BOTH.,(#43));
#45=IFCPRESENTATIONSTYLEASSIGNMENT((#44));
#46=IFCSTYLEDITEM(#38,(#45),$);
ENDSEC;
END-ISO-10303-21;
";

        [Fact]
        public void SurfaceStyleColoursOfIfcFacesAreRoundedToThePalette()
        {
            Ui.WithMaster(master =>
            {
                OpenText(master, "varit.ifc", Styled);
                // Each face's fifth entry is its colour index: the palette's red (1) and green (3).
                var colours = master.Document.Model.Entities.OfType<vdPolyface>().ToDictionary(p => p.Layer.Name,
                    p => string.Join(",", p.FaceList.Where((_, i) => i % 5 == 4).Distinct()));
                // Every face of the column, the ends and sides of the extruded triangle, has index
                // 1, so Distinct leaves the single entry "1"; the door's one face gives "3".
                Assert.Equal("1", colours["_IfcPilarit"]);
                Assert.Equal("3", colours["_IfcOvet ja ikkunat"]);
            });
        }
    }
}
