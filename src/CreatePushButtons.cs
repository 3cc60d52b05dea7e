/*
 * Builds the ribbon button definition for the add-in. It loads the icon and tooltip images from
 * embedded resources, points the button at the AppMain class in the running assembly, and attaches
 * a help link. It can also bind an availability class that decides when the button is enabled.
 */
using Autodesk.Revit.UI;
using System.Drawing;
using System.Reflection;

using LibraryRevit;

namespace Updaters_Rebar
{
    public class CreatePushButtons
    {
       public static PushButtonData PushButton(string AvailabilityClassName)
       {
            Image imgOperac = Updaters_Rebar.Properties.Resources.Icon;
            System.Windows.Media.ImageSource img = ImageUti.GetImageSource(imgOperac);
            var imgIconToolTip = Updaters_Rebar.Properties.Resources.QuaviriaToolTip;
            var imgToolTip = ImageUti.GetImageSource(imgIconToolTip);

            // The command class is looked up by its full type name inside this assembly's file, so
            // the string must match that class exactly.
            PushButtonData _pushButtonData = new PushButtonData(
                "Button",
                "Button",
                Assembly.GetExecutingAssembly().Location,
                "Updaters_Rebar.AppMain")
            {
                Image = img,
                LargeImage = img,
                ToolTip = "Descripcion corta",
                ToolTipImage = imgToolTip,
                LongDescription = "Descripcion larga"
            };

            _pushButtonData.SetContextualHelp(new ContextualHelp(
                ContextualHelpType.Url,
                "https://www.soluciones.example"));

            // An empty name leaves Revit's default availability in place; a name such as
            // "Updaters_Rebar.AvailabilitySchedule" ties the button to that class's check.
            if (AvailabilityClassName != string.Empty)
            {
                _pushButtonData.AvailabilityClassName = AvailabilityClassName;
            }

            return _pushButtonData;
       }
    }
}
