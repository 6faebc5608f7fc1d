/*
 * Holds a column recognition result in three read-only arrays: unrecognized column indexes,
 * suggestions and recognized names, each stored exactly as passed to the constructor.
 */
namespace Toolbox.Infrastructure
{
    public class Differences
    {
        public int[] UnrecognizedColumns { get; private set; }
        public string[] Suggestions { get; private set; }
        public string[] Recognized { get; private set; }

        public Differences(int[] unrecognizedColumns, string[] suggestions, string[] recognized)
        {
            UnrecognizedColumns = unrecognizedColumns;
            Suggestions = suggestions;
            Recognized = recognized;
        }
    }
}
