// Stand-in of Prime31's JSON helper (not Prime31's code): writes an object's public fields as JSON.
namespace Prime31
{
	using System.Text.Json;

	public static class Json
	{
		private static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };

		public static string encode(object obj)
		{
			return JsonSerializer.Serialize(obj, obj.GetType(), Json.Options);
		}
	}
}
