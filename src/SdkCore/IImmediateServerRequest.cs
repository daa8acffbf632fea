/*
 * A server request described as data: its URL, its HTTP verb, headers as string pairs and a body
 * as a name-to-object map, each map produced by a Serialise call.
 */
using System.Collections.Generic;

namespace SdkCore
{
	public interface IImmediateServerRequest
	{
		string Url { get; }
		HttpRequestMethod HttpRequestMethod { get; }
		IDictionary<string,string> SerialiseHeaders ();
		IDictionary<string,object> SerialiseBody ();
	}
}
