/*
 * Checks how deleting bars affects the add-in's stored records. The sheet records kept in
 * DataStorage lose only the deleted bars, and a lock failure is posted only when a deleted bar is
 * in the stored lock list, naming just that bar. With no records stored at all, a deletion posts
 * nothing.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Structure;
using Example;
using LibraryRevit;
using Xunit;

namespace Updaters_Rebar.Tests
{
    public class RebarDeleteTests
    {
        [Fact]
        public void DeletedIdsLeaveTheSheetRecordsAndTheOthersStay()
        {
            Document doc = AddIn.Open(out Rebar bar);
            Rebar other = Host.AddBar(doc, 1, 1);
            // bar maps to sheet id 900 and other to 901; after bar is deleted only other → 901 may
            // remain.
            var sheets = new Dictionary<ElementId, ElementId> { { bar.Id, new ElementId(900) }, { other.Id, new ElementId(901) } };
            Host.AddRecords(doc, new List<ElementId>(), sheets);
            Host.Edit(doc, () => doc.Delete(bar.Id));

            var records = DataStorageSheetSettings.GetSheetRebars(new FilteredElementCollector(doc).OfClass(typeof(DataStorage)));
            Assert.Equal(new Dictionary<ElementId, ElementId> { { other.Id, new ElementId(901) } }, records);
            Assert.Empty(doc.PostedFailures);
        }

        [Fact]
        public void OnlyADeletedBarInTheLockListGetsTheLockError()
        {
            Document doc = AddIn.Open(out Rebar bar);
            Rebar other = Host.AddBar(doc, 1, 1);
            Host.AddRecords(doc, new List<ElementId> { bar.Id }, new Dictionary<ElementId, ElementId>());
            // Deleting a bar that is not in the lock list must post nothing.
            Host.Edit(doc, () => doc.Delete(other.Id));
            Assert.Empty(doc.PostedFailures);

            Rebar third = Host.AddBar(doc, 1, 1);
            // Two bars deleted in one edit with only bar locked: the single failure must list bar
            // alone.
            Host.Edit(doc, () => { doc.Delete(bar.Id); doc.Delete(third.Id); });
            FailureMessage failure = Assert.Single(doc.PostedFailures);
            Assert.Equal(new[] { bar.Id }, failure.GetFailingElements());
        }

        [Fact]
        public void WithNoStorageNothingIsPosted()
        {
            Document doc = AddIn.Open(out Rebar bar);
            Host.Edit(doc, () => doc.Delete(bar.Id));
            Assert.Empty(doc.PostedFailures);
        }
    }
}
