using System.Collections.Generic;
using System.Linq;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Database;
using elbeRo.Extensions;
using UnityEngine;

namespace GarneNia.Character
{
	/// <summary>
	/// Avatar asset with ordered slots, skins and expressions; Add and Remove keep back-references
	/// and draw order in step.
	/// </summary>
	public class Avatar : IdAsset
    {
        #region Expressions --------------------------------------------------

        public const string neutralExpressionName = "Neutral";
        public const string angryExpressionName = "Angry";
        public const string happyExpressionName = "Happy";
        public const string sadExpressionName = "Sad";
        public const string embarrassedExpressionName = "Embarrassed";
        public const string surprisedExpressionName = "Surprised";
        public const string flirtyExpressionName = "Flirty";
        public const string frownExpressionName = "Frown";
        public const string worriedExpressionName = "Worried";
        /// <summary>
        /// Names a skin, not an expression, and is left out of AllExpressionNames.
        /// </summary>
        public const string defaultSkinName = "Default";

        /// <summary>
        /// Every expression constant above, listed in a different order from their declarations.
        /// </summary>
        public static readonly string[] AllExpressionNames =
        {
            neutralExpressionName,
            surprisedExpressionName,
            sadExpressionName,
            angryExpressionName,
            embarrassedExpressionName,
            happyExpressionName,
            flirtyExpressionName,
            frownExpressionName,
            worriedExpressionName
        };

        #endregion

        #region Fields - Enviroment only -------------------------------------

        /// <summary>
        /// Hidden from the default inspector; editing these lists directly skips the updates the
        /// Add and Remove methods make.
        /// </summary>
        [SerializeField]
        [VerifyContiguous]
        [HideInInspector]
        private List<Slot> slots;

        [SerializeField]
        [VerifyNotNull]
        [HideInInspector]
        private Skin initialSkin;

        [SerializeField]
        [VerifyNotNull]
        [HideInInspector]
        private Expression defaultExpression;

        [SerializeField]
        [VerifyContiguous]
        [HideInInspector]
        private List<Skin> skins;

        [SerializeField]
        [VerifyContiguous]
        [HideInInspector]
        private List<Expression> expressions;

        #endregion Fields - Enviroment only ----------------------------------

        #region Properties -------------------------------------------------------

        public Skin InitialSkin
        {
            get { return initialSkin; }
            set { initialSkin = value; }
        }

        public int NumSlots { get { return Slots.Count; } }

        public List<Skin> Skins { get { return skins; } }

        public List<Expression> Expressions { get { return expressions; } }

        public List<Slot> Slots { get { return slots; } }

        public Expression DefaultExpression
        {
            get { return defaultExpression; }
            set { defaultExpression = value; }
        }

        #endregion Properties ---------------------------------------------------

        /// <summary>
        /// Makes the three lists non-null before the methods below use them; InitialSkin and
        /// DefaultExpression may still be null.
        /// </summary>
        private void OnEnable()
        {
            if (skins == null)
            {
                skins = new List<Skin>();
            }

            if (slots == null)
            {
                slots = new List<Slot>();
            }

            if (expressions == null)
            {
                expressions = new List<Expression>();
            }
        }

        #region Slot Management ------------------------------------------------

        /// <summary>
        /// Adds a slot without any attachment 
        /// </summary>
        public void AddSlot(Slot slot)
        {
            // The slot is appended, so it draws last: with three existing slots it receives
            // DrawOrder 3. Skins and expressions are then resynchronized to include it.
            Slots.Add(slot);
            slot.Avatar = this;
            SynchronizeDrawOrder();
            SynchronizeSkinsToAvatar();
        }

        public bool RemoveSlot(Slot slot)
        {
            // Returns false and destroys nothing when the slot is not listed. Removing index 1 of
            // four renumbers the old 2 and 3 to 1 and 2.
            if (Slots.Remove(slot))
            {
                ObjectExtension.Destroy(slot, true);
                SynchronizeDrawOrder();
                SynchronizeSkinsToAvatar();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Index must be 0 to NumSlots - 1; otherwise the List indexer throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public Slot GetSlotAt(int index)
        {
            return Slots[index];
        }

        public int GetSlotIndex(string slotName)
        {
            // Returns -1 when no slot has this exact name; with duplicate names the first one
            // wins.
            return Slots.FindIndex(x => x.name == slotName);
        }

        public Slot FindFirstSlot(System.Predicate<Slot> predicate)
        {
            for (int i = 0; i < Slots.Count; i++)
            {
                Slot slot = Slots[i];
                if (predicate(slot))
                {
                    return slot;
                }
            }
            return null;
        }

        #endregion Slot Management -----------------------------------------------

        #region Skin Management ------------------------------------------------

        /// <summary>
        /// Adds a skin without any attachments
        /// </summary>
        public void AddSkin(Skin skin)
        {
            // InitialSkin is not touched here, so adding the first skin leaves it null until it is
            // assigned.
            Skins.Add(skin);
            skin.Avatar = this;
            skin.SynchronizeSkinsToAvatar();
        }

        public bool RemoveSkin(Skin skin)
        {
            if (Skins.Remove(skin))
            {
                // The first remaining skin becomes the initial skin, or null when the list is now
                // empty.
                if(initialSkin == skin)
                {
                    initialSkin = skins.FirstOrDefault();
                }
                ObjectExtension.Destroy(skin, true);
                return true;
            }

            return false;
        }

        public Skin GetSkinAt(int index)
        {
            return Skins[index];
        }

        public Skin FindFirstSkin(System.Predicate<Skin> predicate)
        {
            for (int i = 0; i < Skins.Count; i++)
            {
                Skin skin = Skins[i];
                if (predicate(skin))
                {
                    return skin;
                }
            }
            return null;
        }

        public SlotAttachment GetSlotAttachment(string slotName, string skinName)
        {
            // skinName must match an existing skin's name exactly; an unknown name leaves skin
            // null before it is used.
            Skin skin = FindFirstSkin(s => s.name.Equals(skinName));
            return skin.FindAttachmentForSlot(slotName);
        }

        #endregion Skin Management ---------------------------------------------

        #region Expression Management ------------------------------------------

        public void AddExpression(Expression expression)
        {
            Expressions.Add(expression);
            expression.Avatar = this;
            expression.SynchronizeSkinsToAvatar();
        }

        public bool RemoveExpression(Expression expression)
        {
            if (Expressions.Remove(expression))
            {
                // Same fallback as for skins: the first remaining expression, or null when none is
                // left.
                if (defaultExpression == expression)
                {
                    defaultExpression = expressions.FirstOrDefault();
                }
                ObjectExtension.Destroy(expression, true);
                return true;
            }

            return false;
        }

        public Expression GetExpressionAt(int index)
        {
            return Expressions[index];
        }

        public Expression FindFirst(System.Predicate<Expression> predicate)
        {
            for (int i = 0; i < Expressions.Count; i++)
            {
                Expression expression = Expressions[i];
                if (predicate(expression))
                {
                    return expression;
                }
            }
            return null;
        }

        #endregion Expression Management ---------------------------------------

        /// <summary>
        /// Instantiates an AvatarRuntime with that uses the particular attachments,
        /// skins and expressions you pass it.
        /// </summary>
        public static AvatarRuntime Instantiate(ICharacterRecord characterRecord, Transform parent = null, string skinName = null, string expressionName = null)
        {
            AvatarRuntime avatarRuntimeGO = CreateAvatarRuntime(parent);
            avatarRuntimeGO.SetCharacter(characterRecord, skinName, expressionName);
            return avatarRuntimeGO;
        }

        public static AvatarRuntime Instantiate(Avatar avatar, Transform parent = null, Skin skin = null, Expression expression = null)
        {
            AvatarRuntime avatarRuntimeGO = CreateAvatarRuntime(parent);
            avatarRuntimeGO.SetAvatar(avatar, skin, expression);
            return avatarRuntimeGO;
        }

        private static AvatarRuntime CreateAvatarRuntime(Transform parent)
        {
            GameObject result = new GameObject();
            AvatarRuntime avatarRuntimeGO = result.AddComponent<AvatarRuntime>();
            // SetParent keeps the world position by default, so the local values are reset
            // afterwards; a null parent leaves the object at the scene root.
            result.transform.SetParent(parent);
            result.transform.localPosition = Vector3.zero;
            result.transform.localScale = Vector3.one;
            result.transform.localRotation = Quaternion.identity;
            if (parent)
            {
                result.SetLayer(parent.gameObject.layer, true);
            }
            return avatarRuntimeGO;
        }

        public static AvatarRuntime Instantiate(Avatar avatar, Transform parent, string skinName, string expressionName)
        {
            // Case-sensitive exact match; a null or unknown name gives null, which is passed on to
            // the overload above.
            Skin skin = avatar.FindFirstSkin(s => s.name.Equals(skinName));
            Expression expression = avatar.FindFirst(e => e.name.Equals(expressionName));
            return Instantiate(avatar, parent, skin, expression);
        }

        public void SynchronizeDrawOrder()
        {
            for (int i = 0; i < NumSlots; i++)
            {
                Slot slot = GetSlotAt(i);
                // DrawOrder equals list position: slots A, B, C get 0, 1, 2.
                slot.DrawOrder = i;
            }
        }

        /// <summary>
        /// Synchronizes the skins and expressions to this avatar
        /// </summary>
        public void SynchronizeSkinsToAvatar()
        {
            for (int i = 0; i < skins.Count; i++)
            {
                skins[i].SynchronizeSkinsToAvatar();
            }

            for (int i = 0; i < expressions.Count; i++)
            {
                expressions[i].SynchronizeSkinsToAvatar();
            }
        }
    }
}
