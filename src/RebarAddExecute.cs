/*
 * Resets the tracking parameters on newly added rebar. Each added id that actually fired the
 * addition trigger is fetched from the document. Shapes, containers, area reinforcement, bar types
 * and in-system bars are passed over, and every remaining element goes to
 * RebarUpdaterUtils.SetDefaulValueParameter.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using LibraryRevit;

namespace Updaters_Rebar
{
    public class RebarAddExecute
    {
        /// <summary>
        /// Asigna valores por defecto a los parametros de un Refuerzo añadido en el modelo Revit
        /// </summary>
        public static void Execute(UpdaterData data)
        {
            Document doc = data.GetDocument();
            if (doc == null)
            {
                return;
            }

            ICollection<ElementId> listIdAdd = data.GetAddedElementIds();

            // Null and empty lists end the method early because there is nothing to reset.
            if (listIdAdd == null) return;

            if (!listIdAdd.Any()) return;

            foreach (var item in listIdAdd)
            {
                // Each added id is checked against the addition change type, so only elements
                // matched by that trigger are processed.
                var change = data.IsChangeTriggered(item,Element.GetChangeTypeElementAddition());
                if (!change)
                {
                    continue;
                }
                Element rebar = doc.GetElement(item);

                // These reinforcement kinds are skipped here; only other elements in the rebar
                // category reach the reset.
                if (rebar is Autodesk.Revit.DB.Structure.RebarShape)
                {
                    continue;
                }

                if (rebar is Autodesk.Revit.DB.Structure.RebarContainer)
                {
                    continue;
                }

                if (rebar is Autodesk.Revit.DB.Structure.AreaReinforcement)
                {
                    continue;
                }

                if (rebar is Autodesk.Revit.DB.Structure.RebarBarType)
                {
                    continue;
                }

                if (rebar is Autodesk.Revit.DB.Structure.RebarInSystem)
                {
                    continue;
                }

                RebarUpdaterUtils.SetDefaulValueParameter(doc, rebar);
            }
        }
    }
}
