/*
 * Parses JSON text holding an array into T[] with LitJson, then copies it into a new List<T>. The
 * file variant first reads the whole file as text.
 */
using System.Collections.Generic;
using System.IO;
using LitJson;

public static class JsonToObject
{
    public static List<T> JsonToObject_ByJsonFile<T>(string filePath) =>JsonToObject_ByJsonContent<T>(File.ReadAllText(filePath));

    public static List<T> JsonToObject_ByJsonContent<T>(string content)
    {
        T[] obj = JsonMapper.ToObject<T[]>(content);
        List<T> list = new List<T>();
        for (int i = 0; i < obj.Length; i++)
        {
            list.Add(obj[i]);
        }
        return list;
    }
}
