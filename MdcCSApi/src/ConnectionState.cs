namespace MdcCSApi
{
    /// <summary>
    /// Mdc.net connection state
    /// Use in ConnectionChanged event
    /// </summary>
    public enum ConnectionState
    {
        /// <summary>
        /// Connecting to Mdc.net
        /// </summary>
        Connecting = 1,

        /// <summary>
        /// Connect fail,You must to reconnect
        /// </summary>
        ConnectFail = 2,

        /// <summary>
        /// Connected to Mdc.net
        /// </summary>
        Connected = 3,

        /// <summary>
        /// Logging on Mdc.net by user id/password/UUID
        /// </summary>
        Logoning = 4,

        /// <summary>
        /// Logon Mdc.net complete
        /// </summary>
        LogonOK = 5,

        /// <summary>
        /// Loading Mdc resource
        /// </summary>
        LoadResource = 6,

        /// <summary>
        /// Load Mdc resource complete
        /// </summary>
        Complete = 20,

        /// <summary>
        /// Failed Base
        /// </summary>
        Fail_Base = 30,

        /// <summary>
        /// Logon fail, ex:Password is error
        /// </summary>
        LogonFail = Fail_Base,

        /// <summary>
        /// Load Mdc Resource fail
        /// </summary>
        ResourceFail,

        /// <summary>
        /// User close connect
        /// </summary>
        UserClose,

        /// <summary>
        /// Same UUID is login
        /// </summary>
        KickOut,
    }
}
