/*
 * Fetches table data as a MemoryStream or as text for GenericTable.Load, from the table asset
 * bundle or from Resources. On a missing asset each method logs an error and returns an empty
 * stream or string instead of throwing.
 */
using System.IO;
using UnityEngine;
using Peldevio;
using EntityLibrary;

public class TableLoader
{
    public static MemoryStream GetTableMemoryStream( string Filename)
    {
        // The as cast yields null both when the asset is absent and when it is not a TextAsset,
        // and both cases take the error path.
        TextAsset textAsset = AssetBundleManager.GetInstance().GetTableAssetBundleLoader().GetObject(Filename) as TextAsset;
        if (textAsset == null)
        {
            Debug.LogError("load " + Filename + " table fail!");
            return new MemoryStream();
        }

        return new MemoryStream(textAsset.bytes);
    }

    public static MemoryStream GetTableMemoryStreamByResourcesLoad(string Filename)
    {
        TextAsset textAsset = Resources.Load(Filename) as TextAsset;
        if (textAsset != null)
            return new MemoryStream(textAsset.bytes);

        Debug.LogError("TableLoader.GetTableMemoryStreamByResourcesLoad fail, filename = " + Filename);
        return new MemoryStream();
    }

    public static MemoryStream GetTableMemoryStreamFromDisk(string Filename)
    {
        // Always logs an error and returns an empty stream; it never reads the disk.
        Debug.LogError("TableLoader.GetTableMemoryStreamFromDisk only available in editor!");
        return new MemoryStream();
    }

    public static string GetTableString(string Filename)
    {
        TextAsset textAsset = AssetBundleManager.GetInstance().GetTableAssetBundleLoader().GetObject(Filename) as TextAsset;
        if (textAsset == null)
        {
            Debug.LogError("load " + Filename + " table fail!");
            return string.Empty;
        }

        return textAsset.text;
    }
}
