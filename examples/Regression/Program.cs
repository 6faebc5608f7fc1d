// Fits y = b0 + b1*x1 + ... + bk*xk to the points of a file (one "y, x1, ..., xk" per line) with
// SimpleLinearRegression and prints the coefficients and a prediction with their 95% intervals.
// Usage: Regression <file> [x1 ... xk]
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using RENDALOR.Math.Regression.SimpleLinear;

// Parses every line into a y followed by its x values and checks that all rows share one count of
// at least one x. It then lays the x values out per predictor, fits with an intercept and prints
// each coefficient's 95% bounds, then predicts at any x values given after the file. Any exception
// ends as one error line and exit code 1.
const double confLevel = 0.95;
try
{
    if (args.Length == 0)
    {
        throw new ArgumentException("usage: Regression <file> [x1 ... xk]");
    }
    string[] lines = File.ReadAllLines(args[0]);
    // Each field is parsed with its file and 1-based line number for the error text; a blank line
    // splits into one empty field and fails there.
    double[][] rows = lines.Select((line, i) => line.Split(',').Select(field => Parse(field, $"{args[0]}:{i + 1}")).ToArray()).ToArray();
    // An empty file gives zero predictors, so the check below rejects it.
    int count = rows.Length, predictors = count == 0 ? 0 : rows[0].Length - 1;
    if (predictors < 1 || rows.Any(r => r.Length != predictors + 1))
    {
        throw new FormatException($"{args[0]}: every line needs y and the same number (at least one) of x values");
    }
    var y = rows.Select(r => r[0]).ToArray();
    // Indexed [predictor, point]: rows "3,1,2" and "5,2,4" give x[0,*] = {1, 2} and x[1,*] = {2,
    // 4}.
    var x = new double[predictors, count];
    for (int i = 0; i < count; i++)
    {
        for (int j = 0; j < predictors; j++)
        {
            x[j, i] = rows[i][j + 1];
        }
    }

    var regression = new SimpleLinearRegression { UsesModelIntercept = true };
    regression.Reset(y, x);
    regression.GetModelInterceptEstimate(confLevel, out double min, out double max);
    Console.WriteLine($"b0 = {regression.ModelInterceptValue():G6}  95% CI [{min:G6}, {max:G6}]");
    for (int j = 0; j < predictors; j++)
    {
        regression.GetModelParamEstimateForPredictor(j, confLevel, out min, out max);
        Console.WriteLine($"b{j + 1} = {regression.ModelParamValueForPredictor(j):G6}  95% CI [{min:G6}, {max:G6}]");
    }

    if (args.Length > 1)
    {
        double[] x0 = args.Skip(1).Select(a => Parse(a, "x value")).ToArray();
        if (x0.Length != predictors)
        {
            throw new ArgumentException($"{predictors} x value(s) needed for a prediction, {x0.Length} given");
        }
        regression.GetPredictionEstimate(x0, confLevel, out double y0, out min, out max);
        Console.WriteLine($"y({string.Join(", ", args.Skip(1))}) = {y0:G6}  95% prediction interval [{min:G6}, {max:G6}]");
    }
    return 0;
}
catch (Exception e)
{
    Console.Error.WriteLine($"error: {e.Message}");
    return 1;
}

static double Parse(string field, string where)
{
    // Float style allows surrounding spaces; IsFinite rejects NaN and Infinity, which TryParse
    // accepts.
    if (!double.TryParse(field, NumberStyles.Float, CultureInfo.InvariantCulture, out double value) || !double.IsFinite(value))
    {
        throw new FormatException($"{where}: \"{field.Trim()}\" is not a number");
    }
    return value;
}
