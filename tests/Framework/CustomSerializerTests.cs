/*
 * Round-trips game records through CustomSerializer's string form. The untyped read must give back
 * the concrete record type with the same Guid and fields, and a Vector3 kept in a parameter record
 * must survive.
 */
namespace Tests.Framework
{
	using System;
	using elbeRo.Serialization;
	using elbeRo.StateMachine.Parameters;
	using GarneNia.Player;
	using UnityEngine;
	using Xunit;

	public sealed class CustomSerializerTests : GameTest
	{
		[Fact]
		public void RecordComesBackAsItsOwnTypeWithItsGuid()
		{
			SpecialOfferRecord record = new SpecialOfferRecord("offer.gems", new DateTime(2030, 1, 2, 3, 4, 5, DateTimeKind.Local)) { IsPurchased = true };

			string text = CustomSerializer.SerializeToString(record);
			// The untyped overload has to restore the concrete type from the text alone, or IsType
			// fails the test.
			SpecialOfferRecord copy = Assert.IsType<SpecialOfferRecord>(CustomSerializer.DeserializeFromString(text));

			Assert.Equal(record.Guid, copy.Guid);
			Assert.Equal("offer.gems", copy.Key);
			Assert.True(copy.IsPurchased);
			Assert.Equal(record.Expires, copy.Expires);
		}

		[Fact]
		public void EngineValueInAnObjectMemberRoundTrips()
		{
			LightweightParameterRecord record = new LightweightParameterRecord { name = "position", type = ParameterType.Vector3 };
			// AsVec3 must read this vector back after the round trip.
			record.SetVec3(new Vector3(1f, 2f, 3f));

			LightweightParameterRecord copy = CustomSerializer.DeserializeFromString<LightweightParameterRecord>(CustomSerializer.SerializeToString(record));

			Assert.Equal("position", copy.name);
			Assert.Equal(new Vector3(1f, 2f, 3f), copy.AsVec3());
		}
	}
}
