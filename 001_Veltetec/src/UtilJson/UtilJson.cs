/*
 * Plain data classes for Newtonsoft.Json, in which each class maps the keys of one JSON object to
 * properties of the same name. Arrays become lists and child objects become nested classes. Root
 * ties a controls array to a formats array, and each format item embeds a Resolutions object.
 * Work_vmwificfg groups two arrays of Wi-Fi settings under ap1 and ap2, and the remaining classes
 * are flat. Except in enTagItem, every value is held as a string, including numeric-looking ones
 * such as min, max or channel, so the code that reads them must parse them.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace UtilJson
{
    public class ControlsItem
    {
        public string name          { get; set; }
        public string id            { get; set; }
        public string type          { get; set; }
        public string min           { get; set; }
        public string max           { get; set; }
        public string step          { get; set; }
        public string defaultVal    { get; set; }
        public string value         { get; set; }
        public string dest          { get; set; }
        public string flags         { get; set; }
        public string groupVal      { get; set; }
    }

    /// <summary>
    /// The JSON object uses the digit keys "0" to "9", which are not valid C# identifiers. Each
    /// JsonProperty maps one of those keys to a ResN property, so a key outside that range has no
    /// property to receive it.
    /// </summary>
    public class Resolutions
    {
        [JsonProperty("0")]
        public string Res0 { get; set; }
        [JsonProperty("1")]
        public string Res1 { get; set; }
        [JsonProperty("2")]
        public string Res2 { get; set; }
        [JsonProperty("3")]
        public string Res3 { get; set; }
        [JsonProperty("4")]
        public string Res4 { get; set; }
        [JsonProperty("5")]
        public string Res5 { get; set; }
        [JsonProperty("6")]
        public string Res6 { get; set; }
        [JsonProperty("7")]
        public string Res7 { get; set; }
        [JsonProperty("8")]
        public string Res8 { get; set; }
        [JsonProperty("9")]
        public string Res9 { get; set; }
    }

    public class enTag
    {
        /// <summary>
        /// Filled from a JSON array whose key is enTagItem1.
        /// </summary>
        public List<enTagItem> enTagItem1 { get; set; }
    }

    public class enTagItem
    {
        /// <summary>
        /// These four members are integers, unlike the string members elsewhere, so the JSON must
        /// supply values that convert to int.
        /// </summary>
        public int idx  { get; set; }
        public int rgb  { get; set; }
        public int x    { get; set; }
        public int y    { get; set; }
    }

    public class FormatsItem
    {
        public string id                { get; set; }
        public string name              { get; set; }
        public string compressed        { get; set; }
        public string emulated          { get; set; }
        public string current           { get; set; }
        public Resolutions resolutions  { get; set; }
        public string currentResolution { get; set; }
        public string currentFps        { get; set; }
    }

    public class Root
    {
        public List<ControlsItem> controls  { get; set; }
        public List<FormatsItem> formats    { get; set; }
    }

    public class vmwificfg_
    {
        public string ssid      { get; set; }
        public string off       { get; set; }
        public string key       { get; set; }
        public string chlcfg    { get; set; }
        public string channel   { get; set; }
        public string power     { get; set; }
        public string hidden    { get; set; }
        public string country   { get; set; }
        public string dfs       { get; set; }
        public string maxsta    { get; set; }
        public string clients   { get; set; }
    }

    public class Work_vmwificfg
    {
        /// <summary>
        /// The settings for each access point arrive as a list rather than a single object.
        /// </summary>
        public List<vmwificfg_> ap1 { get; set; }
        public List<vmwificfg_> ap2 { get; set; }
    }

    public class WifiAPCmode_SSIDandPassword
    {
        public string apc           { get; set; }
        public string enable        { get; set; }
        public string authmode      { get; set; }
        public string encryptype    { get; set; }
        public string key           { get; set; }
    }

    public class WifiModeSystemInfo
    {
        public string firmware_ver  { get; set; }
        public string ap            { get; set; }
        public string ssid          { get; set; }
        public string channel       { get; set; }
    }
}
