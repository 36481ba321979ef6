namespace UDataMember
{
    /// <summary>
    /// Item config row, stored as text under its key constants.
    /// </summary>
    public class UDataItem : UDataBase
    {
        /// <summary>
        /// 物品描述
        /// </summary>
        public string describe { get; set; }

        /// <summary>
        /// 物品Logo
        /// </summary>
        public string icon { get; set; }

        /// <summary>
        /// 是否可使用
        /// </summary>
        public bool canBeUsed { get; set; }

        /// <summary>
        /// 物品价格
        /// </summary>
        public float sellPrice { get; set; }

        /// <summary>
        /// pileAmount
        /// </summary>
        public int pileAmount { get; set; }

        /// <summary>
        /// 物品数量
        /// </summary>
        public int value { get; set; }

        /// <summary>
        /// 商店ID
        /// </summary>
        public int shopId { get; set; }

        /// <summary>
        /// 物品描述
        /// </summary>
        public const string describe_物品描述 = "describe";

        /// <summary>
        /// 物品Logo
        /// </summary>
        public const string icon_物品Logo = "icon";

        /// <summary>
        /// 是否可使用
        /// </summary>
        public const string canBeUsed_是否可使用 = "canBeUsed";

        /// <summary>
        /// 物品价格
        /// </summary>
        public const string sellPrice_物品价格 = "sellPrice";

        /// <summary>
        /// pileAmount
        /// </summary>
        public const string pileAmount_pileAmount = "pileAmount";

        /// <summary>
        /// 物品数量
        /// </summary>
        public const string value_物品数量 = "value";

        /// <summary>
        /// 商店ID
        /// </summary>
        public const string shopId_商店ID = "shopId";

        /// <summary>
        /// Item ids run from 1 to 999 inclusive, so an unset id (-1 in DataBase) is no item.
        /// </summary>
        public const int MIN_ID = 1;
        public const int MAX_ID = 999;
        
        
        /// <summary>
        /// sellPrice is a float, so its text form depends on the current culture, and canBeUsed is
        /// stored as "True" or "False".
        /// </summary>
        public override void InitValues()
        {
            base.AddValue("id", id.ToString());
            base.AddValue("name", name);
            base.AddValue(describe_物品描述, describe);
            base.AddValue(icon_物品Logo, icon);
            base.AddValue(canBeUsed_是否可使用, canBeUsed.ToString());
            base.AddValue(sellPrice_物品价格, sellPrice.ToString());
            base.AddValue(pileAmount_pileAmount, pileAmount.ToString());
            base.AddValue(value_物品数量, value.ToString());
            base.AddValue(shopId_商店ID, shopId.ToString());
        }
    }

}
