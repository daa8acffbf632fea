/*
 * A serializable record that ties a character reference to a tag and an overflow flag, stored both
 * by the engine's field serializer and by data-contract serialization. The three fields carry both
 * kinds of attribute while the properties are marked IgnoreDataMember, so each value is written
 * once, through its field.
 */
using GarneNia.Character;
using elbeRo.Serialization;
using System.Runtime.Serialization;
using UnityEngine;

namespace GarneNia.StorySystem
{
    /// <summary>
    /// A view, or rendered image, of a Character.
    /// </summary>
    [System.Serializable]
    [DataContract]
    public class CharacterViewRecord : SerializedUnique, ICharacterViewRecord
    {
        [SerializeField]
        [DataMember]
        private CharacterRecordRef record;

        [SerializeField]
        [DataMember]
        private string tag;

        [SerializeField]
        [DataMember]
        private bool overflow;

        public CharacterViewRecord(ICharacterRecord characterRecord, string tag, bool overflow)
        {
            // The character is wrapped in a new reference at construction and has no setter, so it
            // stays fixed while Tag and Overflow can change.
            this.record =     new CharacterRecordRef(characterRecord);
            this.tag =        tag;
            this.overflow =   overflow;
        }

        #region Properties

        [IgnoreDataMember]
        public bool Overflow
        {
            get { return overflow; }
            set { overflow = value; }
        }

        [IgnoreDataMember]
        public string Tag
        {
            get { return tag; }
            set { tag = value; }
        }

        [IgnoreDataMember]
        public ICharacterRecord Record
        {
            // Resolves through the stored reference on each call; CharacterRef returns the
            // reference itself.
            get { return record.Record; }
        }

        [IgnoreDataMember]
        public CharacterRecordRef CharacterRef
        {
            get { return record; }
        }

        #endregion Properties
    }
}
