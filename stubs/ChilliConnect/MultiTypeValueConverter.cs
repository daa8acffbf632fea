// Stand-in of the ChilliConnect BaaS server: how its file holds the SDK's values.
using System;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using SdkCore;
using SdkCore.MiniJSON;

namespace ChilliConnect
{
	/// <summary>
	/// Writes a MultiTypeValue as the JSON value it stands for and reads it back.
	/// </summary>
	internal sealed class MultiTypeValueConverter : JsonConverter<MultiTypeValue>
	{
		public override MultiTypeValue Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
		{
			using (JsonDocument document = JsonDocument.ParseValue(ref reader))
			{
				return ChilliConnectServer.ToValue(Json.Deserialize(document.RootElement.GetRawText()));
			}
		}

		public override void Write(Utf8JsonWriter writer, MultiTypeValue value, JsonSerializerOptions options)
		{
			object content = value.IsDictionary() ? value.AsDictionary().ToDictionary(pair => pair.Key, pair => pair.Value)
				: value.IsList() ? value.AsList().ToList() : value.Content;
			JsonSerializer.Serialize(writer, content, options);
		}
	}
}
