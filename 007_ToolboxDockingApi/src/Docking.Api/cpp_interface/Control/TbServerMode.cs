namespace Toolbox.Declarations
{
    /// <summary>
    /// The mode the host toolbox runs in, as the plug-in sees it.
    /// </summary>
    public enum TbServerMode
    {
        Standalone,
        Server,
        Client
    }
}
