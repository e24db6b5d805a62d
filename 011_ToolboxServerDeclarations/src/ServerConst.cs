namespace RENDALOR.Toolbox.Server.Declarations
{
    using System;

    /// <summary>
    /// Fixed action GUIDs. They are static readonly because a Guid cannot be a C# const, and each
    /// literal must stay unchanged to keep identifying its action.
    /// </summary>
    public static class ServerConst
    {
        #region Action GUIDs

        /// <summary>
        /// GUID of the action <code>GatherDataAction</code>.
        /// </summary>
        public static readonly Guid GatherDataGuid = new Guid("3A7604BD-B9AE-4174-9E54-652862A2ABAF");

        /// <summary>
        /// GUID of the action <code>GapFillingAction</code>.
        /// </summary>
        public static readonly Guid GapFillingGuid = new Guid("943242DD-940D-43CF-8CA9-A86CA179576A");

        /// <summary>
        /// GUID of the action <code>QSARAction</code>.
        /// </summary>
        public static readonly Guid QsarGuid = new Guid("D134ACE3-68DD-49DE-870B-8C8AFF4CE71F");

        #endregion Action GUIDs
    }
}
