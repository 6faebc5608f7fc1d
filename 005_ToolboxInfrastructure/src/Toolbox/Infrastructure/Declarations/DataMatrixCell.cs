using System;
using System.Collections.Generic;
using System.Linq;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Interfaces;
using Toolbox.General.EndpointTree;
using ToolboxObjectStorable = Toolbox.Client.Declarations.ToolboxUiState;

namespace Toolbox.Infrastructure.Declarations
{
    public class DataMatrixCell : ToolboxObjectStorable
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

        public override string ToString()
        {
            string chem = $"ChemicalID: {Chemical.Id}";

            if (ResultProducer == null)
            {
                return "Result producer: {null}" + System.Environment.NewLine + chem;
            }
                
            string producer = "Caption: " + ResultProducer.Caption;
            string producerId = $"ProducerId: {ResultProducer.Id}";
            return $"{producer}\r\n{producerId}\r\n{chem}";
        }

        public override bool ProducerAggregateData => AggregatedData;

        /// <summary>
        /// A cell of the data matrix: the list's row of the producer, for the chemical (none for a row or header cell)
        /// </summary>
        public DataMatrixCell(bool aggregatedData, IDocument document, IChemicalList list, IResultProducer resultProducer,
            IEnumerable<IResultProducer> producers, IChemical chemical = null)
            : base(document, list, resultProducer, chemical)
        {
            AggregatedData = aggregatedData;
            Producers = producers?.ToList() ?? new List<IResultProducer>();
        }

        /// <summary>
        /// The producers of the rows the cell stands for
        /// </summary>
        public IReadOnlyList<IResultProducer> Producers { get; } = new List<IResultProducer>();

        public DataMatrixCell(DataMatrixCell other) : base((IUiState)other)
        {
            AggregatedData = other.AggregatedData;
            DataSource = other.DataSource;
        }
    }
}
