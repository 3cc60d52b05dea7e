/*
 * Helpers that write the QC_ shared parameters on rebar elements. SetDefaulValueParameter resets
 * these values on new bars. CopyParameterDimension runs on modification: it clears the QC_Dim text
 * values through CleanValuesParameter and then copies the shape's built-in dimensions into them as
 * meters or degrees. RegisterTiggerParameterDO finds the site-bend parameter so the updater also
 * reacts when that parameter changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;

using LibraryRevit;

namespace Updaters_Rebar
{
    public class RebarUpdaterUtils
    {
        /// <summary>
        /// Resets every shared integer parameter whose name contains "QC_". The color parameter
        /// keeps its value, the multiply parameter becomes 1 and all others become 0; after that
        /// the sheet text parameter is blanked. Null elements, containers, area reinforcement and
        /// shape elements are left untouched.
        /// </summary>
        public static void SetDefaulValueParameter(Document doc, Element r)
        {
            if (r == null)
            {
                return;
            }

            if (r is Autodesk.Revit.DB.Structure.RebarContainer)
            {
                return;
            }

            if (r is Autodesk.Revit.DB.Structure.AreaReinforcement)
            {
                return;
            }

            if (r is Autodesk.Revit.DB.Structure.RebarShape)
            {
                return;
            }


            // The chained filters keep only shared, integer-stored parameters with QC_ in their
            // names, so text QC_ parameters such as the dimensions are not changed here.
            var parameters = r.GetOrderedParameters()
                .Where(x => x.IsShared)
                .Where(x=>x.StorageType == StorageType.Integer)
                .Where(x=>x.Definition.Name.Contains("QC_"))
                .ToList();

            foreach (var par in parameters)
            {
                // Color is excluded so any existing color value survives the reset.
                if (par.GUID== SharedParametersGuid.Color)
                {
                    continue;
                }

                if (par.GUID == SharedParametersGuid.Multiply)
                {
                    par.Set(1);
                    continue;
                }

                par.Set(0);
            }

            // A bar without the sheet parameter keeps the integer resets above and only skips this
            // step.
            Parameter parSheet = r.get_Parameter(SharedParametersGuid.Sheet);
            if (parSheet == null)
            {
                return;
            }

            parSheet.Set(string.Empty);


        }

        /// <summary>
        /// Empties every parameter whose name contains "QC_Dim" and tells the caller whether to go
        /// on copying dimensions. It returns true only when the site-bend flag is not 1. When the
        /// flag is 1, QC_DimA receives the bend detail leg length in meters, the shape text becomes
        /// "10", and false is returned. False is also returned when that leg length parameter is
        /// missing, and then the dimensions stay blank.
        /// </summary>
        public static bool CleanValuesParameter(Element r, List<Parameter> listParameters, Parameter parEditShape, Parameter parDobladoObra)
        { 
            List<Parameter> listParametersShare = listParameters.Where(x => x.IsShared).ToList();
            // The null-conditional sets below make these lookups optional: a bar lacking either
            // parameter just skips that write.
            Parameter parDimA = listParametersShare.Where(x => x.GUID == SharedParametersGuid.DimA).FirstOrDefault();
            Parameter parShape = listParametersShare.Where(x => x.GUID == SharedParametersGuid.Shape).FirstOrDefault();


            foreach (var par in listParameters)
            {
                
                // The match uses the name, not the GUID, so every parameter whose name contains
                // QC_Dim is blanked.
                if (!par.Definition.Name.Contains("QC_Dim"))
                {
                    continue;
                }

                par.Set(string.Empty);
            }
            
            
            if (parDobladoObra.AsInteger()==1)
            {
                Parameter parDim = r.get_Parameter(BuiltInParameter.REBAR_SHAPE_BEND_DETAIL_LEG_LENGTH);
                if (parDim == null)
                {
                    return false;
                }

                double dimA = UnitsUti.ConvertirDoubleMeters(parDim.AsDouble());

                
                parDimA?.Set(dimA.ToString());
                parShape?.Set("10");

                return false;
            }

            return true;
        }

        /// <summary>
        /// Copies a bar's built-in shape dimensions into the QC_ text parameters. It stops early
        /// for containers and shape elements, when the shape-edit or site-bend parameter is
        /// missing, or when shape edit is 1. Otherwise it clears the QC_Dim values and, unless the
        /// bar is bent on site, fills them from the shape's parameters.
        /// </summary>
        public static void CopyParameterDimension(Document doc, Element r)
        {
            
            if (r is Autodesk.Revit.DB.Structure.RebarContainer)
            {
                return;
            }

            if (r is Autodesk.Revit.DB.Structure.RebarShape)
            {
                return;
            }

            List<Parameter> listParameters = r.GetOrderedParameters().ToList();
            List<Parameter> listParametersShare = listParameters.Where(x => x.IsShared).ToList();

            Parameter parEditShape = listParametersShare.Where(x => x.GUID == SharedParametersGuid.ShapeEdit).FirstOrDefault();
            Parameter parDobladoObra = listParametersShare.Where(x => x.GUID == SharedParametersGuid.BendSite).FirstOrDefault();


            // Both flags are required; if either is missing, nothing is written, not even the
            // clearing.
            if (parEditShape==null||parDobladoObra==null)
            {
                return;
            }
            
            // A value of 1 leaves the existing QC values as they are, so they are not overwritten.
            if (parEditShape.AsInteger()==1)
            {
                return;
            }

            // A false result means the site-bend branch has already written its own values, or
            // could not, so the copy below must not overwrite them.
            if (!CleanValuesParameter(r, listParameters, parEditShape, parDobladoObra))
            {
                return;
            }

            if (parDobladoObra.AsInteger()==1)
            {
                return;
            }

            
            // Where two parameters share a name, the first one in order is the one written.
            Dictionary<string, Parameter> _dicParameter = listParameters.GroupBy(x => x.Definition.Name).ToDictionary(x => x.Key, x => x.First());

            // Each parameter has its own try block, so a failed copy shows a dialog naming that
            // parameter and the loop moves on to the next one.
            foreach (var par in listParameters)
            {
                try
                {

                    // The shape parameter's value is taken to be the id of the shape element.
                    if (par.Id.Value == (long)BuiltInParameter.REBAR_SHAPE)
                    {
                        // The first two characters of the shape element's name become the shape
                        // text; a name shorter than two characters throws and is reported by the
                        // catch.
                        Element element = doc.GetElement(par.AsElementId());

                        Parameter valShape = r.get_Parameter(SharedParametersGuid.Shape);
                        valShape.Set(element.Name.Substring(0, 2));
                        continue;
                    }


                    // Parameters are matched by display name. A to I, RD and RE are written as
                    // lengths in meters, and Alfa, Beta and Gamma are written as angles in
                    // degrees.
                    switch (par.Definition.Name)
                    {
                        case "A":
                            double A = UnitsUti.ConvertirDoubleMeters(par.AsDouble());
                            // If the QC_DimA key is missing, a KeyNotFoundException is thrown, and
                            // the catch reports it as a failed copy of parameter A; the same
                            // applies to each case below.
                            _dicParameter["QC_DimA"].Set(A.ToString("0.00"));
                            break;
                        case "B":
                            double B = UnitsUti.ConvertirDoubleMeters(par.AsDouble());
                            _dicParameter["QC_DimB"].Set(B.ToString("0.00"));
                            break;
                        case "C":
                            double C = UnitsUti.ConvertirDoubleMeters(par.AsDouble());
                            _dicParameter["QC_DimC"].Set(C.ToString("0.00"));
                            break;
                        case "D":
                            double D = UnitsUti.ConvertirDoubleMeters(par.AsDouble());
                            _dicParameter["QC_DimD"].Set(D.ToString("0.00"));
                            break;
                        case "E":
                            double E = UnitsUti.ConvertirDoubleMeters(par.AsDouble());
                            _dicParameter["QC_DimE"].Set(E.ToString("0.00"));
                            break;
                        case "F":
                            double F = UnitsUti.ConvertirDoubleMeters(par.AsDouble());
                            _dicParameter["QC_DimF"].Set(F.ToString("0.00"));
                            break;
                        case "G":
                            double G = UnitsUti.ConvertirDoubleMeters(par.AsDouble());
                            _dicParameter["QC_DimG"].Set(G.ToString("0.00"));
                            break;
                        case "H":
                            double H = UnitsUti.ConvertirDoubleMeters(par.AsDouble());
                            _dicParameter["QC_DimH"].Set(H.ToString("0.00"));
                            break;
                        case "I":
                            double I = UnitsUti.ConvertirDoubleMeters(par.AsDouble());
                            _dicParameter["QC_DimI"].Set(I.ToString("0.00"));
                            break;
                        case "Alfa":
                            // Angles are stored internally in radians. For example, 1.5708
                            // converts to about 90.0002, rounds to 90, and is written as "90.00".
                            double Alfa = UnitUtils.ConvertFromInternalUnits(par.AsDouble(), UnitTypeId.Degrees);
                            Alfa = Math.Round(Alfa, 2);
                            _dicParameter["QC_DimAlfa"].Set(Alfa.ToString("0.00"));
                            break;
                        case "Beta":
                            double Beta = UnitUtils.ConvertFromInternalUnits(par.AsDouble(), UnitTypeId.Degrees);
                            Beta = Math.Round(Beta, 2);
                            _dicParameter["QC_DimBeta"].Set(Beta.ToString("0.00"));
                            break;
                        case "Gamma":
                            double Gamma = UnitUtils.ConvertFromInternalUnits(par.AsDouble(), UnitTypeId.Degrees);
                            Gamma = Math.Round(Gamma, 2);
                            _dicParameter["QC_DimGamma"].Set(Gamma.ToString("0.00"));
                            break;
                        case "RD":
                            // RD and RE are passed a precision of 3 and written with three
                            // decimals, unlike the two decimals used for the other lengths.
                            double RD = UnitsUti.ConvertirDoubleMeters(par.AsDouble(),3);
                            _dicParameter["QC_DimRD"].Set(RD.ToString("0.000"));
                            break;
                        case "RE":
                            double RE = UnitsUti.ConvertirDoubleMeters(par.AsDouble(), 3);
                            _dicParameter["QC_DimRE"].Set(RE.ToString("0.000"));
                            break;

                        default:
                            break;
                    }
                }
                catch (Exception)
                {

                    // Only the parameter name is shown, not the exception details; the loop then
                    // continues with the next parameter.
                    TaskDialog.Show("Soluciones Estructurales", "Se ha producido un error al copiar el parametro " + par.Definition.Name);
                }

            }
        }

        /// <summary>
        /// Takes the site-bend parameter from a rebar of the document for the modify handler, and adds
        /// the updater's trigger for its changes. A document without such a bar registers nothing.
        /// </summary>
        public static void RegisterTiggerParameterDO(Document doc, FailureDefinitionId failId, AddInId addInId)
        {
            // The parameter from the first bar that has it becomes both the static trigger key
            // read by RebarModifyExecute and the trigger added here; the return stops the search
            // after that bar.
            foreach (Element rebar in new FilteredElementCollector(doc).OfClass(typeof(Rebar)))
            {
                Parameter parDobladoObra = rebar.get_Parameter(SharedParametersGuid.BendSite);
                if (parDobladoObra == null)
                {
                    continue;
                }

                RebarUpdater._parDobladoObra = parDobladoObra;
                // A new RebarUpdater is created only to get its id; because the GUID is fixed,
                // that id matches the updater already registered.
                UpdaterRegistry.AddTrigger(
                    new RebarUpdater(addInId).GetUpdaterId(),
                    new ElementCategoryFilter(BuiltInCategory.OST_Rebar),
                    Element.GetChangeTypeParameter(parDobladoObra));
                return;
            }
        }


    }
}
