/// <summary>
/// Nineteen effects numbered 0 to 18 in alphabetical order; inserting a value renumbers every value
/// after it.
/// </summary>
public enum Sound_Fx
{
    button = 0,
    camera,
    catopen,
    farm_harvest,
    farm_sprout,
    farm_water,
    gacha_end,
    gacha_new,
    mouse_bitten,
    poo,
    popup,
    roulette_cat_appear,
    roulette_stop,
    roulette_wheel,
    spank_cat,
    spank_spider,
    spider_catch,
    spider_start,
    wheel_run
}
