/*
 * Serializable record pairing a file name with its CRC text, both empty by default.
 */
using System;

[Serializable]
public class CRCRecord
{
    public string Filename = string.Empty;
    public string CRC = string.Empty;
}
