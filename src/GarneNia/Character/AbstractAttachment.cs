using elbeRo.AssetVerifier.Attributes;
using UnityEngine;

namespace GarneNia.Character
{
    public abstract class AbstractAttachment : ScriptableObject, IAttachment
    {
        #region Fields enviroment only ---------------------------------------------

        /// <summary>
        /// Slot and skin are set in the editor and marked for a non-null check by the asset
        /// verifier; there are no setters.
        /// </summary>
        [SerializeField]
        [VerifyNotNull]
        private Slot slot;

        [SerializeField]
        [VerifyNotNull]
        private Skin skin;

        #endregion Fields enviroment only ------------------------------------------

        #region Properties ----------------------------------------------------

        public string Name { get { return name; } }

        public Slot Slot { get { return slot; } }

        public Skin Skin { get { return skin; } }

        #endregion Properties -------------------------------------------------

        #region IAttachment Implementation -----------------------------------

        /// <summary>
        /// Creates the attachment for this slot so that it can be used
        /// by an IAvatarRuntime
        /// </summary>
        public abstract GameObject CreateAttachment(Slot slot, string expression = null);

        /// <summary>
        /// Builds the attachment from saved character and attachment records rather than from this
        /// asset alone; expression is optional and defaults to null.
        /// </summary>
        public abstract GameObject CreateAttachmentFromRecord(Slot slot,  ICharacterRecord characterRecord, AbstractAttachmentRecord attachmentRecord, string expression = null);
        

        /// <summary>
        /// Takes this attachment and scales it relative to the size of the
        /// attachment, slot and character.
        /// </summary>
        public abstract Vector3 ScaleAttachment(Slot slot);


        /// <summary>
        /// Produces a record of the kind that CreateAttachmentFromRecord accepts as
        /// attachmentRecord.
        /// </summary>
        public abstract AbstractAttachmentRecord CreateRecord();
        #endregion IAttachment Implementation --------------------------------
    }
}
