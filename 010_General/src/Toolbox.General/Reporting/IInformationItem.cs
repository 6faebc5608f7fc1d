/*
 * Report information item contract: a settable id, domain and caption, icon and aggregation kinds,
 * a report processor name and a user-created flag. Items can be deep cloned, updated in place from
 * another item, compared, and asked for the toolbox objects they require.
 */
using System;
using System.Collections.Generic;
using Toolbox.General.Objects;

namespace Toolbox.General.Reporting
{
    public interface IInformationItem : IEquatable<IInformationItem>
    {
        Guid Id { get; set; }
        IInformationItem DeepClone();
        void UpdateFrom(IInformationItem other);
        InformationIcon IconType { get; }
        string Domain { get; set; }
        string Caption { get; set; }
        bool IsUserCreated { get; }
        InformationAggregation Aggregation { get; }
        string ReportProcessor { get; }
        IEnumerable<IToolboxObjectId> GetRequiredObjects();
    }
}
