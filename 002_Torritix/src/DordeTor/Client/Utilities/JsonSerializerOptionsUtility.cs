/*
 * Holds a fixed set of preconfigured JsonSerializerOptions, each created once and returned by a
 * matching parameterless accessor. Each call to an accessor hands back the same shared instance,
 * so every caller shares those settings. System.Text.Json locks an options instance after its
 * first use, so changing a returned instance after that point throws InvalidOperationException.
 */
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Unicode;

namespace Torritix.DordeTor.Client.Utilities;

public static class JsonSerializerOptionsUtility
{
    private static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions()
    {
        WriteIndented = true,
        Encoder = JavaScriptEncoder.Create(UnicodeRanges.All)
    };

    private static readonly JsonSerializerOptions jsonPropertyOptions = new JsonSerializerOptions()
    {
        PropertyNameCaseInsensitive = true
    };

    /// <summary>
    /// Properties whose value is null are left out of the written JSON.
    /// </summary>
    private static readonly JsonSerializerOptions jsonNullOptions = new JsonSerializerOptions()
    {
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
        WriteIndented = true
    };

    private static readonly JsonSerializerOptions jsonConverterOptions = new JsonSerializerOptions()
    {
        Converters = { new JsonStringEnumConverter() }
    };

    /// <summary>
    /// Accepts a trailing comma after the last item in objects and arrays when reading.
    /// </summary>
    private static readonly JsonSerializerOptions jsonCommasOptions = new JsonSerializerOptions()
    {
        AllowTrailingCommas = true
    };

    /// <summary>
    /// Relaxed escaping leaves characters such as &lt;, &gt; and &amp; unescaped in the output.
    /// </summary>
    private static readonly JsonSerializerOptions jsonEncoderOptions = new JsonSerializerOptions()
    {
        Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
    };

    private static readonly JsonSerializerOptions jsonLoadedEncoderOptions = new JsonSerializerOptions()
    {
        Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        WriteIndented = true
    };

    /// <summary>
    /// No naming policy and integer values allowed: enums are written as their member names, and
    /// plain numbers are still accepted on read.
    /// </summary>
    private static readonly JsonSerializerOptions jsonOverLoadedConverterOptions = new JsonSerializerOptions()
    {
        Converters = { new JsonStringEnumConverter(null, true) }
    };

    private static readonly JsonSerializerOptions jsonWriteOptions = new JsonSerializerOptions()
    {
        WriteIndented = true
    };

    /// <summary>
    /// Produces compact single-line output.
    /// </summary>
    private static readonly JsonSerializerOptions jsonFalseWriteOptions = new JsonSerializerOptions()
    {
        WriteIndented = false
    };

    /// <summary>
    /// Case-insensitive property matching combined with enums handled as their names.
    /// </summary>
    private static readonly JsonSerializerOptions jsonConverters = new JsonSerializerOptions()
    {
        PropertyNameCaseInsensitive = true,
        Converters = { new JsonStringEnumConverter() }
    };

    /// <summary>
    /// Case-insensitive matching plus the number-to-string converter, so a string property fed 42
    /// receives "42".
    /// </summary>
    private static readonly JsonSerializerOptions jsonNumberToStringConverters = new JsonSerializerOptions()
    {
        PropertyNameCaseInsensitive = true,
        Converters = { new AutoNumberToStringConverter() }
    };

    public static JsonSerializerOptions JsonSerializeConverters() => jsonConverters;

    public static JsonSerializerOptions JsonSerializeLoadedEncoderOptions() => jsonLoadedEncoderOptions;

    public static JsonSerializerOptions JsonSerializeWriteOptions() => jsonWriteOptions;

    public static JsonSerializerOptions JsonSerializeFalseWriteOptions() => jsonFalseWriteOptions;

    public static JsonSerializerOptions JsonSerializeOverLoadedConverterOptions() => jsonOverLoadedConverterOptions;

    public static JsonSerializerOptions JsonSerializeEncoderOptions() => jsonEncoderOptions;

    public static JsonSerializerOptions JsonSerializeCommasOptions() => jsonCommasOptions;

    public static JsonSerializerOptions JsonSerializeConverterOptions() => jsonConverterOptions;

    public static JsonSerializerOptions JsonSerializeOptions() => jsonOptions;

    public static JsonSerializerOptions JsonPropertySerializeOptions() => jsonPropertyOptions;

    public static JsonSerializerOptions JsonPropertyNull() => jsonNullOptions;

    public static JsonSerializerOptions JsonNumberToStringConverters() => jsonNumberToStringConverters;
}
