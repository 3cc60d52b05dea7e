namespace Updaters_Rebar
{
    internal class CommonAssemblyInfo
    {
        private static string number = "2.0.0.0";
        public static string Number { get => number; set => number = value; }
    }
}
