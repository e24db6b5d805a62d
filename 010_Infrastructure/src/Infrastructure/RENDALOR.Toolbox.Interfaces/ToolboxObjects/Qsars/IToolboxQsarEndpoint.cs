namespace RENDALOR.Toolbox.Interfaces.ToolboxObjects.Qsars
{
    public interface IToolboxQsarEndpoint
    {
        string Name { get; }

        string Units { get; }

        string Scale { get; }

        /// <summary>
        /// False if model needs an hydrogen/metal OH-(R-COOH)/metal RO-(R-C-OH)/metal OR-(R-CO-C-H)
        /// </summary>
        string Species { get; }

        string ExperimentalProtocol { get; }

        string Comments { get; }

        string DataQuality { get; }
    }
}
