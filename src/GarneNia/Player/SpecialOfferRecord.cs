/*
 * Stores one keyed special offer with a purchase flag and an expiry time. Unity and data-contract
 * serialization both write the private fields, while the public properties carry IgnoreDataMember
 * so each value is written only once.
 */
using System;
using System.Runtime.Serialization;
using elbeRo.Serialization;
using UnityEngine;

namespace GarneNia.Player {
    [Serializable]
    [DataContract]
    public class SpecialOfferRecord : SerializedUnique {
        [SerializeField] [DataMember] private string key;
        [SerializeField] [DataMember] private bool isPurchased;
        [SerializeField] [DataMember] private DateTime expires = DateTime.MinValue;

        public SpecialOfferRecord(string key, DateTime expires) {
            this.expires = expires;
            this.key = key;
        }
        
        [IgnoreDataMember]
        public string Key {
            get { return key; }
            set { key = value; }
        }
        
        [IgnoreDataMember]
        public DateTime Expires {
            get { return expires; }
            set { expires = value; }
        }
        
        [IgnoreDataMember]
        public bool IsExpired {
            get {
                // Compares against local time; an expiry of DateTime.MinValue counts as expired at
                // once.
                return DateTime.Now > expires;
            }
        }
        
        [IgnoreDataMember]
        public bool IsPurchased {
            get { return isPurchased; }
            set { isPurchased = value; }
        }
    }
}
