/*
 * Checks the three command-availability classes against every ViewType. Each must answer false
 * when no document is active, and true exactly for the view types listed beside it in the case
 * table. Each check gets a fresh UIApplication whose active document Host.NewDocument builds
 * around one view type.
 */
using System;
using System.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Example;
using Xunit;

namespace Updaters_Rebar.Tests
{
    public class AvailabilityTests
    {
        [Fact]
        public void EachClassAnswersForItsOwnViewTypesAndFalseWithNoDocument()
        {
            var cases = new (IExternalCommandAvailability availability, ViewType[] views)[]
            {
                (new AvailabilityModelView(), new[] { ViewType.ThreeD, ViewType.Section, ViewType.FloorPlan, ViewType.EngineeringPlan, ViewType.Detail }),
                (new AvailabilitySchedule(), new[] { ViewType.Schedule }),
                (new AvailabilityViewSheet(), new[] { ViewType.DrawingSheet }),
            };
            foreach (var item in cases)
            {
                // ActiveUIDocument is left null here, so this checks the no-document answer.
                Assert.False(item.availability.IsCommandAvailable(new UIApplication(new Application()), new CategorySet()));
                foreach (ViewType viewType in Enum.GetValues(typeof(ViewType)))
                {
                    var ui = new UIApplication(new Application()) { ActiveUIDocument = new UIDocument(Host.NewDocument(viewType)) };
                    Assert.Equal(item.views.Contains(viewType), item.availability.IsCommandAvailable(ui, new CategorySet()));
                }
            }
        }
    }
}
