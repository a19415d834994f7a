/*
 * Contract for collecting user attributes, one setter for each, from network reachability and age
 * to timestamps, app version and custom key-value pairs, and for reading them back as a summary
 * string.
 */
using UnityEngine;

namespace IxvoVia.Adverts.Interface
{
    public interface ISegmentationData
    {
        /// <summary>
        /// The list of custom keys is optional and defaults to null.
        /// </summary>
        string GetUserSummary(string[] a_customSegmentationValueKeys = null);

        void SetUserConnectionType(NetworkReachability a_networkType);

        void SetUserAge(int a_age);

        /// <summary>
        /// Longitude comes before latitude.
        /// </summary>
        void SetUserLocation(double a_longitude, double a_latitude);

        void SetUserInterests(string[] a_interests);

        void SetUserIapActivity(bool a_userHasPurchased);

        void SetUserIapAmount(float a_totalAmount);

        void SetUserSessionCount(int a_numberOfSessions);

        void SetUserAccountCreationTimestamp(long a_createdOn);

        void SetUserLastSessionTimestamp(long a_lastSession);

        void SetUserDevice(string a_device);

        void SetUserAppVersion(string a_appVersion);

        void SetCustomUserSegmentationValue(string a_keyName, string a_value);
    }
}
