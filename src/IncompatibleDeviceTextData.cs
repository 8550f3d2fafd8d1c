using System;

/// <summary>
/// Serializable lets serializers that check for this attribute save and load these public fields.
/// </summary>
[Serializable]
public class IncompatibleDeviceTextData
{
    public string _Locale;
    public string _InsufficientMemoryText;
    public string _LessThan1GBText;
    public string _InsufficientStorageText;
}
