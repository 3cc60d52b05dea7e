/*
 * Enables a command only while a document is open and its active view is a drawing sheet; the
 * selected categories are ignored.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace Updaters_Rebar
{
    public class AvailabilityViewSheet : IExternalCommandAvailability
    {
        public bool IsCommandAvailable(Autodesk.Revit.UI.UIApplication a, Autodesk.Revit.DB.CategorySet selectedCategories)
        {
            // Checked first so the active view is never read without an open document.
            if (a.ActiveUIDocument == null)
            {
                return false;
            }


            if (a.ActiveUIDocument.Document.ActiveView.ViewType == ViewType.DrawingSheet)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
