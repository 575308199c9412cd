/*
 * Editor-only helpers that let the user pick a show JSON file, then read it whole and deserialize
 * it into any requested type with Newtonsoft.Json.
 */
using System.IO;
using Newtonsoft.Json;
using UnityEditor;

/// <summary>
/// 全局工具类
/// </summary>
public static class GlobalTools
{
    /// <summary>
    /// 打开文件对话框，选择json文件
    /// </summary>
    public static string GetOpenJsonFliePath()
    {
        return EditorUtility.OpenFilePanel("选择演出文件", "", "json");
    }

    /// <summary>
    /// 读取json文件
    /// </summary>
    public static T LoadConfig<T>(string path)
    {
        // File.ReadAllText throws if the path is empty or the file is missing, so pass only a
        // chosen path.
        return JsonConvert.DeserializeObject<T>(File.ReadAllText(path));
    }
}
