namespace Toolbox.General.Server
{   
    /// <summary>
    /// A structure that hold minimal information for a value to be presented or identified
    /// </summary>
    public interface IDataPoint 
    {
        /// <summary>
        /// The value itself; DataType tells which kind it holds.
        /// </summary>
        Data.IData Data { get; }

        Data.DataType DataType { get; }

        /// <summary>
        /// Endpoint designation describing what the value is.
        /// </summary>
        EndpointTree.IDesignation MetaData { get; }
    }
}
