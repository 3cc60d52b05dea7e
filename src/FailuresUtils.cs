/*
 * Defines and posts the error that blocks changes to locked rebar. A failure definition is created
 * under a fixed GUID, and its id is later used to post a message naming the offending elements in
 * a document.
 */
using LibraryRevit;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;

namespace Updaters_Rebar
{
    public class FailuresUtils
    {
        public static FailureDefinitionId RegisterFailuredRebarLock()
        {
            // A fixed GUID gives the definition the same id in every session, so ids posted later
            // always match this definition.
            var guid = new Guid("dc3931b0-ec64-4009-9585-69e5997be3ea");

            var failId = new FailureDefinitionId(guid);
            // Error severity makes the posted failure stop the change instead of only warning
            // about it.
            FailureDefinition.CreateFailureDefinition(
                                                                failId,
                                                                FailureSeverity.Error,
                                                                "Existen Elementos bloqueados, proceda a debloquearlos o comuniquese con su BIM Manager. \n - En caso no se encuentre la solución por favor comunicarse con su proveedor de Sofware Soluciones Estructurales."
                                                                );
            return failId;
        }


        public static void CallFailure(Document doc, List<ElementId> elementLock, FailureDefinitionId FailureId)
        {
            // The failing elements are highlighted in the message, and Revit handles the posted
            // failure when the current transaction ends.
            FailureMessage failureMes = new FailureMessage(FailureId);
            failureMes.SetFailingElements(elementLock);
            doc.PostFailure(failureMes);
        }

    }
}
