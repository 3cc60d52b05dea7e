using System.Linq;
using Autodesk.Revit.DB;

namespace LibraryRevit
{
    /// <summary>
    /// Calculations on the check fields of a rebar.
    /// </summary>
    public class Rebars
    {
        /// <summary>
        /// Guarda en el parametro de longitud la suma, en metros, de las dimensiones QC_DimA a QC_DimI
        /// </summary>
        public static void CalculateLengthRebar(Document doc, Element rebar)
        {
            Parameter parLength = rebar.get_Parameter(SharedParametersGuid.Length);
            if (parLength == null)
            {
                return;
            }

            // An empty or missing dimension counts as 0.
            double length = 0;
            foreach (Parameter par in rebar.GetOrderedParameters().Where(x => "ABCDEFGHI".Any(letter => x.Definition.Name == "QC_Dim" + letter)))
            {
                double.TryParse(par.AsString(), out double value);
                length += value;
            }

            parLength.Set(length.ToString("0.00"));
        }
    }
}
