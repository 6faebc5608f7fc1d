/*
 * Serializable enum telling whether a client is WebAPI, Desktop or Other.
 */
using System;
namespace Toolbox.General.System { 
    [Serializable()]
    public enum ClientSource
    {
        WebAPI,
        Desktop,
        Other
    }
}
