/*
 * Checks that a main window opens with its ribbon tabs, a drawing control of non-zero size and a
 * command bar, and that ZoomAll centres the view on the model's extents.
 */
using System.Linq;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdFigures;
using Xunit;

namespace mm.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowOpensWithRibbonDrawingAndCommandBarAndRunsZoomAll()
        {
            Ui.WithMaster(master =>
            {
                Assert.True(master.Visible);
                var tabs = master.Ribbon.Items.OfType<DevComponents.DotNetBar.RibbonTabItem>().Select(t => t.Name).ToList();
                Assert.Contains("ViewTab", tabs);
                Assert.Contains("CalcTab", tabs);
                Assert.True(master.CAD.Visible && master.CAD.Width > 0 && master.CAD.Height > 0);
                Assert.NotNull(master.CommandBar);

                var line = new vdLine(new gPoint(1000, 2000), new gPoint(1010, 2000));
                master.Document.Model.Entities.AddItem(line);
                master.MenuCommand(master.ZoomAll);
                // The only line runs from x = 1000 to x = 1010, so its extents centre on x = 1005,
                // checked to whole units.
                Assert.Equal(1005, master.Document.ActiveLayOut.ViewCenter.x, 0);
            });
        }
    }
}
