/*
 * Defines four field attributes on Unity's PropertyAttribute that carry inspector metadata. The
 * metadata is either a label with an asset type or a lowercase file extension, or a label with
 * display names and their int or string values. Each attribute receives all its data through its
 * constructor. It exposes that data through properties whose setters are private, so the values
 * are fixed once the attribute is applied to a field.
 */
using UnityEngine;
using System;
public class AssetToFilePathAttribute : PropertyAttribute
{
    string _Lable;
    public string Lable
    {
        get { return _Lable; }
        private set { _Lable = value; }
    }

    string _AssetExt;
    public string AssetExt
    {
        get { return _AssetExt; }
        private set { _AssetExt = value; }
    }

    string _Tooltips;
    public string Tooltips
    {
        get { return _Tooltips; }
        private set { _Tooltips = value; }
    }

    Type _AssetType;
	public Type AssetType
    {
        get { return _AssetType; }
        private set { _AssetType = value; }
    }

    /// <summary>
    /// This form sets AssetType and leaves AssetExt null, so a reader of the attribute has to check
    /// which of the two was filled.
    /// </summary>
    public AssetToFilePathAttribute(string lable, string tooltips, Type assetType)
    {
        Lable = lable;
        Tooltips = tooltips;
        AssetType = assetType;
    }

    /// <summary>
    /// The extension is lowercased, so ".GO" and ".go" are stored the same. AssetType stays null. A
    /// null assetExt throws from ToLower, while the empty string passed by the Action event fields
    /// stays empty.
    /// </summary>
    public AssetToFilePathAttribute(string lable, string tooltips, string assetExt)
    {
        Lable = lable;
        Tooltips = tooltips;
        AssetExt = assetExt.ToLower();
    }
}

public class IntPopupAttribute: PropertyAttribute
{
    /// <summary>
    /// DisplayedOptions and OptionValues are stored as given, with no length check. Callers keep
    /// them parallel by index, as in Equip.Layer, where "-5" pairs with -5.
    /// </summary>
    public IntPopupAttribute(string label, string[] displayedOptions, int[] optionValues)
    {
        Lable = label;
        DisplayedOptions = displayedOptions;
        OptionValues = optionValues;
    }

    string _Lable;
	public string Lable
	{
		get { return _Lable; }
        private set { _Lable = value; }
	}

    string[] _DisplayedOptions;
    public string[] DisplayedOptions
    {
        get { return _DisplayedOptions; }
        private set { _DisplayedOptions = value; }
    }

    int[] _OptionValues;
    public int[] OptionValues
    {
        get { return _OptionValues; }
        private set { _OptionValues = value; }
    }
}

public class MaskFieldAttribute : PropertyAttribute
{
    /// <summary>
    /// Unlike the popup attributes, this takes no values array, only the names.
    /// </summary>
    public MaskFieldAttribute(string label, string[] displayedOptions)
    {
        Lable = label;
        DisplayedOptions = displayedOptions;
    }

    /// <summary>
    /// Lable
    /// </summary>
    string _Lable;
    public string Lable
    {
        get { return _Lable; }
        private set { _Lable = value; }
    }

    /// <summary>
    /// DisplayedOptions
    /// </summary>
    string[] _DisplayedOptions;
    public string[] DisplayedOptions
    {
        get { return _DisplayedOptions; }
        private set { _DisplayedOptions = value; }
    }
}

public class StringPopupAttribute : PropertyAttribute
{
    /// <summary>
    /// String counterpart of IntPopupAttribute. Names and string values are kept parallel by the
    /// caller, and their lengths are not checked.
    /// </summary>
    public StringPopupAttribute(string label, string[] displayedOptions, string[] optionValues)
    {
        Lable = label;
        DisplayedOptions = displayedOptions;
        OptionValues = optionValues;
    }

    /// <summary>
    /// Lable
    /// </summary>
    string _Lable;
    public string Lable
    {
        get { return _Lable; }
        private set { _Lable = value; }
    }

    /// <summary>
    /// DisplayedOptions
    /// </summary>
    string[] _DisplayedOptions;
    public string[] DisplayedOptions
    {
        get { return _DisplayedOptions; }
        private set { _DisplayedOptions = value; }
    }

    string[] _OptionValues;
    public string[] OptionValues
    {
        get { return _OptionValues; }
        private set { _OptionValues = value; }
    }
}
