// Stand-in of the ChilliConnect BaaS SDK and server: the catalog of definitions.
using System;
using System.Collections.Generic;

namespace ChilliConnect
{
	/// <summary>
	/// Serves the definitions of Catalog.json. Tags given in a request select the definitions that
	/// carry all of them; paged calls answer one page, from 1, of PageSize definitions.
	/// </summary>
	public sealed class Catalog
	{
		internal Catalog()
		{
		}

		/// <summary>
		/// None of the six methods here ever calls its errorCallback, so the game never gets an
		/// error from the catalog. The ChilliConnect SDK, by contrast, calls errorCallback when a
		/// request fails.
		/// </summary>
		public void GetCustomDefinitions(GetCustomDefinitionsRequestDesc desc, Action<GetCustomDefinitionsRequest, GetCustomDefinitionsResponse> successCallback, Action<GetCustomDefinitionsRequest, GetCustomDefinitionsError> errorCallback)
		{
			List<CustomDefinition> items = Select("CustomTypes", desc.Tags, desc.Key).ConvertAll(
				entry => new CustomDefinition(ChilliConnectServer.Text(entry, "Key"), ChilliConnectServer.Text(entry, "Name"), ChilliConnectServer.Tags(entry), ChilliConnectServer.Value(entry, "Data")));
			int page = desc.Page ?? 1;
			successCallback(new GetCustomDefinitionsRequest(), new GetCustomDefinitionsResponse(ChilliConnectServer.TakePage(items, page), items.Count, page, ChilliConnectServer.PageSize));
		}

		public void GetMetadataDefinitions(GetMetadataDefinitionsRequestDesc desc, Action<GetMetadataDefinitionsRequest, GetMetadataDefinitionsResponse> successCallback, Action<GetMetadataDefinitionsRequest, GetMetadataDefinitionsError> errorCallback)
		{
			List<MetadataDefinition> items = Select("Metadata", null).ConvertAll(
				entry => new MetadataDefinition(ChilliConnectServer.Text(entry, "Key"), ChilliConnectServer.Text(entry, "Name"), ChilliConnectServer.Tags(entry), ChilliConnectServer.Value(entry, "CustomData")));
			int page = desc.Page ?? 1;
			successCallback(new GetMetadataDefinitionsRequest(), new GetMetadataDefinitionsResponse(ChilliConnectServer.TakePage(items, page), items.Count, page, ChilliConnectServer.PageSize));
		}

		public void GetInventoryDefinitions(GetInventoryDefinitionsRequestDesc desc, Action<GetInventoryDefinitionsRequest, GetInventoryDefinitionsResponse> successCallback, Action<GetInventoryDefinitionsRequest, GetInventoryDefinitionsError> errorCallback)
		{
			List<InventoryDefinition> items = Select("InventoryItems", null).ConvertAll(
				entry => new InventoryDefinition(ChilliConnectServer.Text(entry, "Key"), ChilliConnectServer.Text(entry, "Name"), ChilliConnectServer.Tags(entry), ChilliConnectServer.Value(entry, "CustomData")));
			int page = desc.Page ?? 1;
			successCallback(new GetInventoryDefinitionsRequest(), new GetInventoryDefinitionsResponse(ChilliConnectServer.TakePage(items, page), items.Count, page, ChilliConnectServer.PageSize));
		}

		public void GetRealMoneyPurchaseDefinitions(GetRealMoneyPurchaseDefinitionsRequestDesc desc, Action<GetRealMoneyPurchaseDefinitionsRequest, GetRealMoneyPurchaseDefinitionsResponse> successCallback, Action<GetRealMoneyPurchaseDefinitionsRequest, GetRealMoneyPurchaseDefinitionsError> errorCallback)
		{
			List<RealMoneyPurchaseDefinition> items = Select("RealMoneyPurchases", desc.Tags).ConvertAll(
				entry => new RealMoneyPurchaseDefinition(ChilliConnectServer.Text(entry, "Key"), ChilliConnectServer.Text(entry, "Name"), ChilliConnectServer.Tags(entry), ChilliConnectServer.Value(entry, "CustomData"),
					ChilliConnectServer.Text(entry, "AmazonId"), ChilliConnectServer.Text(entry, "GoogleId"), ChilliConnectServer.Text(entry, "IosId")));
			successCallback(new GetRealMoneyPurchaseDefinitionsRequest(), new GetRealMoneyPurchaseDefinitionsResponse(items.AsReadOnly()));
		}

		public void GetVirtualPurchaseDefinitions(GetVirtualPurchaseDefinitionsRequestDesc desc, Action<GetVirtualPurchaseDefinitionsRequest, GetVirtualPurchaseDefinitionsResponse> successCallback, Action<GetVirtualPurchaseDefinitionsRequest, GetVirtualPurchaseDefinitionsError> errorCallback)
		{
			List<VirtualPurchaseDefinition> items = Select("VirtualPurchases", desc.Tags).ConvertAll(
				entry => new VirtualPurchaseDefinition(ChilliConnectServer.Text(entry, "Key"), ChilliConnectServer.Text(entry, "Name"), ChilliConnectServer.Tags(entry)));
			successCallback(new GetVirtualPurchaseDefinitionsRequest(), new GetVirtualPurchaseDefinitionsResponse(items.AsReadOnly()));
		}

		public void GetCurrencyDefinitions(GetCurrencyDefinitionsRequestDesc desc, Action<GetCurrencyDefinitionsRequest, GetCurrencyDefinitionsResponse> successCallback, Action<GetCurrencyDefinitionsRequest, GetCurrencyDefinitionsError> errorCallback)
		{
			List<CurrencyDefinition> items = Select("Currencies", desc.Tags).ConvertAll(
				entry => new CurrencyDefinition(ChilliConnectServer.Text(entry, "Key"), ChilliConnectServer.Text(entry, "Name"), ChilliConnectServer.Tags(entry), ChilliConnectServer.Value(entry, "CustomData")));
			successCallback(new GetCurrencyDefinitionsRequest(), new GetCurrencyDefinitionsResponse(items.AsReadOnly()));
		}

		/// <summary>
		/// The entries of a section (or of a custom type) that carry every tag asked for.
		/// </summary>
		private static List<Dictionary<string, object>> Select(string section, IList<string> tags, string customType = null)
		{
			return ChilliConnectServer.Entries(section, customType).FindAll(
				entry => tags == null || new List<string>(tags).TrueForAll(ChilliConnectServer.Tags(entry).Contains));
		}
	}
}
