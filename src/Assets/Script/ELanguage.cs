/// <summary>
/// Five languages numbered 0 to 4; LocalDataManager falls back to English when none is saved.
/// </summary>
public enum ELanguage
{
    Korean = 0,
    English,
    Japanese,
    SimplifiedChinese,
    TraditionalChinese
}
