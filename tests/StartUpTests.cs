/*
 * Checks the add-in after start-up. Setting QC_BendSite on a bar is expected to make it shape 10
 * with a single 0.15 leg and length. Running the AppMain command on a document opened while it
 * held no bar must make later edits reach the updater. The same command stores the active document
 * and UI document in RevitTools.
 */
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Example;
using Xunit;

namespace Updaters_Rebar.Tests
{
    public class StartUpTests
    {
        [Fact]
        public void SiteBendFlagSetsBendLegLengthAndShape10()
        {
            Document doc = AddIn.Open(out Rebar bar);
            Host.Edit(doc, () => bar.LookupParameter("QC_BendSite").Set(1));

            Assert.Equal("0.15", bar.LookupParameter("QC_DimA").AsString());
            Assert.Equal(string.Empty, bar.LookupParameter("QC_DimB").AsString());
            Assert.Equal("10", bar.LookupParameter("QC_Shape").AsString());
            Assert.Equal("0.15", bar.LookupParameter("QC_Length").AsString());
        }

        [Fact]
        public void ButtonCommandRegistersTheTriggerForADocumentOpenedWithNoBar()
        {
            // The document is opened before any bar exists, and the bar is added in a later edit;
            // only then is the command run, before the edit that sets QC_BendSite.
            Document doc = Host.NewDocument();
            AddIn.Application.ControlledApplication.OpenDocument(doc);
            Rebar bar = null;
            Host.Edit(doc, () => bar = Host.AddBar(doc, 1.25, 0.8));

            string message = string.Empty;
            var ui = new UIApplication(new Application()) { ActiveUIDocument = new UIDocument(doc) };
            Assert.Equal(Result.Succeeded, new AppMain().Execute(new ExternalCommandData { Application = ui }, ref message, new ElementSet()));
            Host.Edit(doc, () => bar.LookupParameter("QC_BendSite").Set(1));

            Assert.Equal("10", bar.LookupParameter("QC_Shape").AsString());
            Assert.Same(doc, RevitTools.doc);
            Assert.Same(ui.ActiveUIDocument, RevitTools.uidoc);
        }
    }
}
