/*
 * Wraps Newtonsoft.Json so that a failed conversion logs an error instead of throwing to the
 * caller.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;

public class JsonHelper
{
    public JsonHelper()
    {
    }

    /// <summary>
    /// 序列化
    /// 取得 Wrote Text ：result = JsonHelper.SserializeObject<TestData>(data);
    /// </summary>
    public static String SserializeObject<T>(T obj) where T : new()
    {
        try
        {
            return JsonConvert.SerializeObject(obj);
        }
        catch (Exception ex)
        {
            Debug.LogError("JsonSerializeObject fail + " + ex.Message);
            // When serialization throws, callers receive string.Empty instead of an exception.
            return string.Empty;
        }
    }

    /// <summary>
    /// 反序列化
    /// </summary>
    public static T DeserializeObject<T>(string Text) where T : new()
    {
        T reqObject0;

        try
        {
            reqObject0 = JsonConvert.DeserializeObject<T>(Text);
        }
        catch (Exception ex)
        {
            Debug.LogError("JsonDeserializeObject fail + " + ex.Message + "\n" + Text);

            // On a parse error, a reference type T yields a new instance from the parameterless
            // constructor that the new() constraint requires. Request classes therefore read
            // m_Result.Result without meeting null after a parse failure. A value type T yields
            // default(T).
            reqObject0 = (null == default(T)) ? Activator.CreateInstance<T>() : default(T);
        }

        return reqObject0;
    }
}
