using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdFigures;
using Xunit;
using static mm.Tests.DialogsTests;

namespace mm.Tests
{
    public class IfcTests
    {
        // Two triangulated grounds on their own layers, written by ModelWriteGround, then opened
        // as the program opens a file given to it (FileRecent1).
        static vdPolyface[] WriteAndOpen(MasterForm master, string file)
        {
            var grounds = new[] { Ground(master, "Maa", 0), Ground(master, "Kallio", 20) };
            Assert.True(BuildingModel.ModelWriteGround(master, grounds, file));
            master.Document.UndoHistory.Clear();
            master.FileRecent1.Text = file;
            master.MenuCommand(master.FileRecent1);
            return grounds;
        }

        static string Temp(string name) =>
            Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName, name);

        static vdPolyface Ground(MasterForm master, string layer, double x)
        {
            var pf = new vdPolyface(master.Document);
            pf.setDocumentDefaults();
            pf.Layer = master.Document.Layers.Add(layer);
            pf.VertexList = new gPoints(new[] { new gPoint(x, 0, 1), new gPoint(x + 10, 0, 2), new gPoint(x + 10, 5, 3), new gPoint(x, 5, 4) });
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
                var read = master.Document.Model.Entities.OfType<vdPolyface>().ToList();
                Assert.Equal(2, read.Count);
                // The drawing is in metres; the IFC file in millimetres, which the drawing read back takes.
                Assert.Equal(VectorDraw.Professional.vdObjects.vdDocument.InsUnitsEnum.InsUnitMillimeters, master.Document.InsUnits);
                for (int k = 0; k < 2; k++)
                {
                    var before = grounds[k].GetTriangles();
                    var after = read[k].GetTriangles();
                    Assert.Equal(before.Count, after.Count);
                    for (int i = 0; i < before.Count; i++)
                        foreach (var (b, a) in new[] { (before[i].P1, after[i].P1), (before[i].P2, after[i].P2), (before[i].P3, after[i].P3) })
                            Assert.True(a.Distance3D(b * 1000) < 1e-6, a + " <> " + b);
                    Assert.NotNull(read[k].XProperties.FindName("MMIFC_ID"));
                }
                // The file stays attached as the background model.
                Assert.Equal(file, Utility.PropertyGet(master.Document.Layers.FindName("0"), "MMIFC_FILE", ""));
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
                var figs = master.Document.Model.Entities.OfType<vdPolyface>().ToList();
                string id = Utility.PropertyGet(figs[1], "MMIFC_ID", "");
                string[] rows = null;
                var answered = OnForms(info =>
                {
                    rows = info.Controls.Find("InfoTable", true)[0].Controls.OfType<TextBox>().Select(t => t.Text).ToArray();
                    Click(Field<Control>(info, "IfcButton"));
                }, dlg =>
                {
                    var tree = Field<TreeView>(dlg, "Tree1");
                    Assert.Equal(id, tree.SelectedNode.Tag);
                    tree.SelectedNode.Checked = true;
                    Assert.True(master.Selection.FindItem(figs[1]));
                    Assert.Equal("1 / 2", Field<Label>(dlg, "SelectedTotal").Text);
                    var layer = Field<TextComboBox>(dlg, "LayerBox");
                    layer.Text = "Kallio"; layer.Tag = "Kallio";
                    Click(Field<Control>(dlg, "LayerNew"));
                    Click(Field<Control>(dlg, "LayerMove"));
                    Assert.Equal("Kallio", figs[1].Layer.Name);
                    Click(Field<Control>(dlg, "Delete"));
                    Assert.Equal("0 / 1", Field<Label>(dlg, "SelectedTotal").Text);
                    dlg.DialogResult = DialogResult.Cancel;
                });
                RightClick(master, figs[1].BoundingBox.MidPoint);
                answered();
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
                File.WriteAllText(file, File.ReadAllText(file).Replace("'IFC2X3'", "'IFC2X2_FINAL'"));
                var messages = new System.Collections.Generic.List<string>();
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
                try { WriteAndOpen(master, Temp("maasto.ifc")); }
                finally { Utility.SettingWrite("IFC", "Korvikkeet", 1); }
                Assert.Empty(master.Document.Model.Entities.OfType<vdPolyface>());
            });
        }

        [Fact]
        public void DrawingFindsItsMovedBackgroundModelBesideIt()
        {
            Ui.WithMaster(master =>
            {
                string ifc = Temp("tausta.ifc"), drawing = Temp("piirros.vdml");
                string moved = Path.Combine(Path.GetDirectoryName(drawing), "tausta.ifc");
                // The stored path is tried first, then the same name beside the drawing.
                WriteAndOpen(master, ifc);
                Assert.True(master.Document.SaveAs(drawing));
                File.Move(ifc, moved);
                master.FileRecent1.Text = drawing;
                master.MenuCommand(master.FileRecent1);
                Assert.Equal(moved, master.XBimModel.Filename);
                Assert.Equal(2, master.XBimModel.GetIfcEntitiesCount());
            });
        }
    }
}
