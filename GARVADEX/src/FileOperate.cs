/*
 * Creates each directory along a path one level at a time, splitting on either slash and rejoining
 * with '/'. For "a/b/c" it creates "a/b" and then "a/b/c"; the first segment only serves as the
 * starting prefix.
 */
using System.IO;
using UnityEngine;

public class FileOperate
{
    public static void PathCengJi(string path)
    {
        string[] strPathArray = path.Split('/', '\\');

        string strTotal = strPathArray[0];

        Debug.Log(strPathArray.Length);

        for (int i = 1; i < strPathArray.Length; i++)
        {
            strTotal = strTotal + "/" + strPathArray[i];
            CreateFolder(strTotal);
        }
    }

    private static void CreateFolder(string path)
    {
        Debug.Log(path);
        if (Directory.Exists(path) == false)
        {
            Directory.CreateDirectory(path);
        }
    }


}
