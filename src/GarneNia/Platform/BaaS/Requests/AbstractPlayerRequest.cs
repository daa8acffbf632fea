/*
 * Base for requests that act on a player, keeping the player given at construction for subclasses
 * to use.
 */
using GarneNia.Player;
using UnityEngine.Networking;

namespace GarneNia.Platform.BaaS.Requests
{
	public abstract class AbstractPlayerRequest : AbstractRequest 
	{
		protected IPlayer Player { get; private set; }

		public AbstractPlayerRequest(IPlayer player)
        {
            this.Player = player;
        }
	}
}
