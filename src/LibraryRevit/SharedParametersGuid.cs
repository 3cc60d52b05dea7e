/*
 * Holds the fixed GUIDs by which the QC_ shared parameters are found with get_Parameter(Guid), so
 * a lookup depends on these values and not on parameter names; the example's Host maps the same
 * QC_ names to these fields.
 */
using System;

namespace LibraryRevit
{
    /// <summary>
    /// GUIDs of the shared parameters that carry the rebar check fields (the QC_ parameters).
    /// </summary>
    public class SharedParametersGuid
    {
        public static readonly Guid Color = new Guid("f7b4511a-cd11-4617-ab14-e441a1d6fecb");
        public static readonly Guid Multiply = new Guid("24a5da46-6427-4b3e-b3a0-5e32c8cd37de");
        public static readonly Guid Sheet = new Guid("42f1410a-2fe8-4858-a73d-a39c8f50a69f");
        /// <summary>
        /// Dimension A is the only QC_Dim field with a fixed GUID here; the other dimension fields
        /// are found by name.
        /// </summary>
        public static readonly Guid DimA = new Guid("467c457c-1132-4564-abec-cfc5f7e697c2");
        public static readonly Guid Shape = new Guid("f5b401fa-4136-4b82-84c5-504abeba8663");
        public static readonly Guid ShapeEdit = new Guid("ee2f2523-7ab0-4b96-9bed-218de78e98a0");
        public static readonly Guid BendSite = new Guid("c0b9ea74-cf2a-4ea0-a9b2-aedb1deb720a");
        public static readonly Guid Frozen = new Guid("d1eba070-e644-450d-a96a-529e4f5903e9");
        public static readonly Guid Length = new Guid("c456a70d-3f09-48c8-aa8a-ac6cd810d380");
    }
}
