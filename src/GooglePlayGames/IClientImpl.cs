/*
 * Internal hooks for the Play Games client: creating a platform configuration and a token client,
 * fetching player stats through a callback with a status code, and setting popup Gravity.
 * GetPlayerStats and SetGravityForPopups take a raw IntPtr API client.
 */
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames.BasicApi.Video;
using System;
using UnityEngine;

namespace GooglePlayGames
{
	internal interface IClientImpl
	{
		GooglePlayGames.Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration(PlayGamesClientConfiguration clientConfig);
		TokenClient CreateTokenClient(bool reset);
		void GetPlayerStats(IntPtr apiClientPtr, Action<CommonStatusCodes, PlayerStats> callback);
		void SetGravityForPopups(System.IntPtr apiClient, Gravity gravity);
	}
}
