/*
 * Reads one string from an inventory item's instance data. It returns an empty string when there
 * is no instance data, when AsDictionary gives null, or when the key is missing.
 */
using GarneNia.Platform.ChilliConnect;
using SdkCore;
using ChilliConnect;

namespace GarneNia.Extensions
{
    public static class PlayerInventoryItemExtension
    {
        public static string GetInstanceDataString(this PlayerInventoryItem item, string key)
        {
            string data = string.Empty;

            if (item.InstanceData != null)
            {
                MultiTypeDictionary dictionary = item.InstanceData.AsDictionary();

                if (dictionary != null)
                {
                    // The key is checked first, so a missing key yields the empty default rather
                    // than a GetString call.
                    if (dictionary.ContainsKey(key))
                    {
                        data = dictionary.GetString(key);
                    }
                }
            }

            return data;
        }
    }
}
