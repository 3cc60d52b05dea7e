/*
 * Keeps a modified bar's recorded dimensions and length in step with its shape. It handles each
 * modified id that fired either the geometry trigger or the site-bend parameter trigger. The bar's
 * frozen flag is checked, its dimension values are copied into the QC parameters, and its length
 * is recalculated. Frozen ids are collected and reported together in one failure at the end.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Structure;
using LibraryRevit;

namespace Updaters_Rebar
{
    public class RebarModifyExecute
    {
        
        /// <summary>
        /// Actualiza las dimensiones y la longitud cuando se realizan modificaciones a un Refuerzo
        /// </summary>
        public static void Execute(UpdaterData data, FailureDefinitionId failId)
        {
            Document doc = data.GetDocument();
            if (doc == null)
            {
                return;
            }

            ICollection<ElementId> listIdModif = data.GetModifiedElementIds();

            if (listIdModif == null) return;

            if (!listIdModif.Any()) return;


            // Frozen bars are gathered here so they all appear in one failure message instead of
            // one message per element.
            List<ElementId> elementsLockModify = new List<ElementId>();
            foreach (var item in listIdModif)
            {
                
                // The static parameter is read on every pass as a trigger key; it may be null if
                // nothing has assigned it.
                var changeGeometry = data.IsChangeTriggered(item, Element.GetChangeTypeGeometry());
                var paramerDobladoObraChange = data.IsChangeTriggered(item, Element.GetChangeTypeParameter(RebarUpdater._parDobladoObra));
                if (changeGeometry || paramerDobladoObraChange)
                {

                    // Elements without the frozen parameter are skipped completely, with no lock
                    // check and no dimension update.
                    Parameter isFrozenRebars = doc.GetElement(item).get_Parameter(SharedParametersGuid.Frozen);
                    if (isFrozenRebars == null)
                    {
                        continue;
                    }
                    // A value of 1 marks the bar as frozen. The id is recorded, but processing
                    // goes on, so its dimensions and length are still updated below.
                    if (isFrozenRebars.AsInteger()==1)
                    {
                        elementsLockModify.Add(item);
                    }

                    Element rebar = doc.GetElement(item);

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

                    // CopyParameterDimension can return without writing anything, for example when
                    // the shape-edit flag is 1, and the length calculation still runs after it.
                    RebarUpdaterUtils.CopyParameterDimension(doc, rebar);

                    Rebars.CalculateLengthRebar(doc, rebar);
                }
            }
            // With no frozen bars in this batch, nothing is posted.
            if (elementsLockModify.Count()==0)
            {
                return;
            }

            // One message lists every frozen bar found in this batch.
            FailuresUtils.CallFailure(doc, elementsLockModify, failId);
        }
    }
}
