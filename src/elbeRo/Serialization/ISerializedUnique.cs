/*
 * Anything persisted and identified by a Guid string.
 */
namespace elbeRo.Serialization
{
	public interface ISerializedUnique
	{
		string Guid
		{
			get;
		}
	}
}
