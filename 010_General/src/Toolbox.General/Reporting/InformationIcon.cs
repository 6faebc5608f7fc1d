/*
 * Icon kind for an information item, from text through chart types to Other.
 */
namespace Toolbox.General.Reporting
{
    public enum InformationIcon { Text, ChemDepict, Picture, Table, BarChart, PieChart, LineChart, Other }
}
