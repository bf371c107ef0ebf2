/*
 * Internal contract that registers a test device ID and sets a URL prefix.
 */
using UnityEngine;
namespace AudienceNetwork
{
    internal interface IAdSettingsBridge
    {
        void addTestDevice(string deviceID);
        void setUrlPrefix(string urlPrefix);
    }
}
