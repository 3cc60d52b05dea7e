/*
 * Checks what the add-in leaves on a bar that is added and filled in within one edit. QC_Multiply
 * comes back as 1 and QC_Frozen, QC_ShapeEdit and QC_Sheet are reset, while QC_Color and the
 * dimension text keep what was set. A container's own QC_Frozen is expected to stay untouched.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Example;
using LibraryRevit;
using Xunit;

namespace Updaters_Rebar.Tests
{
    public class RebarAddTests
    {
        [Fact]
        public void AddedBarGetsDefaultCheckValuesAndContainerIsLeftAlone()
        {
            Document doc = AddIn.Open(out Rebar _);
            Rebar bar = null;
            Parameter containerFrozen = null;
            // The bar is created and written inside the same edit, so the asserted values are
            // whatever the add-in leaves once that edit ends.
            Host.Edit(doc, () =>
            {
                bar = Host.AddBar(doc, 1, 1);
                foreach (string name in new[] { "QC_Color", "QC_Multiply", "QC_Frozen", "QC_ShapeEdit" })
                {
                    bar.LookupParameter(name).Set(3);
                }
                bar.LookupParameter("QC_Sheet").Set("S-01");
                bar.LookupParameter("QC_DimA").Set("9.99");
                // The container's QC_Frozen is built directly with the shared-parameter GUID; the
                // last assertion expects its 1 to survive the edit.
                containerFrozen = new Parameter(new RebarContainer(doc), "QC_Frozen", StorageType.Integer, SharedParametersGuid.Frozen);
                containerFrozen.Set(1);
            });

            Assert.Equal(3, bar.LookupParameter("QC_Color").AsInteger());
            Assert.Equal(1, bar.LookupParameter("QC_Multiply").AsInteger());
            Assert.Equal(0, bar.LookupParameter("QC_Frozen").AsInteger());
            Assert.Equal(0, bar.LookupParameter("QC_ShapeEdit").AsInteger());
            Assert.Equal(string.Empty, bar.LookupParameter("QC_Sheet").AsString());
            Assert.Equal("9.99", bar.LookupParameter("QC_DimA").AsString());
            Assert.Equal(1, containerFrozen.AsInteger());
        }
    }
}
