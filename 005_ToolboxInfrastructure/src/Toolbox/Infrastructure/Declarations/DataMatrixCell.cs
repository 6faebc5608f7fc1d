using System;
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

        public DataMatrixCell(DataMatrixCell other) : base((IUiState)other)
        {
            AggregatedData = other.AggregatedData;
            DataSource = other.DataSource;
        }
    }
}
