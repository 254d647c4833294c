/*
 * Thin static wrappers over LitJson's JsonMapper that convert objects to JSON text and back.
 */
using UnityEngine;

using LitJson;

public class JsonHandler
{
    public static string ObjectToJson(object p_obj)
    {
        return JsonMapper.ToJson(p_obj);
    }

    public static T JsonToObject<T>(string p_strJson)
    {

        return JsonMapper.ToObject<T>(p_strJson);
    }
}
