/*
 * Decides whether a ribbon command is enabled. Revit calls IsCommandAvailable with the application
 * and the selected categories, and the command is offered only when a document is open and its
 * active view is a 3D view, section, floor plan, engineering plan or detail view. The selected
 * categories are never consulted.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace Updaters_Rebar
{
    public class AvailabilityModelView : IExternalCommandAvailability
    {
        public bool IsCommandAvailable(Autodesk.Revit.UI.UIApplication a, Autodesk.Revit.DB.CategorySet selectedCategories)
        {
            // With no open document there is no active view to read, so the command is disabled
            // before any view lookup.
            if (a.ActiveUIDocument == null)
            {
                return false;
            }


            if (a.ActiveUIDocument.Document.ActiveView.ViewType == ViewType.ThreeD)
            {
                return true;
            }
            else if (a.ActiveUIDocument.Document.ActiveView.ViewType == ViewType.Section)
            {
                return true;
            }
            else if (a.ActiveUIDocument.Document.ActiveView.ViewType == ViewType.FloorPlan)
            {
                return true;
            }
            else if (a.ActiveUIDocument.Document.ActiveView.ViewType == ViewType.EngineeringPlan)
            {
                return true;
            }
            else if (a.ActiveUIDocument.Document.ActiveView.ViewType == ViewType.Detail)
            {
                return true;
            }
            else if (a.ActiveUIDocument.Document.ActiveView.ViewType == ViewType.EngineeringPlan)
            {
                return true;
            }
            else
            {
                // Any other view type, such as a schedule or a sheet, disables the command.
                return false;
            }
        }
    }
}
