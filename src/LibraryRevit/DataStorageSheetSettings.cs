using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace LibraryRevit
{
    /// <summary>
    /// Reads and updates the rebar -> sheet records that another tool keeps in extensible storage.
    /// </summary>
    public class DataStorageSheetSettings
    {
        public static readonly Guid SchemaGuid = new Guid("cca9d392-9c0d-4fac-99db-0e6778bb4151");
        public const string FieldName = "SheetRebars";

        /// <summary>
        /// Devuelve el mapa Refuerzo -> Plano, o null si ningun DataStorage lo guarda
        /// </summary>
        public static IDictionary<ElementId, ElementId> GetSheetRebars(FilteredElementCollector dataStorages)
        {
            Entity entity = FindEntity(dataStorages, SchemaGuid, out _);
            return entity?.Get<IDictionary<ElementId, ElementId>>(FieldName);
        }

        /// <summary>
        /// Guarda el mapa Refuerzo -> Plano en el DataStorage que lo contiene
        /// </summary>
        public static void SetSheetRebars(FilteredElementCollector dataStorages, IDictionary<ElementId, ElementId> sheetRebars)
        {
            Entity entity = FindEntity(dataStorages, SchemaGuid, out Element dataStorage);
            if (entity == null)
            {
                return;
            }

            entity.Set(FieldName, sheetRebars);
            dataStorage.SetEntity(entity);
        }

        /// <summary>
        /// The entity of the schema on the first DataStorage that carries one; null when none does.
        /// </summary>
        internal static Entity FindEntity(FilteredElementCollector dataStorages, Guid schemaGuid, out Element dataStorage)
        {
            dataStorage = null;
            Schema schema = Schema.Lookup(schemaGuid);
            if (schema == null)
            {
                return null;
            }

            foreach (Element element in dataStorages)
            {
                Entity entity = element.GetEntity(schema);
                if (entity.IsValid())
                {
                    dataStorage = element;
                    return entity;
                }
            }

            return null;
        }
    }
}
