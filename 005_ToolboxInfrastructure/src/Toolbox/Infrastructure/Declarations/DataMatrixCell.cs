/*
 * Describes one cell of the data matrix as a UI state. The base state holds the document, list,
 * result producer and chemical. This class adds whether the producer aggregates data, an optional
 * data source, and the producers selected together with the cell's row. Row-header cells are built
 * with a null chemical, and the copy constructor carries all three added members over.
 */
using System;
using System.Collections.Generic;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Interfaces;
using Toolbox.General.EndpointTree;

namespace Toolbox.Infrastructure.Declarations
{
    public class DataMatrixCell : ToolboxUiState
    {
        public readonly bool AggregatedData;
        private IDataMatrixSource _dataSource;
        /// <summary>
        /// as this interface is implemented by every result producer aggregating information, do not use
        /// for categorization or profiling or profile pertinence evaluations 
        /// </summary>
        public IDataMatrixSource DataSource
        {
            get
            {
                return _dataSource;
            }
            set
            {
                _dataSource = value;
            }
        }

        /// <summary>
        /// Builds a description on several lines, and a null chemical gives an empty id. For
        /// example, caption A with Id 3 and chemical 5 gives "Caption: A", "ProducerId: 3" and
        /// "ChemicalID: 5" on three lines, while a null producer gives only two lines.
        /// </summary>
        public override string ToString()
        {
            string chem = $"ChemicalID: {Chemical?.Id}";

            if (ResultProducer == null)
            {
                return "Result producer: {null}" + System.Environment.NewLine + chem;
            }
                
            string producer = "Caption: " + ResultProducer.Caption;
            string producerId = $"ProducerId: {ResultProducer.Id}";
            return $"{producer}\r\n{producerId}\r\n{chem}";
        }

        /// <summary>
        /// Reports the readonly flag fixed at construction, so it cannot change for this cell.
        /// </summary>
        public override bool ProducerAggregateData => AggregatedData;

        /// <summary>
        /// Assigns the other cell's data source and selected-producers list by reference, so both
        /// cells share the same instances.
        /// </summary>
        public DataMatrixCell(DataMatrixCell other) : base(other)
        {
            AggregatedData = other.AggregatedData;
            DataSource = other.DataSource;
            SelectedProducers = other.SelectedProducers;
        }

        /// <summary>
        /// A cell of a row header (no chemical).
        /// </summary>
        public DataMatrixCell(bool aggregatedData, IDocument document, IChemicalList list, IResultProducer resultProducer,
            IReadOnlyList<IResultProducer> selectedProducers)
            : this(aggregatedData, document, list, resultProducer, null, selectedProducers)
        {
        }

        public DataMatrixCell(bool aggregatedData, IDocument document, IChemicalList list, IResultProducer resultProducer,
            IChemical chemical, IReadOnlyList<IResultProducer> selectedProducers)
            : base(document, list, resultProducer, chemical)
        {
            // DataSource is not set by these constructors and stays null until assigned.
            AggregatedData = aggregatedData;
            // A null selection becomes an empty list, so consumers can enumerate SelectedProducers
            // without a null check.
            SelectedProducers = selectedProducers ?? new List<IResultProducer>();
        }

        /// <summary>
        /// The rows selected in the data matrix with the cell's row.
        /// </summary>
        public IReadOnlyList<IResultProducer> SelectedProducers { get; }
    }
}
