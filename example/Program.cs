/*
 * Runs the add-in end to end. It parses the two dimensions, starts the add-in from
 * Updaters_Rebar.addin beside the executable, and builds a document with one plain bar and one
 * frozen bar that both records list, then announces the document as opened. Each later step goes
 * through Host.Edit, so its commit reaches the add-in's updaters, and Print shows a bar's QC_
 * fields and any failures posted since the previous print. Finally it creates the button's
 * availability and command classes by name, and runs the command only if the availability check
 * passes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;

namespace Example
{
    /// <summary>
    /// Starts the add-in as Revit would, opens a document, adds, edits and deletes bars, presses the
    /// button, and prints what the add-in wrote. Usage: Example.exe A B (the bar's dimensions, in meters).
    /// </summary>
    public static class Program
    {
        private static Document doc;
        /// <summary>
        /// failuresShown counts the PostedFailures already printed, so each Print shows only the
        /// new ones.
        /// </summary>
        private static int failuresShown;

        public static void Main(string[] args)
        {
            // Both arguments are required and are parsed with the invariant culture, so "1.5"
            // means one and a half whatever the machine's locale.
            double a = double.Parse(args[0], CultureInfo.InvariantCulture);
            double b = double.Parse(args[1], CultureInfo.InvariantCulture);
            string manifest = Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location), "Updaters_Rebar.addin");
            UIControlledApplication application = Host.Start(manifest, out Assembly addIn);

            doc = Host.NewDocument();
            Rebar bar = Host.AddBar(doc, a, b);
            // This setup runs outside any transaction, so the frozen flag and the records reach no
            // updater; the locked bar is placed in the lock list and mapped to sheet 900.
            Rebar locked = Host.AddBar(doc, a, b);
            locked.LookupParameter("QC_Frozen").Set(1);
            Host.AddRecords(doc, new List<ElementId> { locked.Id }, new Dictionary<ElementId, ElementId> { { locked.Id, new ElementId(900) } });
            application.ControlledApplication.OpenDocument(doc);

            Rebar added = null;
            Host.Edit(doc, () => added = Host.AddBar(doc, a, b));
            Print("Bar added", added);

            // Copies B's stored value, in feet, into C, so the edit sets a dimension to a value
            // the bar already has.
            Host.Edit(doc, () => bar.LookupParameter("C").Set(bar.LookupParameter("B").AsDouble()));
            Print("Dimension C set to B", bar);

            Host.Edit(doc, () => bar.LookupParameter("QC_BendSite").Set(1));
            Print("Site-bend flag on", bar);

            Host.Edit(doc, () => doc.Delete(locked.Id));
            // The deleted bar is no longer in the document, so no bar is printed; only failures
            // posted by the commit show.
            Print("Locked bar deleted", null);

            // The button's classes, as CreatePushButtons names them.
            var uiApplication = new UIApplication(new Application()) { ActiveUIDocument = new UIDocument(doc) };
            var availability = (IExternalCommandAvailability)addIn.CreateInstance("Updaters_Rebar.AvailabilityModelView");
            // The check uses the active view set in Host.NewDocument; the command runs only when
            // it returns true.
            bool available = availability.IsCommandAvailable(uiApplication, new CategorySet());
            Console.WriteLine("Button available in the " + doc.ActiveView.ViewType + " view: " + available);
            if (available)
            {
                string message = string.Empty;
                var command = (IExternalCommand)addIn.CreateInstance("Updaters_Rebar.AppMain");
                Console.WriteLine("Button pressed: " + command.Execute(new ExternalCommandData { Application = uiApplication }, ref message, new ElementSet()));
            }
        }

        private static void Print(string step, Element bar)
        {
            Console.WriteLine(step + (bar == null ? string.Empty : ": bar " + bar.Id + " " + Host.Fields(bar)));
            // Picks up from the last failure shown and runs to the current count, then leaves
            // failuresShown at that count for the next call.
            for (; failuresShown < doc.PostedFailures.Count; failuresShown++)
            {
                FailureMessage failure = doc.PostedFailures[failuresShown];
                Console.WriteLine("  Failure on " + string.Join(", ", failure.GetFailingElements()) + ": " + failure.GetDescriptionText());
            }
        }
    }
}
