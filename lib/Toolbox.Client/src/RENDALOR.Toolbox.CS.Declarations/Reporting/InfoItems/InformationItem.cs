using System;
using System.Collections.Generic;
using System.Linq;
using Toolbox.General.Objects;
using Toolbox.General.Reporting;

namespace RENDALOR.Toolbox.CS.Declarations.Reporting.InfoItems
{
    /// <summary>
    /// An information item of a report: a block of content (a table, a text, a chart) that a report section shows.
    /// </summary>
    [Serializable]
    public abstract class InformationItem : IInformationItem
    {
        protected InformationItem(string domain, string caption, InformationIcon iconType, bool isUserCreated)
        {
            Id = Guid.NewGuid();
            Domain = domain;
            Caption = caption;
            IconType = iconType;
            IsUserCreated = isUserCreated;
        }

        public Guid Id { get; set; }

        public InformationIcon IconType { get; }

        public string Domain { get; set; }

        public string Caption { get; set; }

        public bool IsUserCreated { get; }

        public InformationAggregation Aggregation => InformationAggregation.UseAll;

        /// <summary>
        /// Gets the name of the part of the server that renders the item.
        /// </summary>
        public string ReportProcessor => GetType().Name;

        /// <summary>
        /// The toolbox objects the item is made with.
        /// </summary>
        public virtual IEnumerable<IToolboxObjectId> GetRequiredObjects() => Enumerable.Empty<IToolboxObjectId>();

        public IInformationItem DeepClone() => (IInformationItem)MemberwiseClone();

        public virtual void UpdateFrom(IInformationItem other)
        {
            Domain = other.Domain;
            Caption = other.Caption;
        }

        public bool Equals(IInformationItem other) => other != null && other.Id == Id;

        public override bool Equals(object obj) => Equals(obj as IInformationItem);

        public override int GetHashCode() => Id.GetHashCode();
    }
}
