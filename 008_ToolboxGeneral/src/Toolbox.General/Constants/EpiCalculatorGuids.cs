namespace Toolbox.General
{
    /// <summary>
    /// Identities of the EPI Suite calculators (<see cref="ToolboxConsts.EpiCalculatorConsts"/>).
    /// </summary>
    public class EpiCalculatorGuids
    {
    }
}
