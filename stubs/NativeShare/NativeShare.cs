// Stand-in for the NativeShare plugin's NativeShare: there is no share sheet; the share is
// written to the console and its file kept in Stub_SharedFiles.
using System.Collections.Generic;
using UnityEngine;

public class NativeShare
{
    public static readonly List<string> Stub_SharedFiles = new List<string>();

    public static void Share(string a_subject, string a_text, string a_filePath, string a_url, string a_mimeType, bool a_chooser)
    {
        Stub_SharedFiles.Add(a_filePath);
        Debug.Log("[NativeShare] " + a_subject + ": " + a_text + " file=" + a_filePath + " url=" + a_url + " type=" + a_mimeType);
    }
}
