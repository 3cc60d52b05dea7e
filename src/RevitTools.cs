/*
 * Static holders for the current Revit session objects (command data, UI document, application,
 * document and selection), shared across the add-in and null until something assigns them.
 */
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace Updaters_Rebar
{
    internal class RevitTools
    {
        public static ExternalCommandData commandData { get; set; }
        
        public static UIDocument uidoc { get; internal set; }
        public static Autodesk.Revit.ApplicationServices.Application app { get; set; }
        public static Autodesk.Revit.DB.Document doc { get; set; }
        public static Selection sel { get; set; }
    }
}
