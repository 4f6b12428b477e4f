/// <summary>
/// Holds 34 shop resource names as const strings, each value identical to its identifier. The
/// shop_image_ entries form three numbered blocks, 1001 to 1006, 2001 to 2006 and 9001 to 9008,
/// plus cash and gold, and the sprite gauges run from 1 to 3. The manu buttons come in normal and
/// press states, and their spelling stays as written because each value copies its name. The values
/// are copied into callers at build time, so edits require the referencing assemblies to be
/// rebuilt.
/// </summary>
public static class SCshop
{
	public const string board_shop_normal = "board_shop_normal";
	public const string button_shop_manu_normal = "button_shop_manu_normal";
	public const string button_shop_manu_press = "button_shop_manu_press";
	public const string shop_image_1001 = "shop_image_1001";
	public const string shop_image_1002 = "shop_image_1002";
	public const string shop_image_1003 = "shop_image_1003";
	public const string shop_image_1004 = "shop_image_1004";
	public const string shop_image_1005 = "shop_image_1005";
	public const string shop_image_1006 = "shop_image_1006";
	public const string shop_image_2001 = "shop_image_2001";
	public const string shop_image_2002 = "shop_image_2002";
	public const string shop_image_2003 = "shop_image_2003";
	public const string shop_image_2004 = "shop_image_2004";
	public const string shop_image_2005 = "shop_image_2005";
	public const string shop_image_2006 = "shop_image_2006";
	public const string shop_image_9001 = "shop_image_9001";
	public const string shop_image_9002 = "shop_image_9002";
	public const string shop_image_9003 = "shop_image_9003";
	public const string shop_image_9004 = "shop_image_9004";
	public const string shop_image_9005 = "shop_image_9005";
	public const string shop_image_9006 = "shop_image_9006";
	public const string shop_image_9007 = "shop_image_9007";
	public const string shop_image_9008 = "shop_image_9008";
	public const string shop_image_cash = "shop_image_cash";
	public const string shop_image_gold = "shop_image_gold";
	public const string sprite_shop_bar = "sprite_shop_bar";
	public const string sprite_shop_cash_booster = "sprite_shop_cash_booster";
	public const string sprite_shop_gauge_1 = "sprite_shop_gauge_1";
	public const string sprite_shop_gauge_2 = "sprite_shop_gauge_2";
	public const string sprite_shop_gauge_3 = "sprite_shop_gauge_3";
	public const string sprite_shop_image_1 = "sprite_shop_image_1";
	public const string sprite_shop_vip_exp = "sprite_shop_vip_exp";
	public const string board_store_hero = "board_store_hero";
	public const string sprite_shop_hero_0 = "sprite_shop_hero_0";
}
