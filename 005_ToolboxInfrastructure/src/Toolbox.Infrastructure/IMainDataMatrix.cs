/*
 * The main data matrix view: its selected cell and a replaceable data source.
 */
namespace Toolbox.Infrastructure
{
    public interface IMainDataMatrix
    {
        Declarations.DataMatrixCell SelectedCell { get; }

        IDataMatrixSource DataSource { get; set; }
    }
}
