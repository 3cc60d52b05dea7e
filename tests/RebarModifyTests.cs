/*
 * Checks the recalculation the add-in runs when a bar's geometry parameters change in an edit.
 * Dimension, shape and length text are expected to be rewritten, except on a bar whose
 * QC_ShapeEdit flag is 1. Bars flagged QC_Frozen are still recalculated but are gathered into one
 * posted failure. A shape name too short to copy is reported on the console while the other values
 * are still copied.
 */
using System;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Example;
using Xunit;

namespace Updaters_Rebar.Tests
{
    public class RebarModifyTests
    {
        [Fact]
        public void GeometryEditCopiesDimensionsShapeCodeAndLength()
        {
            Document doc = AddIn.Open(out Rebar bar);
            Host.Edit(doc, () =>
            {
                // Values are set in feet and radians: C 1.0 ft reads back as 0.30 m, I 2.0 ft as
                // 0.61 m, Alfa π/2 as 90.00, and RD of one inch in feet as 0.025, with three
                // decimals.
                bar.LookupParameter("C").Set(1.0);
                bar.LookupParameter("I").Set(2.0);
                bar.LookupParameter("Alfa").Set(Math.PI / 2);
                bar.LookupParameter("RD").Set(0.0254 / 0.3048);
            });

            Assert.Equal("1.25", bar.LookupParameter("QC_DimA").AsString());
            Assert.Equal("0.80", bar.LookupParameter("QC_DimB").AsString());
            Assert.Equal("0.30", bar.LookupParameter("QC_DimC").AsString());
            Assert.Equal("0.61", bar.LookupParameter("QC_DimI").AsString());
            Assert.Equal("90.00", bar.LookupParameter("QC_DimAlfa").AsString());
            Assert.Equal("0.025", bar.LookupParameter("QC_DimRD").AsString());
            Assert.Equal("21", bar.LookupParameter("QC_Shape").AsString());
            Assert.Equal("2.96", bar.LookupParameter("QC_Length").AsString());
            Assert.Empty(doc.PostedFailures);
        }

        [Fact]
        public void ShapeEditFlagKeepsTheUsersValues()
        {
            Document doc = AddIn.Open(out Rebar bar);
            // Both are set outside Host.Edit, so they are already in place before the edit that
            // changes A.
            bar.LookupParameter("QC_ShapeEdit").Set(1);
            bar.LookupParameter("QC_DimA").Set("9.99");
            Host.Edit(doc, () => bar.LookupParameter("A").Set(3.0));

            // Neither the user's dimension text nor the length may follow the new A of 3.0 ft.
            Assert.Equal("9.99", bar.LookupParameter("QC_DimA").AsString());
            Assert.Equal("9.99", bar.LookupParameter("QC_Length").AsString());
        }

        [Fact]
        public void LockedBarsAreRecalculatedAndNamedInOneError()
        {
            Document doc = AddIn.Open(out Rebar bar);
            Rebar other = Host.AddBar(doc, 1, 1);
            bar.LookupParameter("QC_Frozen").Set(1);
            other.LookupParameter("QC_Frozen").Set(1);
            Host.Edit(doc, () =>
            {
                bar.LookupParameter("A").Set(1.0);
                other.LookupParameter("A").Set(1.0);
            });

            // A set to 1.0 ft reads back as 0.30 m, so the frozen bar was still recalculated.
            Assert.Equal("0.30", bar.LookupParameter("QC_DimA").AsString());
            FailureMessage failure = Assert.Single(doc.PostedFailures);
            // Assert.Equal compares in order: both ids, bar first, in one failure rather than one
            // per bar.
            Assert.Equal(new[] { bar.Id, other.Id }, failure.GetFailingElements());
        }

        [Fact]
        public void ShortShapeNameReportsThatParameterAndTheOthersAreStillCopied()
        {
            Document doc = AddIn.Open(out Rebar bar);
            // The bar's shape element is renamed to a single character, which is what makes
            // copying the shape fail.
            doc.GetElement(bar.get_Parameter(BuiltInParameter.REBAR_SHAPE).AsElementId()).Name = "1";
            // The error is expected on the console, so output goes to a StringWriter for the edit
            // and is restored in finally even if the edit throws, keeping later tests' output
            // normal.
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                Host.Edit(doc, () => bar.LookupParameter("A").Set(1.0));
            }
            finally
            {
                Console.SetOut(console);
            }

            Assert.Contains("Se ha producido un error al copiar el parametro Shape", output.ToString());
            Assert.Equal(string.Empty, bar.LookupParameter("QC_Shape").AsString());
            // DimA 0.30 and DimB 0.80 show that the dimensions are still copied after the shape
            // failure.
            Assert.Equal("0.30", bar.LookupParameter("QC_DimA").AsString());
            Assert.Equal("0.80", bar.LookupParameter("QC_DimB").AsString());
        }
    }
}
