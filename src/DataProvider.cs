/*
 * Builds the item catalogs for six categories as dictionaries keyed by the same string as each
 * item's id, counting from "1" up to the category's size. Every item gets the Default currency and
 * a price of 0. The last constructor argument is false for keys "1" and "2" and true for every
 * other key. Nothing is cached, so each call allocates a new dictionary and new items, and a
 * caller can change them without affecting later calls.
 */
using System.Collections.Generic;
using UnityEngine;

public static class DataProvider
{
    #region Flavors
    /// <summary>
    /// Returns seven flavor items, "1" to "7". Dictionary.Add throws an ArgumentException on a
    /// repeated key, so a copied line with an unchanged key fails at run time rather than replacing
    /// the earlier entry.
    /// </summary>
    public static Dictionary<string, BaseItem> Get_FlavorsData()
    {
        Dictionary<string, BaseItem> dataDict = new Dictionary<string, BaseItem>();

        // The first argument and the dictionary key must stay equal, as the key is the only way to
        // find an item again.
        dataDict.Add("1", new BaseItem("1", "flavors", BaseItem.CurrencyType.Default, 0f, false));
        dataDict.Add("2", new BaseItem("2", "flavors", BaseItem.CurrencyType.Default, 0f, false));
        // From here on the last argument is true; in this catalog 5 of the 7 entries have it.
        dataDict.Add("3", new BaseItem("3", "flavors", BaseItem.CurrencyType.Default, 0f, true));
        dataDict.Add("4", new BaseItem("4", "flavors", BaseItem.CurrencyType.Default, 0f, true));
        dataDict.Add("5", new BaseItem("5", "flavors", BaseItem.CurrencyType.Default, 0f, true));
        dataDict.Add("6", new BaseItem("6", "flavors", BaseItem.CurrencyType.Default, 0f, true));
        dataDict.Add("7", new BaseItem("7", "flavors", BaseItem.CurrencyType.Default, 0f, true));

        return dataDict;
    }
    #endregion

    #region Icings
    /// <summary>
    /// Returns thirteen icing items, "1" to "13", each tagged with the category string "icings".
    /// </summary>
    public static Dictionary<string, BaseItem> Get_IcingsData()
    {
        Dictionary<string, BaseItem> dataDict = new Dictionary<string, BaseItem>();

        dataDict.Add("1", new BaseItem("1", "icings", BaseItem.CurrencyType.Default, 0f, false));
        dataDict.Add("2", new BaseItem("2", "icings", BaseItem.CurrencyType.Default, 0f, false));
        dataDict.Add("3", new BaseItem("3", "icings", BaseItem.CurrencyType.Default, 0f, true));
        dataDict.Add("4", new BaseItem("4", "icings", BaseItem.CurrencyType.Default, 0f, true));
        dataDict.Add("5", new BaseItem("5", "icings", BaseItem.CurrencyType.Default, 0f, true));
        dataDict.Add("6", new BaseItem("6", "icings", BaseItem.CurrencyType.Default, 0f, true));
        dataDict.Add("7", new BaseItem("7", "icings", BaseItem.CurrencyType.Default, 0f, true));
        dataDict.Add("8", new BaseItem("8", "icings", BaseItem.CurrencyType.Default, 0f, true));
        dataDict.Add("9", new BaseItem("9", "icings", BaseItem.CurrencyType.Default, 0f, true));
        dataDict.Add("10", new BaseItem("10", "icings", BaseItem.CurrencyType.Default, 0f, true));
        dataDict.Add("11", new BaseItem("11", "icings", BaseItem.CurrencyType.Default, 0f, true));
        dataDict.Add("12", new BaseItem("12", "icings", BaseItem.CurrencyType.Default, 0f, true));
        dataDict.Add("13", new BaseItem("13", "icings", BaseItem.CurrencyType.Default, 0f, true));

        return dataDict;
    }
    #endregion

    #region Straws
    /// <summary>
    /// Returns seven straw items, "1" to "7", tagged "straws".
    /// </summary>
    public static Dictionary<string, BaseItem> Get_StrawsData()
    {
        Dictionary<string, BaseItem> dataDict = new Dictionary<string, BaseItem>();

        dataDict.Add("1", new BaseItem("1", "straws", BaseItem.CurrencyType.Default, 0f, false));
        dataDict.Add("2", new BaseItem("2", "straws", BaseItem.CurrencyType.Default, 0f, false));
        dataDict.Add("3", new BaseItem("3", "straws", BaseItem.CurrencyType.Default, 0f, true));
        dataDict.Add("4", new BaseItem("4", "straws", BaseItem.CurrencyType.Default, 0f, true));
        dataDict.Add("5", new BaseItem("5", "straws", BaseItem.CurrencyType.Default, 0f, true));
        dataDict.Add("6", new BaseItem("6", "straws", BaseItem.CurrencyType.Default, 0f, true));
        dataDict.Add("7", new BaseItem("7", "straws", BaseItem.CurrencyType.Default, 0f, true));

        return dataDict;
    }
    #endregion

    #region Lollies
    /// <summary>
    /// Returns eight lolly items, "1" to "8", tagged "lollies".
    /// </summary>
    public static Dictionary<string, BaseItem> Get_LolliesData()
    {
        Dictionary<string, BaseItem> dataDict = new Dictionary<string, BaseItem>();

        dataDict.Add("1", new BaseItem("1", "lollies", BaseItem.CurrencyType.Default, 0f, false));
        dataDict.Add("2", new BaseItem("2", "lollies", BaseItem.CurrencyType.Default, 0f, false));
        dataDict.Add("3", new BaseItem("3", "lollies", BaseItem.CurrencyType.Default, 0f, true));
        dataDict.Add("4", new BaseItem("4", "lollies", BaseItem.CurrencyType.Default, 0f, true));
        dataDict.Add("5", new BaseItem("5", "lollies", BaseItem.CurrencyType.Default, 0f, true));
        dataDict.Add("6", new BaseItem("6", "lollies", BaseItem.CurrencyType.Default, 0f, true));
        dataDict.Add("7", new BaseItem("7", "lollies", BaseItem.CurrencyType.Default, 0f, true));
        dataDict.Add("8", new BaseItem("8", "lollies", BaseItem.CurrencyType.Default, 0f, true));

        return dataDict;
    }
    #endregion

    #region Sprinkles
    /// <summary>
    /// Returns nine sprinkle items, "1" to "9", tagged "sprinkles".
    /// </summary>
    public static Dictionary<string, BaseItem> Get_SprinklesData()
    {
        Dictionary<string, BaseItem> dataDict = new Dictionary<string, BaseItem>();

        dataDict.Add("1", new BaseItem("1", "sprinkles", BaseItem.CurrencyType.Default, 0f, false));
        dataDict.Add("2", new BaseItem("2", "sprinkles", BaseItem.CurrencyType.Default, 0f, false));
        dataDict.Add("3", new BaseItem("3", "sprinkles", BaseItem.CurrencyType.Default, 0f, true));
        dataDict.Add("4", new BaseItem("4", "sprinkles", BaseItem.CurrencyType.Default, 0f, true));
        dataDict.Add("5", new BaseItem("5", "sprinkles", BaseItem.CurrencyType.Default, 0f, true));
        dataDict.Add("6", new BaseItem("6", "sprinkles", BaseItem.CurrencyType.Default, 0f, true));
        dataDict.Add("7", new BaseItem("7", "sprinkles", BaseItem.CurrencyType.Default, 0f, true));
        dataDict.Add("8", new BaseItem("8", "sprinkles", BaseItem.CurrencyType.Default, 0f, true));
        dataDict.Add("9", new BaseItem("9", "sprinkles", BaseItem.CurrencyType.Default, 0f, true));

        return dataDict;
    }
    #endregion

    #region Strips
    /// <summary>
    /// Returns ten strip items, "1" to "10", tagged "strips". The keys are strings, so an ordinal
    /// string sort puts "10" before "2"; code that needs numeric order must parse them.
    /// </summary>
    public static Dictionary<string, BaseItem> Get_StripsData()
    {
        Dictionary<string, BaseItem> dataDict = new Dictionary<string, BaseItem>();

        dataDict.Add("1", new BaseItem("1", "strips", BaseItem.CurrencyType.Default, 0f, false));
        dataDict.Add("2", new BaseItem("2", "strips", BaseItem.CurrencyType.Default, 0f, false));
        dataDict.Add("3", new BaseItem("3", "strips", BaseItem.CurrencyType.Default, 0f, true));
        dataDict.Add("4", new BaseItem("4", "strips", BaseItem.CurrencyType.Default, 0f, true));
        dataDict.Add("5", new BaseItem("5", "strips", BaseItem.CurrencyType.Default, 0f, true));
        dataDict.Add("6", new BaseItem("6", "strips", BaseItem.CurrencyType.Default, 0f, true));
        dataDict.Add("7", new BaseItem("7", "strips", BaseItem.CurrencyType.Default, 0f, true));
        dataDict.Add("8", new BaseItem("8", "strips", BaseItem.CurrencyType.Default, 0f, true));
        dataDict.Add("9", new BaseItem("9", "strips", BaseItem.CurrencyType.Default, 0f, true));
        dataDict.Add("10", new BaseItem("10", "strips", BaseItem.CurrencyType.Default, 0f, true));

        return dataDict;
    }
    #endregion
}
