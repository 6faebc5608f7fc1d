namespace Toolbox.Client.Declarations
{
    /// <summary>
    /// The counts of a data matrix row for a list.
    /// </summary>
    public class NodeStatistic
    {
        public NodeStatistic(int chemicalsWithValue)
        {
            ChemicalsWithValue = chemicalsWithValue;
        }

        public int ChemicalsWithValue { get; }
    }
}
