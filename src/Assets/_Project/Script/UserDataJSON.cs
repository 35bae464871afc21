/*
 * Converts the player's locally kept game data to and from one flat JSON object, keyed by the
 * names of LocalDataManager.Key members. SaveJSON reads each value from the LocalDataManager
 * singleton and returns the JSON text. Restoring takes two calls in order: LoadJSON parses the
 * text into root_Load, then JSONToLocal pushes each field back into the manager; GetJSONTime reads
 * the same parsed tree to recover the saved timestamp. The stored timestamp is a base64 string
 * holding a binary-serialized DateTime.
 */
using SimpleJSON;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class UserDataJSON
{
    /// <summary>
    /// Parsed tree from the last LoadJSON call; it stays null until then, and GetJSONTime and
    /// JSONToLocal both return early while it is null.
    /// </summary>
    JSONNode root_Load;
    /// <summary>
    /// Rebuilt from an empty object on every SaveJSON call, so no field from an earlier save
    /// carries over.
    /// </summary>
    JSONNode root_Save;

    //----------------------------------------------------------------------------------------------
    sealed class DateTimeOnlyBinder : SerializationBinder
    {
        /// <summary>
        /// Limits BinaryFormatter to one type: a stream naming DateTime resolves to DateTime, and
        /// any other type name throws SerializationException, which ends Deserialize in
        /// GetJSONTime.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            if (typeName == typeof(DateTime).FullName)
                return typeof(DateTime);
            throw new SerializationException("Unexpected type: " + typeName);
        }
    }

    //----------------------------------------------------------------------------------------------
    public UserDataJSON()
    {
    }

    //----------------------------------------------------------------------------------------------
    public void LoadJSON(string strJSON)
    {
        // Only replaces root_Load; nothing reaches LocalDataManager until JSONToLocal is called.
        root_Load = JSON.Parse(strJSON);
    }
    //----------------------------------------------------------------------------------------------
    public DateTime GetJSONTime()
    {
        // With nothing loaded there is no time to read, so DateTime.MinValue stands for "no save
        // time".
        if (null == root_Load)
            return DateTime.MinValue;

        DateTime saveTime = DateTime.MinValue;

        // The key is the enum member's name, the same one SaveJSON writes, so renaming that member
        // would stop older saves from matching.
        string temp_Data = root_Load[LocalDataManager.Key.Key_CloudSaveTime.ToString()];
        if(!string.IsNullOrEmpty(temp_Data))
        {
            // The string is base64 of BinaryFormatter output; text that is not valid base64 makes
            // FromBase64String throw a FormatException here.
            MemoryStream streamDateTime = new MemoryStream(System.Convert.FromBase64String(temp_Data));
            BinaryFormatter formatter_DateTime = new BinaryFormatter();
            formatter_DateTime.Binder = new DateTimeOnlyBinder();
            // The binder restricts the result to DateTime, so the cast matches; a present but
            // empty value skips this block and MinValue is returned.
            saveTime = (DateTime)formatter_DateTime.Deserialize(streamDateTime);
        }

        // Callers can compare this against DateTime.MinValue to tell "no timestamp" apart from a
        // real save time.
        return saveTime;
    }
    //----------------------------------------------------------------------------------------------
    public void JSONToLocal()
    {
        // Without parsed data none of the setters below run, so local state stays unchanged.
        if (null == root_Load)
            return;

        // 백업에서 불러온 유저ID, 실제유저 ID 비교
        MonoSingleton<LocalDataManager>.instance.CheckUserId(root_Load["userId"]);

        // Every setter receives root_Load indexed by a Key name, which SimpleJSON converts
        // implicitly to the type each setter takes; these keys mirror the ones SaveJSON writes, so
        // a field added to one method needs the same key in the other.
        MonoSingleton<LocalDataManager>.instance.Electricity_Set(root_Load[LocalDataManager.Key.Key_Electricity.ToString()]);
        MonoSingleton<LocalDataManager>.instance.MouseInfo_Set(root_Load[LocalDataManager.Key.key_MouseInfo.ToString()]);
        MonoSingleton<LocalDataManager>.instance.MouseCostumePurchaseInfo_Set(root_Load[LocalDataManager.Key.key_Costume_Mouse.ToString()]);
        MonoSingleton<LocalDataManager>.instance.InteriorCostumePurchaseInfo_Set(root_Load[LocalDataManager.Key.key_Costume_Interior.ToString()]);
        MonoSingleton<LocalDataManager>.instance.Currency_SunSeed_Set(root_Load[LocalDataManager.Key.Key_Currency_SunSeed.ToString()]);
        MonoSingleton<LocalDataManager>.instance.Currency_Poo_Set(root_Load[LocalDataManager.Key.Key_Currency_Poo.ToString()]);
        MonoSingleton<LocalDataManager>.instance.Currency_Sprout_Set(root_Load[LocalDataManager.Key.Key_Currency_Sprout.ToString()]);
        MonoSingleton<LocalDataManager>.instance.DailyReward_Set(root_Load[LocalDataManager.Key.Key_DailyReward.ToString()]);
        MonoSingleton<LocalDataManager>.instance.StockBoughtInfo_Set(root_Load[LocalDataManager.Key.Key_StockBought.ToString()]);
        MonoSingleton<LocalDataManager>.instance.PowerPlantBoughtInfo_Set(root_Load[LocalDataManager.Key.Key_PowerPlantBought.ToString()]);
        MonoSingleton<LocalDataManager>.instance.ArbeitInfo_Set(root_Load[LocalDataManager.Key.Key_Arbeit.ToString()]);
        MonoSingleton<LocalDataManager>.instance.EventInfo_Set(root_Load[LocalDataManager.Key.Key_Event.ToString()]);
        MonoSingleton<LocalDataManager>.instance.ShopEtcPurchaseInfo_Set(root_Load[LocalDataManager.Key.Key_ShopEtc_PurchaseInfo.ToString()]);
        MonoSingleton<LocalDataManager>.instance.FarmInteriorCostumePurchaseInfo_Set(root_Load[LocalDataManager.Key.Key_Costume_Farm_Interior.ToString()]);
        //JSON으로부터 로드할 때는 현재 버전정보를 강제로 덮어씀
        MonoSingleton<LocalDataManager>.instance.GameVersion_ForceSet(root_Load[LocalDataManager.Key.Key_Version.ToString()]);

        MonoSingleton<LocalDataManager>.instance.CuponInfo_Set(root_Load[LocalDataManager.Key.Key_Cupon.ToString()]);
        MonoSingleton<LocalDataManager>.instance.PlantsInfo_Set(root_Load[LocalDataManager.Key.Key_PlantsInfo.ToString()]);
        // The raw stored string is handed to the manager here, not the DateTime that GetJSONTime
        // decodes from it.
        MonoSingleton<LocalDataManager>.instance.CloudSaveTime_Set(root_Load[LocalDataManager.Key.Key_CloudSaveTime.ToString()]);
        MonoSingleton<LocalDataManager>.instance.NotiBox_Version_Set(root_Load[LocalDataManager.Key.Key_NotiBox.ToString()]);
        MonoSingleton<LocalDataManager>.instance.Long_Set(root_Load[LocalDataManager.Key.Key_IsLong.ToString()]);

    }
    //----------------------------------------------------------------------------------------------
    public string SaveJSON()
    {
        // Each key below is assigned on a fresh object, so the output holds exactly these fields
        // and no others.
        root_Save = JSON.Parse("{}");

        // This id comes from the platform's signed-in user; on load, JSONToLocal passes it to
        // CheckUserId before any other field is applied.
        root_Save["userId"]                                         = Social.localUser.id;
        root_Save[LocalDataManager.Key.Key_Electricity.ToString()]  = MonoSingleton<LocalDataManager>.instance.Electricity_Get();
        root_Save[LocalDataManager.Key.key_MouseInfo.ToString()]    = MonoSingleton<LocalDataManager>.instance.MouseInfo_Get();
        root_Save[LocalDataManager.Key.key_Costume_Mouse.ToString()]    = MonoSingleton<LocalDataManager>.instance.MouseCostumePurchaseInfo_Get();
        root_Save[LocalDataManager.Key.key_Costume_Interior.ToString()] = MonoSingleton<LocalDataManager>.instance.InteriorCostumePurchaseInfo_Get();
        root_Save[LocalDataManager.Key.Key_Currency_SunSeed.ToString()] = MonoSingleton<LocalDataManager>.instance.Currency_SunSeed_Get();
        root_Save[LocalDataManager.Key.Key_Currency_Poo.ToString()]     = MonoSingleton<LocalDataManager>.instance.Currency_Poo_Get();
        root_Save[LocalDataManager.Key.Key_Currency_Sprout.ToString()]  = MonoSingleton<LocalDataManager>.instance.Currency_Sprout_Get();
        root_Save[LocalDataManager.Key.Key_DailyReward.ToString()]      = MonoSingleton<LocalDataManager>.instance.DailyReward_Get();
        root_Save[LocalDataManager.Key.Key_StockBought.ToString()]      = MonoSingleton<LocalDataManager>.instance.StockBoughtInfo_Get();
        root_Save[LocalDataManager.Key.Key_PowerPlantBought.ToString()] = MonoSingleton<LocalDataManager>.instance.PowerPlantBoughtInfo_Get();
        root_Save[LocalDataManager.Key.Key_Arbeit.ToString()]           = MonoSingleton<LocalDataManager>.instance.ArbeitInfo_Get();
        root_Save[LocalDataManager.Key.Key_Event.ToString()]            = MonoSingleton<LocalDataManager>.instance.EventInfo_Get();
        root_Save[LocalDataManager.Key.Key_ShopEtc_PurchaseInfo.ToString()] = MonoSingleton<LocalDataManager>.instance.ShopEtcPurchaseInfo_Get();
        root_Save[LocalDataManager.Key.Key_Costume_Farm_Interior.ToString()] = MonoSingleton<LocalDataManager>.instance.FarmInteriorCostumePurchaseInfo_Get();
        // On load this value is written back through GameVersion_ForceSet rather than an ordinary
        // setter.
        root_Save[LocalDataManager.Key.Key_Version.ToString()]          = MonoSingleton<LocalDataManager>.instance.GameVersion_Get();
        root_Save[LocalDataManager.Key.Key_Cupon.ToString()]            = MonoSingleton<LocalDataManager>.instance.CuponInfo_Get();
        root_Save[LocalDataManager.Key.Key_PlantsInfo.ToString()]       = MonoSingleton<LocalDataManager>.instance.PlantsInfo_Get();
        root_Save[LocalDataManager.Key.Key_CloudSaveTime.ToString()]    = MonoSingleton<LocalDataManager>.instance.CloudSaveTime_Set();
        root_Save[LocalDataManager.Key.Key_NotiBox.ToString()]          = MonoSingleton<LocalDataManager>.instance.NotiBox_Version_Get();
        root_Save[LocalDataManager.Key.Key_IsLong.ToString()]           = MonoSingleton<LocalDataManager>.instance.Long_Get();
        

        // SimpleJSON's ToString gives the JSON text that LoadJSON later parses back into
        // root_Load.
        return root_Save.ToString();
    }

    //----------------------------------------------------------------------------------------------
}
