/*
 * Handles rebar deletion by checking the deleted ids against the locked list kept in DataStorage
 * elements and posting an error for each locked id. It then removes the deleted ids from the
 * sheet-to-rebar map stored in the same place. Both steps read through one collector of all
 * DataStorage elements in the document.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using LibraryRevit;

namespace Updaters_Rebar
{
    public class RebarDeleteExecute
    {
        /// <summary>
        /// Actualiza Datastorage cuando se elimina un Refuerzo
        /// </summary>
        public static void Execute(UpdaterData data, FailureDefinitionId failId)
        {
            Document doc = data.GetDocument();
            if (doc == null)
            {
                return;
            }

            ICollection<ElementId> listDelete = data.GetDeletedElementIds();
            if (listDelete == null)
            {
                return;
            }

            if (!listDelete.Any())
            {
                return;
            }

            FilteredElementCollector dataStorages = new FilteredElementCollector(doc).OfClass(typeof(DataStorage));


            // A null list means no lock data is stored; the failure check is skipped, but the
            // sheet map is still updated.
            List<ElementId> lockElementsDelete = DataStorageLockSettings.GetRebarLocked(dataStorages);

            if (lockElementsDelete != null)
            {
                foreach (var idDelete in listDelete)
                {
                    // Ids are compared by their numeric Value, and the first match is enough to
                    // flag the element.
                    ElementId idFind = lockElementsDelete.Find(x => x.Value.Equals(idDelete.Value));
                    // Each deleted id that is locked gets its own error, naming that element.
                    if (idFind != null)
                    FailuresUtils.CallFailure(doc, new List<ElementId> { idDelete }, failId);
                }
            }

            // Runs whether or not a failure was posted, because posting a failure does not end
            // this method.
            UpdateRebarSheet(dataStorages, listDelete);
        }

        private static void UpdateRebarSheet(FilteredElementCollector dataStorages, ICollection<ElementId> elementDelete)
        {
            // The map's keys are treated as rebar ids, so deleted bars are removed by key; an id
            // that is not a key is passed over.
            IDictionary<ElementId,ElementId> dicSheetRebar = DataStorageSheetSettings.GetSheetRebars(dataStorages);

            if (dicSheetRebar == null)
            {
                return;
            }

            foreach (var item in elementDelete)
            {
                if (dicSheetRebar.ContainsKey(item))
                    dicSheetRebar.Remove(item);
            }

            // The trimmed map is written back in full through the same collector.
            DataStorageSheetSettings.SetSheetRebars(dataStorages, dicSheetRebar);

        }
    }
}
