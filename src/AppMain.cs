using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace Updaters_Rebar
{
    /// <summary>
    /// Comando del boton: guarda el contexto en RevitTools y registra el disparador de doblado en obra
    /// para el documento activo
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class AppMain : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            RevitTools.commandData = commandData;
            RevitTools.uidoc = commandData.Application.ActiveUIDocument;
            RevitTools.app = commandData.Application.Application;
            RevitTools.doc = RevitTools.uidoc.Document;
            RevitTools.sel = RevitTools.uidoc.Selection;

            // A document that had no rebar when it was opened gets its trigger here.
            RebarUpdaterUtils.RegisterTiggerParameterDO(RevitTools.doc, App.failId, App.addInId);
            return Result.Succeeded;
        }
    }
}
