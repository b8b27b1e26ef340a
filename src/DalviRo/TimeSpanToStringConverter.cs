/*
 * System.Text.Json converter that reads and writes TimeSpan as a string in invariant culture, for
 * example "01:30:00" for ninety minutes.
 */
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DalviRo;

public class TimeSpanToStringConverter: JsonConverter<TimeSpan> {
    public override TimeSpan Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) {
        var timeSpanStr = reader.GetString();
        // A JSON null gives TimeSpan.Zero. Any other text that does not parse throws a
        // FormatException.
        return timeSpanStr == null ? TimeSpan.Zero : TimeSpan.Parse (timeSpanStr, CultureInfo.InvariantCulture);
    }

    public override void Write(Utf8JsonWriter writer, TimeSpan value, JsonSerializerOptions options) {
        // A null format uses the constant "c" form, so one day and two hours is written
        // "1.02:00:00".
        writer.WriteStringValue(value.ToString(null, CultureInfo.InvariantCulture));
    }
}
