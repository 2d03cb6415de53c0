/*
 * Supplies the server base URL. IP.txt in StreamingAssets is read once, on first use of the class,
 * and UrlPathFun returns its last line, or null if the file has no lines.
 */
using UnityEngine;
using System.IO;

public class MyClassIP
{
    public static string VR_NAME = "VR_VSTS";
    private static string[] strsUrl = File.ReadAllLines(Application.streamingAssetsPath + "/IP.txt");

    public static string UrlPathFun()
    {
        string baseURL = null;
        foreach (string item in strsUrl)
        {
            baseURL = item;
        }
        return baseURL;
    }
}
