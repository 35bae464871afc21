/*
 * Keeps the game's saved state in PlayerPrefs as one string per Key member, stored under that
 * member's name. SaveData turns typed values into Base64 text of a BinaryFormatter stream, and
 * LoadData turns the text back, reading only the types SavedTypeBinder allows for the requested T.
 * The backup keys also have plain string Get and Set pairs that move the stored Base64 text as is,
 * without decoding it. Saved dates drive the once-a-day checks. OnApplicationPause writes four
 * values and flushes PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class LocalDataManager : MonoSingleton<LocalDataManager>
{
    // 저장 키 (클라우드 백업 JSON 키와 같음)
    public enum Key
    {
        /// <summary>
        /// Each member's name, not its number, is the PlayerPrefs key. Members can be reordered or
        /// added freely, but renaming one leaves whatever was stored under the old name unread.
        /// </summary>
        Key_Electricity,
        key_MouseInfo,
        key_Costume_Mouse,
        key_Costume_Interior,
        Key_Currency_SunSeed,
        Key_Currency_Poo,
        Key_Currency_Sprout,
        Key_DailyReward,
        Key_StockBought,
        Key_PowerPlantBought,
        Key_Arbeit,
        Key_Event,
        Key_ShopEtc_PurchaseInfo,
        Key_Costume_Farm_Interior,
        Key_Version,
        Key_Cupon,
        Key_PlantsInfo,
        Key_CloudSaveTime,
        Key_NotiBox,
        Key_IsLong,

        // 백업하지 않는 정보
        Key_Interior,
        Key_Option,
        Key_BGMVolume,
        Key_FoodBuff,
        Key_SaveTime,
        Key_RemainPoo,
        Key_Language,
        Key_StrollBastScore,
        Key_ShareDailyReward,
    }

    // 저장한 T 를 이루는 타입만 읽는다 (다른 타입이면 예외).
    public sealed class SavedTypeBinder : SerializationBinder
    {
        /// <summary>
        /// Holds every type a load may produce. It also marks the types Allow has already visited,
        /// so the recursion ends on cycles such as a class with a field of its own type.
        /// </summary>
        private HashSet<Type> m_setType = new HashSet<Type>();

        public SavedTypeBinder(Type _type)
        {
            Allow(_type);
        }

        /// <summary>
        /// Adds _type, then recurses into its base type, array element type, generic arguments and
        /// every instance field type, public or not. Walking the base classes picks up their
        /// private fields, which GetFields leaves out for inherited members. For
        /// List&lt;MouseData&gt; the set gets List&lt;MouseData&gt;, object, MouseData and,
        /// recursively, the field types of each. Only declared field types are added, so a field
        /// holding a subclass of its declared type names a type outside the set.
        /// </summary>
        private void Allow(Type _type)
        {
            // A null comes from a missing base type or element type; a false Add means the type
            // was already visited.
            if (null == _type || !m_setType.Add(_type))
                return;

            Allow(_type.BaseType);
            Allow(_type.GetElementType());
            foreach (Type arg in _type.GetGenericArguments())
                Allow(arg);
            foreach (FieldInfo field in _type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                Allow(field.FieldType);
        }

        public override Type BindToType(string assemblyName, string typeName)
        {
            // With throwOnError false, an unknown name comes back as null, so an unresolvable type
            // and a disallowed type both end in the same SerializationException.
            Type type = Type.GetType(typeName + ", " + assemblyName, false);
            if (null == type || !m_setType.Contains(type))
                throw new SerializationException("Unexpected type: " + typeName);
            return type;
        }
    }

    #region _common_
    private string GetData(Key _eKey)
    {
        // A key that was never set comes back as an empty string, which LoadData treats as nothing
        // saved.
        return PlayerPrefs.GetString(_eKey.ToString(), string.Empty);
    }

    private void SetData(Key _eKey, string _strData)
    {
        // This only changes PlayerPrefs; the PlayerPrefs.Save in OnApplicationPause writes the
        // change to storage.
        PlayerPrefs.SetString(_eKey.ToString(), _strData);
    }

    // 저장된 값이 없으면 _data 는 그대로 둔다.
    private void LoadData<T>(Key _eKey, ref T _data)
    {
        string strData = GetData(_eKey);
        if (string.IsNullOrEmpty(strData))
            return;

        // Text that is not Base64 throws FormatException here, and a stream naming a type outside
        // the set throws SerializationException in Deserialize. Neither is caught, so a bad entry
        // fails the caller's load instead of leaving the default in place.
        MemoryStream memoryStream = new MemoryStream(Convert.FromBase64String(strData));
        BinaryFormatter binaryFormatter = new BinaryFormatter();
        binaryFormatter.Binder = new SavedTypeBinder(typeof(T));
        // The cast throws InvalidCastException when the stored object is not a T.
        _data = (T)binaryFormatter.Deserialize(memoryStream);
    }

    private void SaveData<T>(Key _eKey, T _data)
    {
        BinaryFormatter binaryFormatter = new BinaryFormatter();
        MemoryStream memoryStream = new MemoryStream();

        // BinaryFormatter throws if any type in _data's object graph is not marked serializable,
        // and then nothing is stored.
        binaryFormatter.Serialize(memoryStream, _data);
        SetData(_eKey, Convert.ToBase64String(memoryStream.ToArray()));
    }

    private bool IsBeforeToday(Key _eKey)
    {
        // MinValue stands for never, so a missing entry always counts as before today.
        DateTime lastTime = DateTime.MinValue;
        LoadData(_eKey, ref lastTime);
        // Only calendar dates are compared. A value saved yesterday at 23:59 and checked today at
        // 00:01 gives true; a value saved earlier today gives false, and so does a saved date
        // later than today.
        return lastTime.Date < MonoSingleton<TimeManager>.instance.GetRealTime.Date;
    }
    #endregion _common_

    #region _backup_data_
    /// <summary>
    /// Electricity has a typed reader but only a string writer; the typed value is written in
    /// OnApplicationPause.
    /// </summary>
    public void Electricity_Get(ref List<long> _data) { LoadData(Key.Key_Electricity, ref _data); }
    public string Electricity_Get() { return GetData(Key.Key_Electricity); }
    public void Electricity_Set(string _strData) { SetData(Key.Key_Electricity, _strData); }

    public void MouseInfo_Get(ref List<MouseData> _data) { LoadData(Key.key_MouseInfo, ref _data); }
    public void MouseInfo_Set(List<MouseData> _data) { SaveData(Key.key_MouseInfo, _data); }
    public string MouseInfo_Get() { return GetData(Key.key_MouseInfo); }
    public void MouseInfo_Set(string _strData) { SetData(Key.key_MouseInfo, _strData); }

    public void MouseCostumePurchaseInfo_Get(ref List<MouseCostumeData> _data) { LoadData(Key.key_Costume_Mouse, ref _data); }
    public void MouseCostumePurchaseInfo_Set(List<MouseCostumeData> _data) { SaveData(Key.key_Costume_Mouse, _data); }
    public string MouseCostumePurchaseInfo_Get() { return GetData(Key.key_Costume_Mouse); }
    public void MouseCostumePurchaseInfo_Set(string _strData) { SetData(Key.key_Costume_Mouse, _strData); }

    public void InteriorCostumePurchaseInfo_Get(ref List<InteriorCostumeData> _data) { LoadData(Key.key_Costume_Interior, ref _data); }
    public void InteriorCostumePurchaseInfo_Set(List<InteriorCostumeData> _data) { SaveData(Key.key_Costume_Interior, _data); }
    public string InteriorCostumePurchaseInfo_Get() { return GetData(Key.key_Costume_Interior); }
    public void InteriorCostumePurchaseInfo_Set(string _strData) { SetData(Key.key_Costume_Interior, _strData); }

    /// <summary>
    /// The three currencies are kept only as strings, and nothing here converts them.
    /// </summary>
    public string Currency_SunSeed_Get() { return GetData(Key.Key_Currency_SunSeed); }
    public void Currency_SunSeed_Set(string _strData) { SetData(Key.Key_Currency_SunSeed, _strData); }
    public string Currency_Poo_Get() { return GetData(Key.Key_Currency_Poo); }
    public void Currency_Poo_Set(string _strData) { SetData(Key.Key_Currency_Poo, _strData); }
    public string Currency_Sprout_Get() { return GetData(Key.Key_Currency_Sprout); }
    public void Currency_Sprout_Set(string _strData) { SetData(Key.Key_Currency_Sprout, _strData); }

    // 일일 보상: 마지막으로 보상 팝업을 연 날짜
    public string DailyReward_Get() { return GetData(Key.Key_DailyReward); }
    public void DailyReward_Set(string _strData) { SetData(Key.Key_DailyReward, _strData); }
    /// <summary>
    /// Passing true stores MinValue, so CanGetDailyReward returns true at once. Passing false
    /// stores the current time, so it returns false until the date changes.
    /// </summary>
    public void DailyReward_Set(bool _bCanGet) { SaveData(Key.Key_DailyReward, _bCanGet ? DateTime.MinValue : MonoSingleton<TimeManager>.instance.GetRealTime); }
    public bool CanGetDailyReward() { return IsBeforeToday(Key.Key_DailyReward); }

    public void StockBoughtInfo_Get(ref List<StockBoughtData> _data) { LoadData(Key.Key_StockBought, ref _data); }
    public void StockBoughtInfo_Set(List<StockBoughtData> _data) { SaveData(Key.Key_StockBought, _data); }
    public string StockBoughtInfo_Get() { return GetData(Key.Key_StockBought); }
    public void StockBoughtInfo_Set(string _strData) { SetData(Key.Key_StockBought, _strData); }

    public void PowerPlantBoughtInfo_Get(ref List<PowerPlantBoughtData> _data) { LoadData(Key.Key_PowerPlantBought, ref _data); }
    public void PowerPlantBoughtInfo_Set(List<PowerPlantBoughtData> _data) { SaveData(Key.Key_PowerPlantBought, _data); }
    public string PowerPlantBoughtInfo_Get() { return GetData(Key.Key_PowerPlantBought); }
    public void PowerPlantBoughtInfo_Set(string _strData) { SetData(Key.Key_PowerPlantBought, _strData); }

    public void ArbeitInfo_Get(ref List<ArbeitData> _data) { LoadData(Key.Key_Arbeit, ref _data); }
    public void ArbeitInfo_Set(List<ArbeitData> _data) { SaveData(Key.Key_Arbeit, _data); }
    public string ArbeitInfo_Get() { return GetData(Key.Key_Arbeit); }
    public void ArbeitInfo_Set(string _strData) { SetData(Key.Key_Arbeit, _strData); }

    public void EventInfo_Get(ref bool[] _data) { LoadData(Key.Key_Event, ref _data); }
    public void EventInfo_Set(bool[] _data) { SaveData(Key.Key_Event, _data); }
    public string EventInfo_Get() { return GetData(Key.Key_Event); }
    public void EventInfo_Set(string _strData) { SetData(Key.Key_Event, _strData); }

    public void ShopEtcPurchaseInfo_Get(ref List<ShopEtcData> _data) { LoadData(Key.Key_ShopEtc_PurchaseInfo, ref _data); }
    public void ShopEtcPurchaseInfo_Set(List<ShopEtcData> _data) { SaveData(Key.Key_ShopEtc_PurchaseInfo, _data); }
    public string ShopEtcPurchaseInfo_Get() { return GetData(Key.Key_ShopEtc_PurchaseInfo); }
    public void ShopEtcPurchaseInfo_Set(string _strData) { SetData(Key.Key_ShopEtc_PurchaseInfo, _strData); }

    public void FarmInteriorCostumePurchaseInfo_Get(ref List<FarmInteriorCostumeData> _data) { LoadData(Key.Key_Costume_Farm_Interior, ref _data); }
    public void FarmInteriorCostumePurchaseInfo_Set(List<FarmInteriorCostumeData> _data) { SaveData(Key.Key_Costume_Farm_Interior, _data); }
    public string FarmInteriorCostumePurchaseInfo_Get() { return GetData(Key.Key_Costume_Farm_Interior); }
    public void FarmInteriorCostumePurchaseInfo_Set(string _strData) { SetData(Key.Key_Costume_Farm_Interior, _strData); }

    public string GameVersion_Get() { return GetData(Key.Key_Version); }
    public void GameVersion_ForceSet(string _strData) { SetData(Key.Key_Version, _strData); }

    public void CuponInfo_Get(ref List<string> _data) { LoadData(Key.Key_Cupon, ref _data); }
    public void CuponInfo_Set(List<string> _data) { SaveData(Key.Key_Cupon, _data); }
    public string CuponInfo_Get() { return GetData(Key.Key_Cupon); }
    public void CuponInfo_Set(string _strData) { SetData(Key.Key_Cupon, _strData); }

    public void PlantsInfo_Get(ref List<PlantData> _data) { LoadData(Key.Key_PlantsInfo, ref _data); }
    public void PlantsInfo_Set(List<PlantData> _data) { SaveData(Key.Key_PlantsInfo, _data); }
    public string PlantsInfo_Get() { return GetData(Key.Key_PlantsInfo); }
    public void PlantsInfo_Set(string _strData) { SetData(Key.Key_PlantsInfo, _strData); }

    // 클라우드 저장 시각을 지금으로 기록하고 그 값을 돌려준다.
    public string CloudSaveTime_Set()
    {
        // The text returned is the Base64 form of the DateTime, the same form
        // CloudSaveTime_Set(string) stores as is.
        SaveData(Key.Key_CloudSaveTime, MonoSingleton<TimeManager>.instance.GetRealTime);
        return GetData(Key.Key_CloudSaveTime);
    }
    public void CloudSaveTime_Set(string _strData) { SetData(Key.Key_CloudSaveTime, _strData); }

    public string NotiBox_Version_Get() { return GetData(Key.Key_NotiBox); }
    public void NotiBox_Version_Set(string _strData) { SetData(Key.Key_NotiBox, _strData); }

    public string Long_Get() { return GetData(Key.Key_IsLong); }
    public void Long_Set(string _strData) { SetData(Key.Key_IsLong, _strData); }

    public bool CheckUserId(string _strUserId)
    {
        // An exact, case-sensitive string comparison with the signed-in social user's id. On a
        // mismatch both ids are logged as a warning and the method returns false.
        if (_strUserId == Social.localUser.id)
            return true;

        Debug.LogWarning(string.Format("CheckUserId : backup {0} / user {1}", _strUserId, Social.localUser.id));
        return false;
    }
    #endregion _backup_data_

    #region _local_data_
    public void InteriorInfo_Get(ref List<InteriorData> _data) { LoadData(Key.Key_Interior, ref _data); }
    public void InteriorInfo_Set(List<InteriorData> _data) { SaveData(Key.Key_Interior, _data); }

    public void OptionInfo_Get(ref int[] _data) { LoadData(Key.Key_Option, ref _data); }
    public void OptionInfo_Set(int[] _data) { SaveData(Key.Key_Option, _data); }

    public float BGMVolumeInfo_Get()
    {
        // A first run, with nothing saved, gets a volume of 0.5.
        float fVolume = 0.5f;
        LoadData(Key.Key_BGMVolume, ref fVolume);
        return fVolume;
    }
    public void BGMVolumeInfo_Set(float _fVolume) { SaveData(Key.Key_BGMVolume, _fVolume); }

    public BuffInfo FoodBuff_Get()
    {
        BuffInfo buffInfo = new BuffInfo();
        LoadData(Key.Key_FoodBuff, ref buffInfo);
        return buffInfo;
    }
    public void FoodBuff_Set(BuffInfo _buffInfo) { SaveData(Key.Key_FoodBuff, _buffInfo); }

    // 처음 실행이면 지금
    public DateTime SaveTime_Get()
    {
        // Because the default is the current time, the gap between now and this value is zero on a
        // first run.
        DateTime saveTime = MonoSingleton<TimeManager>.instance.GetRealTime;
        LoadData(Key.Key_SaveTime, ref saveTime);
        return saveTime;
    }
    public void SaveTime_Set(DateTime _time) { SaveData(Key.Key_SaveTime, _time); }

    public int RemainPooCount_Get()
    {
        int iCount = 0;
        LoadData(Key.Key_RemainPoo, ref iCount);
        return iCount;
    }
    public void RemainPooCount_Set(int _iCount) { SaveData(Key.Key_RemainPoo, _iCount); }

    public ELanguage Language_Get()
    {
        // The language is English until one has been saved.
        ELanguage eLanguage = ELanguage.English;
        LoadData(Key.Key_Language, ref eLanguage);
        return eLanguage;
    }
    public void Language_Set(ELanguage _eLanguage) { SaveData(Key.Key_Language, _eLanguage); }

    public int StrollBastScore_Get()
    {
        int iScore = 0;
        LoadData(Key.Key_StrollBastScore, ref iScore);
        return iScore;
    }
    public void StrollBastScore_Set(int _iScore) { SaveData(Key.Key_StrollBastScore, _iScore); }

    // 공유 보상: 마지막으로 받은 날짜
    public bool CanGetShareDailyReward() { return IsBeforeToday(Key.Key_ShareDailyReward); }
    public void ShareDailyReward_Set() { SaveData(Key.Key_ShareDailyReward, MonoSingleton<TimeManager>.instance.GetRealTime); }
    #endregion _local_data_

    // 저장하는 곳이 따로 없는 정보(전기, 저장 시각, 남은 똥, 생쥐 레벨)를 여기서 저장한다.
    public void OnApplicationPause(bool _bPause)
    {
        // A resume call, with _bPause false, saves nothing; only the pause call writes.
        if (!_bPause)
            return;

        MouseManager mouseManager = MonoSingleton<MouseManager>.instance;
        // While mouse data is not loaded, none of the four values is written, so what was stored
        // before stays. The PlayerPrefs.Save below still runs for anything set earlier.
        if (null != mouseManager && mouseManager.IsLoaded())
        {
            // This goes through SaveData rather than a setter, and Electricity_Get can read it
            // back only if GetData returns a List<long>.
            SaveData(Key.Key_Electricity, GameData.GetInstance().Electricity.GetData());
            SaveTime_Set(MonoSingleton<TimeManager>.instance.GetRealTime);
            RemainPooCount_Set(MonoSingleton<UIManager>.instance.GetRemainPooCount());
            mouseManager.SaveMouseData();
        }

        // Writes every PlayerPrefs change made since the last save to storage.
        PlayerPrefs.Save();
    }
}
