/*
 * Converts an object's public instance properties into a name-to-text map, keeping only
 * value-typed properties and those whose type name starts with "String".
 */
using System;
using UnityEngine;
using System.Collections.Generic;
//反射对象（获取对象的属性并赋值）
using System.Reflection;
namespace Norsator.Msg
{
    public class PropertieUtility
    {
        /// <summary>
        /// 根据属性，获取数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <returns></returns>
        public static Dictionary<string, string> GetProperties<T>(T t)
        {
            Dictionary<string, string> tMap = new Dictionary<string, string>();

            // A null argument returns null rather than an empty map.
            if (t == null)
            {
                return null;
            }
            System.Reflection.PropertyInfo[] propertys = t.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
            // A type with no public instance properties also returns null, after logging, so
            // callers must handle null in both cases.
            if (propertys.Length <= 0)
            {
                Debug.Log(123);
                return null;
            }
            //遍历该对象的所有属性
            foreach (PropertyInfo pi in propertys)
            {
                string name = pi.Name;//属性名称
                // Each property is read before the type filter, and a null value becomes an empty
                // string through Convert.ToString.
                string value = Convert.ToString(pi.GetValue(t, null));

                //过滤掉引用类型
                if (pi.PropertyType.IsValueType || pi.PropertyType.Name.StartsWith("String"))
                {
                    tMap.Add(name, value);
                }
            }
            return tMap;
        }
    }
}
