using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace LibraryRevit
{
    /// <summary>
    /// Reads the list of locked rebar that another tool keeps in extensible storage.
    /// </summary>
    public class DataStorageLockSettings
    {
        public static readonly Guid SchemaGuid = new Guid("7b77d773-41b4-4006-bb01-4f7fa0b8a8d5");
        public const string FieldName = "RebarLocked";

        /// <summary>
        /// Devuelve los Id de los Refuerzos bloqueados, o null si ningun DataStorage los guarda
        /// </summary>
        public static List<ElementId> GetRebarLocked(FilteredElementCollector dataStorages)
        {
            Entity entity = DataStorageSheetSettings.FindEntity(dataStorages, SchemaGuid, out _);
            return entity?.Get<IList<ElementId>>(FieldName)?.ToList();
        }
    }
}
