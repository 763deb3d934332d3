/*
 * Makes string targets accept JSON of any shape by turning the current value into text: numbers
 * become their digits or raw JSON text, strings pass through, and other values are parsed as a
 * subtree and returned as text. On write, each value goes out as a JSON string built from its
 * ToString().
 */
using System;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Torritix.DordeTor.Client.Utilities;

public class AutoNumberToStringConverter : JsonConverter<object>
{
    /// <summary>
    /// Only string targets match, so once registered in an options instance this converter applies
    /// to string members and leaves other types to the default handling.
    /// </summary>
    public override bool CanConvert(Type typeToConvert)
    {
        return typeof(string) == typeToConvert;
    }

    public override object Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        if (reader.TokenType == JsonTokenType.Number)
        {
            // Whole numbers go through Int64, so 42 becomes "42". Values that do not fit, such as
            // 1.5, keep their JSON text as written.
            if (!reader.TryGetInt64(out long l))
            {
                return System.Text.Encoding.UTF8.GetString(reader.ValueSpan.ToArray());
            }
            return l.ToString();
        }
        if (reader.TokenType == JsonTokenType.String)
        {
            return reader.GetString();
        }
        // Any other token, such as an object or array, is read in full by ParseValue, which moves
        // the reader past the whole value, so the serializer continues at the next token.
        using (JsonDocument document = JsonDocument.ParseValue(ref reader))
        {
            JsonElement rootElement = document.RootElement;
            rootElement = rootElement.Clone();
            return rootElement.ToString();
        }
    }


    public override void Write(Utf8JsonWriter writer, object value, JsonSerializerOptions options)
    {
        // Every value is written as a JSON string, so 42 goes out as "42".
        writer.WriteStringValue(value.ToString());
    }
}
