using System;
using Autodesk.Revit.DB;

namespace LibraryRevit
{
    /// <summary>
    /// Unit conversions from Revit's internal units.
    /// </summary>
    public class UnitsUti
    {
        /// <summary>
        /// Convierte una longitud interna (pies) a metros, redondeada a los decimales indicados
        /// </summary>
        public static double ConvertirDoubleMeters(double value, int decimals = 2)
        {
            return Math.Round(UnitUtils.ConvertFromInternalUnits(value, UnitTypeId.Meters), decimals);
        }
    }
}
