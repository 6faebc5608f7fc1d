/*
 * Asks the selected cell's result producer for results on the cell's chemical and aggregated data.
 * It then keeps only the data-point results that report themselves as predictions, in their
 * original order.
 */
using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.CS.Declarations.Tools;

namespace Toolbox.Infrastructure.Tools
{
    public static class DataMatrixTools
    {
        public static List<ToolboxDataPointResult> GetPredictionsFromSelectedCell(Infrastructure.Declarations.DataMatrixCell selectedCell)
        {
            var results = selectedCell.ResultProducer.GetResults(selectedCell.Chemical, selectedCell.AggregatedData);

            var predictions = new List<ToolboxDataPointResult>();
            // A null result set gives an empty list rather than null.
            if (results == null)
                return predictions;

            foreach (var result in results)
            {
                // Results of any other type, and data points that are not predictions, are
                // skipped.
                if (result is ToolboxDataPointResult dp && dp.IsPredictionResult())
                {
                    predictions.Add(dp);
                }
            }

            return predictions;
        }
    }
}
