/*
 * Holds the bindable values for one decoration preview item. Each public property reads and writes
 * its own Property<T> field, and ItemId is worked out from the index.
 */
using UnityEngine;
using Dreamscapes.Quest;
using Slash.Unity.DataBind.Core.Data;

namespace Fentaza.Dreamscapes.UI.DataBinding
{
    public class DecoratePreviewItemContext : Context
    {
        /// <summary>
        /// The fields are readonly, so each Property instance stays the same for the context's
        /// lifetime; only the values inside them change.
        /// </summary>
        private readonly Property<string> idProperty = new Property<string>();
        private readonly Property<int> indexProperty = new Property<int>();
        private readonly Property<Sprite> iconSpriteProperty = new Property<Sprite>();
        private readonly Property<bool> beginAsOnProperty = new Property<bool>();
        private readonly Property<string> itemNameProperty = new Property<string>();
        private readonly Property<int> priceProperty = new Property<int>();
        /// <summary>
        /// The price text is stored apart from Price, and nothing here keeps the two in step.
        /// </summary>
        private readonly Property<string> priceTextProperty = new Property<string>();
        private readonly Property<bool> isPurchasedProperty = new Property<bool>();
        private readonly Property<bool> isQuestModeProperty = new Property<bool>();

        /// <summary>
        /// Id is the quest id, not the item id.
        /// </summary>
        public string Id
        {
            get { return this.idProperty.Value; }
            set { this.idProperty.Value = value; }
        }

        public int Index
        {
            get { return this.indexProperty.Value; }
            set { this.indexProperty.Value = value; }
        }

        public string ItemId
        {
            // ItemId has no backing property and is built on each read; an Index of 3 gives
            // "Preview_Item_3".
            get { return "Preview_Item_" + indexProperty.Value; }
        }

        public Sprite IconSprite
        {
            get { return this.iconSpriteProperty.Value; }
            set { this.iconSpriteProperty.Value = value; }
        }

        public bool BeginAsOn {
            get { return this.beginAsOnProperty.Value; }
            set { this.beginAsOnProperty.Value = value; } 
        }

        public string ItemName {
            get { return this.itemNameProperty.Value; }
            set { this.itemNameProperty.Value = value; }
        }

        public int Price {
            get { return this.priceProperty.Value; }
            set { this.priceProperty.Value = value; }
        }

        public string PriceText {
            get { return this.priceTextProperty.Value; }
            set { this.priceTextProperty.Value = value; }
        }

        /// <summary>
        /// IsPurchased and IsQuestMode are plain flags set by the owner of the context; nothing
        /// here changes them.
        /// </summary>
        public bool IsPurchased {
            get { return this.isPurchasedProperty.Value; }
            set { this.isPurchasedProperty.Value = value; }
        }

        public bool IsQuestMode {
            get { return this.isQuestModeProperty.Value; }
            set { this.isQuestModeProperty.Value = value; }
        }
    }
}
