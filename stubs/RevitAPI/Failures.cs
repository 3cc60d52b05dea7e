// Stand-in for Revit's API (Autodesk.Revit.DB): failure definitions and posted failure messages.
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public enum FailureSeverity { Warning, Error }

    public class FailureDefinitionId
    {
        public FailureDefinitionId(Guid guid) { Guid = guid; }
        public Guid Guid { get; }
        public override bool Equals(object obj) => obj is FailureDefinitionId other && other.Guid == Guid;
        public override int GetHashCode() => Guid.GetHashCode();
    }

    public class FailureDefinition
    {
        internal static readonly Dictionary<FailureDefinitionId, FailureDefinition> Definitions = new Dictionary<FailureDefinitionId, FailureDefinition>();

        internal readonly string messageString;

        private FailureDefinition(string messageString) { this.messageString = messageString; }

        /// <summary>
        /// The severity argument is ignored in this stub, unlike Revit, where the definition keeps
        /// it and reports it through GetSeverity.
        /// </summary>
        public static FailureDefinition CreateFailureDefinition(FailureDefinitionId id, FailureSeverity severity, string messageString)
        {
            var definition = new FailureDefinition(messageString);
            Definitions.Add(id, definition);
            return definition;
        }
    }

    public class FailureMessage
    {
        private readonly FailureDefinitionId id;
        private ICollection<ElementId> failingElements = new List<ElementId>();

        public FailureMessage(FailureDefinitionId id) { this.id = id; }

        public FailureDefinitionId GetFailureDefinitionId() => id;
        public ICollection<ElementId> GetFailingElements() => failingElements;
        public string GetDescriptionText() => FailureDefinition.Definitions[id].messageString;

        public FailureMessage SetFailingElements(ICollection<ElementId> idsToMark)
        {
            failingElements = new List<ElementId>(idsToMark);
            return this;
        }
    }

    public class FailureMessageKey { }
}
