/*
 * Builds a plain-text block of app and device details, meant to sit below a user's message. A
 * static dictionary is filled once from Unity's Application and SystemInfo. Get prints each entry
 * as a "Key : value" line, after blank lines and a separator. An asynchronous advertising-ID
 * request may later overwrite its entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class DeviceInfo
{
    //This strings are used to display the gathered information for the device
    static string m_spacing = "\n\n\n\n\n";
    static string m_hLine = "______________________________________________________________________";
    static string m_politeRequest = "******  Please write messages above this section  ******";

    //this is the information collected from the device
    static Dictionary<string, object> m_info = new Dictionary<string, object>()
    {
        {"version",Application.version},
        {"model", SystemInfo.deviceModel},
        {"OS",SystemInfo.operatingSystem},        
        {"Memory",SystemInfo.systemMemorySize.ToString()},
        {"Proccesors Count",SystemInfo.processorCount.ToString()},
        {"User Reference",RequestADID()},
        {"System Language",Application.systemLanguage }        
    };
  
    /// <summary>
    /// Collects data on the current runtime and returns a string
    /// </summary>
    public static string Get()
    {
        var infoString = m_spacing + m_spacing + m_hLine + "\n" + m_politeRequest + "\n\n";
        foreach (KeyValuePair<string,object> pair in m_info)
        {
            var key = pair.Key.ToLower();
            // Keeps only the first letter capitalized, so "OS" prints as "Os" and "User Reference"
            // as "User reference".
            key = key[0].ToString().ToUpper() + key.Substring(1, key.Length - 1);
            infoString += string.Format(key + " : {0}", pair.Value)+ "\n";

        }
        return infoString;
    }
    static string RequestADID()
    {
        string adid="not available";
        if (Application.RequestAdvertisingIdentifierAsync(
                    delegate (string advertisingId, bool trackingEnabled, string errorMsg) {
                        adid = advertisingId;
                        // The request is made while m_info's initializer is still running, so the
                        // field can be null here. A callback that arrives later replaces the "not
                        // available" value in the dictionary.
                        if (m_info != null) m_info["User Reference"] = advertisingId;
                    }))
        {
            return adid;
        }
        else
        {
            return adid;
        }       
    }
}
