/*
 * Icon kinds for information items; implicit values 0–7 follow declaration order.
 */
namespace Toolbox.General.Reporting
{
    public enum InformationIcon
    {
        Text,
        ChemDepict,
        Picture,
        Table,
        BarChart,
        PieChart,
        LineChart,
        Other
    }
}
