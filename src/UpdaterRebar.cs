using Autodesk.Revit.DB;
using LibraryRevit;

namespace Updaters_Rebar
{
    /// <summary>
    /// Registers the rebar updater and its add, delete and geometry triggers.
    /// </summary>
    public class UpdaterRebar
    {
        /// <summary>
        /// All three triggers share this one category filter, so every element in the rebar
        /// category reaches the updater, including shapes and containers.
        /// </summary>
        private static ElementCategoryFilter rebarFilter = new ElementCategoryFilter(BuiltInCategory.OST_Rebar);

        /// <summary>
        /// Registra el dispador de cambios para el Updater
        /// </summary>
        /// <param name="addInId">Identificador de producto</param>
        /// <param name="failId">Identificador de falla</param>
        public  static void RegisterUpdaters(AddInId addInId, FailureDefinitionId failId)
        {

            // Configuracion base del updater
            RebarUpdater updater = new RebarUpdater(addInId);
            // The failure id has to be set before registration, because Execute passes it on to
            // the delete and modify handlers.
            updater.FailureId = failId;
           
            // Registrar el  Updater
            UpdaterRegistry.RegisterUpdater(updater, true);

            // Agregar Trigger para Adiciones
            UpdaterRegistry.AddTrigger(
                updater.GetUpdaterId(),
                rebarFilter,
                Element.GetChangeTypeElementAddition());

            // Agregar Trigger para Eliminaciones
            UpdaterRegistry.AddTrigger(
                updater.GetUpdaterId(),
                rebarFilter,
                Element.GetChangeTypeElementDeletion());

            // Agregar Trigger para Modificaciones
            UpdaterRegistry.AddTrigger(
                updater.GetUpdaterId(),
                rebarFilter,
                Element.GetChangeTypeGeometry());
        }
    }
}
