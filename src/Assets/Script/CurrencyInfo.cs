/// <summary>
/// Keeps three currency balances, each a Base64 string of a BinaryFormatter-serialized ulong,
/// loaded from and saved back to LocalDataManager. Reads decode the string, and an empty string
/// counts as 0, so balances read 0 until LoadCurrencyInfo fills the fields. AddData and SubData
/// decode, change the amount, notify listeners, then re-encode and save through SetDataString.
/// DataStringEvent turns an amount into a thousands-separated string for the matching GameData
/// callback and can unlock farming for Poo.
/// </summary>
public class CurrencyInfo
{
    // 가지고 있는 화폐 단위들!
    public string Data_SunSeed = string.Empty;
    public string Data_Poo = string.Empty;
    public string Data_Sprout = string.Empty;

    /// <summary>
    /// Copies the stored strings as they are; nothing is decoded until a read, add or subtract.
    /// </summary>
    public void LoadCurrencyInfo()
    {
        Data_SunSeed = MonoSingleton<LocalDataManager>.instance.Currency_SunSeed_Get();
        Data_Poo = MonoSingleton<LocalDataManager>.instance.Currency_Poo_Get();
        Data_Sprout = MonoSingleton<LocalDataManager>.instance.Currency_Sprout_Get();
    }

    // unsigned long
    public ulong GetData(CurrencyDataType _eType)
    {
        // A type outside the three cases gives an empty string and so reads as 0.
        string dataString = GetDataString(_eType);
        ulong ret = 0;
        if (dataString.Length > 0)
        {
            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(System.Convert.FromBase64String(dataString));
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            binaryFormatter.Binder = new LocalDataManager.SavedTypeBinder(typeof(ulong));
            ret = (ulong)binaryFormatter.Deserialize(memoryStream);
        }
        return ret;
    }

    public void AddData(CurrencyDataType _eType, int _iAdd)
    {
        string dataString = GetDataString(_eType);
        ulong aResult = 0;
        if (dataString.Length > 0)
        {
            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(System.Convert.FromBase64String(dataString));
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            binaryFormatter.Binder = new LocalDataManager.SavedTypeBinder(typeof(ulong));
            aResult = (ulong)binaryFormatter.Deserialize(memoryStream);
        }
        aResult += (ulong)_iAdd;
        // Listeners hear the new amount before it is stored, so a callback reading GetData at that
        // moment still sees the old value.
        DataStringEvent(_eType, aResult);

        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter actionFormat = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        System.IO.MemoryStream actionStream = new System.IO.MemoryStream();

        actionFormat.Serialize(actionStream, aResult);
        string convertedValue = System.Convert.ToBase64String(actionStream.GetBuffer());
        // Replaces the field and hands the same string to LocalDataManager in one step.
        SetDataString(_eType, convertedValue);
    }


    // return true 성공 / false 실패
    public bool SubData(CurrencyDataType _eType, int _iSub)
    {
        string dataString = GetDataString(_eType);
        ulong aResult = 0;
        if (dataString.Length > 0)
        {
            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(System.Convert.FromBase64String(dataString));
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            binaryFormatter.Binder = new LocalDataManager.SavedTypeBinder(typeof(ulong));
            aResult = (ulong)binaryFormatter.Deserialize(memoryStream);
        }

        // Fails without notifying or saving when the balance is too small; an equal amount is
        // allowed and leaves 0.
        if(aResult < (ulong)_iSub)
        {
            return false;
        }

        aResult -= (ulong)_iSub;
        DataStringEvent(_eType, aResult);

        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter actionFormat = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        System.IO.MemoryStream actionStream = new System.IO.MemoryStream();

        actionFormat.Serialize(actionStream, aResult);
        string convertedValue = System.Convert.ToBase64String(actionStream.GetBuffer());
        SetDataString(_eType, convertedValue);

        return true;
    }

    /// <summary>
    /// Re-sends all three current balances to their listeners without changing them, decoding each
    /// through GetData.
    /// </summary>
    public void RefreshCurrencyData()
    {
        DataStringEvent(CurrencyDataType.SunSeed, GetData(CurrencyDataType.SunSeed));
        DataStringEvent(CurrencyDataType.Poo, GetData(CurrencyDataType.Poo));
        DataStringEvent(CurrencyDataType.Sprout, GetData(CurrencyDataType.Sprout));
    }

    private string GetDataString(CurrencyDataType _eType)
    {
        switch(_eType)
        {
            case CurrencyDataType.SunSeed:
                return Data_SunSeed;
            case CurrencyDataType.Poo:
                return Data_Poo;
            case CurrencyDataType.Sprout:
                return Data_Sprout;
        }
        return string.Empty;
    }

    /// <summary>
    /// Types outside the three cases are ignored and nothing is saved.
    /// </summary>
    private void SetDataString(CurrencyDataType _eType, string _strData)
    {
        switch(_eType)
        {
            case CurrencyDataType.SunSeed:
                Data_SunSeed = _strData;
                MonoSingleton<LocalDataManager>.instance.Currency_SunSeed_Set(Data_SunSeed);
                break;
            case CurrencyDataType.Poo:
                Data_Poo = _strData;
                MonoSingleton<LocalDataManager>.instance.Currency_Poo_Set(Data_Poo);
                break;
            case CurrencyDataType.Sprout:
                Data_Sprout = _strData;
                MonoSingleton<LocalDataManager>.instance.Currency_Sprout_Set(Data_Sprout);
                break;
        }
    }

    // 현재 보유화폐 변경.
    private void DataStringEvent(CurrencyDataType _eType, ulong _uData)
    {
        switch (_eType)
        {
            case CurrencyDataType.SunSeed:
                if (GameData.OnEventChangeCurrency_SunSeed != null)
                    GameData.OnEventChangeCurrency_SunSeed(string.Format("{0:n0}", _uData));
                break;
            case CurrencyDataType.Poo:
                // Reaching constant_StartFarmmimg Poo while EEvent.can_Farmming is still needed
                // shows the farming subtitle, then records the event with SaveEventInfo; the
                // amount is compared as an int.
                if(GameData.GetInstance().constant_StartFarmmimg <= (int)_uData && GameData.GetInstance().NeedEvent(EEvent.can_Farmming))
                {
                    MonoSingleton<GameManager>.instance.SubtitleEvent(EventSubtitle.EventOther.Farmming, null);

                    // 파밍모드 얻음
                    GameData.GetInstance().SaveEventInfo(EEvent.can_Farmming);
                }

                // {0:n0} groups thousands with the current culture's separator and shows no
                // decimals.
                if (GameData.OnEventChangeCurrency_Poo != null)
                    GameData.OnEventChangeCurrency_Poo(string.Format("{0:n0}", _uData));
                break;
            case CurrencyDataType.Sprout:
                if (GameData.OnEventChangeCurrency_Sprout != null)
                    GameData.OnEventChangeCurrency_Sprout(string.Format("{0:n0}", _uData));
                break;
        }
    }
}
