using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using Autodesk.Revit;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.Exceptions;

using Autodesk.Revit.ApplicationServices;

using Autodesk.Revit.DB.Events;
using LibraryRevit;
using Transaction = Autodesk.Revit.DB.Transaction;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace Updaters_Rebar
{
    /// <summary>
    /// Dispador de eventos para registrar cambios de elementos Refuerzo
    /// </summary>
    public class RebarUpdater : IUpdater
    {
        /// <summary>
        /// The ids are static, so every new instance overwrites them for all instances.
        /// </summary>
        static AddInId m_appId;
        static UpdaterId m_updaterId;
        /// <summary>
        /// This static field is read by the modify handler as a trigger key.
        /// </summary>
        public static Parameter _parDobladoObra;
        FailureDefinitionId failId = null; 

        /// <summary>
        /// Prepara el dispador de cambios
        /// </summary>
        /// <param name="id">Identificador de producto</param>
        public RebarUpdater(AddInId id)
        {
            m_appId = id;
            m_updaterId = new UpdaterId(m_appId, new Guid("410f144c-e73f-4b49-921d-671cdef48f13"));
        }

        /// <summary>
        /// Proceso que se activa al realizar un cambio debidamente filtrado
        /// </summary>
        /// <param name="data">Datos de Revit</param>
        public void Execute(UpdaterData data)
        {
            // Deletions are handled first, then additions, then modifications.
            ICollection<ElementId> deletedElementIds = data.GetDeletedElementIds();
            if (deletedElementIds.Any()) RebarDeleteExecute.Execute(data,failId);

            ICollection<ElementId> addedElements = data.GetAddedElementIds();
            if (addedElements.Any()) RebarAddExecute.Execute(data);
            

            ICollection<ElementId> modifiedElements = data.GetModifiedElementIds();
            if (modifiedElements.Any()) RebarModifyExecute.Execute(data,failId);
            
        }

        public string GetAdditionalInformation()
        {
            return "Se Activa al realizar modificaciones a la geometria de los refuerzos";
        }

        public ChangePriority GetChangePriority()
        {
            // Structure priority makes this updater run together with other structural updaters
            // during regeneration.
            return ChangePriority.Structure;
        }

        public UpdaterId GetUpdaterId()
        {
            return m_updaterId;
        }

        public string GetUpdaterName()
        {
            return "Rebar Updater";
        }

        /// <summary>
        /// Stays null until it is set during registration, and the handlers post their failure with
        /// whatever value it holds.
        /// </summary>
        public FailureDefinitionId FailureId { get => failId; set => failId = value; }
    }
}
