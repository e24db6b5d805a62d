namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters
{
    /// <summary>
    /// An action run on the server, as the client knows it.
    /// </summary>
    public interface IServerActionInfo
    {
        /// <summary>
        /// Id of the action; later actions have higher ids.
        /// </summary>
        long ActionId { get; }

        bool Finished { get; }
    }
}
