/*
 * Checks Utility's conversion between typed text and drawing values in metres, millimetres, square
 * metres, angles and piece counts. It also checks the layer helpers that create, revive or
 * activate named layers from the Defaults drawing.
 */
using System;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using Xunit;

namespace mm.Tests
{
    /// <summary>The program's unit conversion, number formatting and layer helpers (Utility) on the drawing's units and tables.</summary>
    public class UnitsAndLayersTests
    {
        [Fact]
        public void NumbersConvertBetweenMetresAndTheDrawingUnitsBothWays()
        {
            Ui.WithMaster(master =>
            {
                var d = master.Document;
                double n;
                // With a millimetre drawing, 2.5 m becomes 2500, 2 m² becomes 2 × 1000² = 2e6 and
                // millimetres pass unchanged. Formatting 2500 drawing units in metres gives three
                // decimals, and in drawing units rounds 2499.7 to 2500.
                d.InsUnits = vdDocument.InsUnitsEnum.InsUnitMillimeters;
                Assert.True(Utility.NumberValidate(d, "2.5", out n, double.NaN, Utility.NumberUnit.m));
                Assert.Equal(2500, n);
                Assert.Equal(2e6, Utility.NumberValue(d, "2", Utility.NumberUnit.m2));
                Assert.Equal(1.5, Utility.NumberValue(d, "1.5", Utility.NumberUnit.mm));
                Assert.Equal("2.500", Utility.NumberFormat(master, 2500, Utility.NumberUnit.m));
                Assert.Equal("2500", Utility.NumberFormat(master, 2499.7, Utility.NumberUnit.Drawing));
                // In a metre drawing the factors turn around: 250 mm becomes 0.25, and 0.25
                // formats back as 250 mm.
                d.InsUnits = vdDocument.InsUnitsEnum.InsUnitMeters;
                Assert.Equal(2.5, Utility.NumberValue(d, "2.5", Utility.NumberUnit.m));
                Assert.Equal(0.25, Utility.NumberValue(d, "250", Utility.NumberUnit.mm));
                Assert.Equal("250", Utility.NumberFormat(master, 0.25, Utility.NumberUnit.mm));
                Assert.Equal("1.250", Utility.NumberFormat(master, 1.25, Utility.NumberUnit.Drawing));
                // Angles: typed in the drawing's angle unit, kept in radians.
                d.aunits.UType = AUnits.AUnitType.Grad;
                d.aunits.Precision = 1;
                // 400 grads make a full turn, so 100 grads are π/2 radians, formatted with the one
                // decimal set above.
                Assert.Equal(Math.PI / 2, Utility.NumberValue(d, "100", Utility.NumberUnit.Angle), 12);
                Assert.Equal("100.0", Utility.NumberFormat(master, Math.PI / 2, Utility.NumberUnit.Angle));
                // Bad, fractional piece counts and empty text.
                Assert.False(Utility.NumberValidate(d, "abc", out n, 7, Utility.NumberUnit.Drawing));
                Assert.Equal(7, n);
                // A piece count must be whole, so 3.5 is rejected.
                Assert.False(Utility.NumberValidate(d, "3.5", out n, 0, Utility.NumberUnit.Pcs));
                // With the last argument true, empty text is accepted.
                Assert.True(Utility.NumberValidate(d, "", out n, 4, Utility.NumberUnit.Drawing, true));
                // NaN formats as empty text.
                Assert.Equal("", Utility.NumberFormat(master, double.NaN, Utility.NumberUnit.m));
            });
        }

        [Fact]
        public void LayerEnsureMakesOrRevivesLayersFromTheDefaultsAndEnsureLayerActivatesThem()
        {
            Ui.WithMaster(master =>
            {
                var d = master.Document;
                Assert.Null(d.Layers.FindName("_TAUSTA"));
                vdLayer tausta = Utility.LayerEnsure(d, "_TAUSTA");
                Assert.Same(tausta, d.Layers.FindName("_TAUSTA"));
                // The new layer takes its colour index 8 and its Solid line type from the Defaults
                // drawing.
                Assert.Equal(8, tausta.PenColor.ColorIndex);
                Assert.Same(d.LineTypes.FindName("Solid"), tausta.LineType);
                // A live layer keeps its own colour but is shown and unlocked.
                tausta.PenColor = new vdColor { ColorIndex = 2 };
                tausta.Frozen = tausta.Lock = true;
                Assert.Same(tausta, Utility.LayerEnsure(d, "_TAUSTA"));
                Assert.Equal(2, tausta.PenColor.ColorIndex);
                Assert.False(tausta.Frozen || tausta.Lock);
                // A deleted one takes the defaults again.
                tausta.Deleted = true;
                Utility.LayerEnsure(d, "_TAUSTA");
                Assert.False(tausta.Deleted);
                Assert.Equal(8, tausta.PenColor.ColorIndex);
                // EnsureLayer also makes the layer active; this one's defaults give colour index
                // 9.
                Utility.EnsureLayer(d, "_RUUDUKKO");
                Assert.Equal("_RUUDUKKO", d.ActiveLayer.Name);
                Assert.Equal(9, d.ActiveLayer.PenColor.ColorIndex);
            });
        }
    }
}
