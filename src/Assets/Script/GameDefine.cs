/*
 * Static lookups turn the game's enum values for mouse, interior and currency types into the
 * strings used elsewhere: asset names, portrait icon names, purchaser IDs, achievement identifiers
 * and event values. There is also a reverse lookup from a name back to a mouse type, and a small
 * price table. Every method is a switch with a fallback, so an unlisted value gives an empty
 * string, EEvent.End, GDE_Wheel, 0 or false instead of an exception. No state is kept here, and
 * the one outside dependency is the UIManager singleton that the poo currency image reads. Several
 * tables must stay in step: GetMouseAtlasName reuses GetMouseName, GetMouseType inverts
 * GetMousePrefabName, and the special-mouse price and membership switches cover the same six
 * types.
 */
using UnityEngine;


/// <summary>
/// Holds only static methods, so callers use it without an instance. A new mouse type needs a case
/// in each switch below, because a missing case silently falls through to the default return.
/// </summary>
public class GameDefine
{
    /// <summary>
    /// Maps each of the fifteen mouse types to its meet_ event. GDE_Wheel has no case here, so it
    /// and any other unlisted value return EEvent.End.
    /// </summary>
    public static EEvent GetMouseEventType(GDE_Mouse_Type eType)
    {
        switch(eType)
        {
            case GDE_Mouse_Type.GDE_Mouse_Tui:          return EEvent.meet_Tui;
            case GDE_Mouse_Type.GDE_Mouse_Rui:          return EEvent.meet_Rui;
            case GDE_Mouse_Type.GDE_Mouse_Squirrel:     return EEvent.meet_Squirrel;
            case GDE_Mouse_Type.GDE_Mouse_GoldenHamster:return EEvent.meet_GoldenHamster;
            case GDE_Mouse_Type.GDE_Mouse_Gerbil:       return EEvent.meet_Gerbil;
            case GDE_Mouse_Type.GDE_Mouse_DwarfHamster: return EEvent.meet_DwarfHamster;
            case GDE_Mouse_Type.GDE_Mouse_Mice:         return EEvent.meet_Mice;
            case GDE_Mouse_Type.GDE_Mouse_Roboroboski:  return EEvent.meet_Roboroboski;
            case GDE_Mouse_Type.GDE_Mouse_GuineaPig:    return EEvent.meet_GuineaPig;
            case GDE_Mouse_Type.GDE_Mouse_Hedgehog:     return EEvent.meet_Hedgehog;
			case GDE_Mouse_Type.GDE_Mouse_FlyingSquirrel: return EEvent.meet_FlyingSquirrel;
			case GDE_Mouse_Type.GDE_Mouse_Rabbit: return EEvent.meet_Rabbit;
			case GDE_Mouse_Type.GDE_Mouse_Rat: return EEvent.meet_Rat;
			case GDE_Mouse_Type.GDE_Mouse_Chinchilla: return EEvent.meet_Chinchilla;
			case GDE_Mouse_Type.GDE_Mouse_Capybara: return EEvent.meet_Capybara;
        }

        return EEvent.End;
    }

    /// <summary>
    /// Atlas names are exactly the GetMouseName strings, so changing one changes the other. For
    /// example, Tui with costume 2 gives "Tui_2" from both.
    /// </summary>
    public static string GetMouseAtlasName(GDE_Mouse_Type eType, int iCostumeID)
    {
        return GetMouseName(eType, iCostumeID);
    }

    /// <summary>
    /// Returns the bare type name with no costume suffix, so every costume of a mouse shares one
    /// prefab. GDE_Wheel is not listed and gives an empty string. Lowercased, these names are the
    /// keys GetMouseType accepts, so GetMouseType(GetMousePrefabName(t)) returns t for each listed
    /// mouse.
    /// </summary>
    public static string GetMousePrefabName(GDE_Mouse_Type eType)
    {
        switch(eType)
        {
            case GDE_Mouse_Type.GDE_Mouse_Tui:          return string.Format("Tui");
            case GDE_Mouse_Type.GDE_Mouse_Rui:          return string.Format("Rui");
            case GDE_Mouse_Type.GDE_Mouse_Squirrel:     return string.Format("Squirrel");
            case GDE_Mouse_Type.GDE_Mouse_GoldenHamster:return string.Format("GoldenHamster");
            case GDE_Mouse_Type.GDE_Mouse_Gerbil:       return string.Format("Gerbil");
            case GDE_Mouse_Type.GDE_Mouse_DwarfHamster: return string.Format("DwarfHamster");
            case GDE_Mouse_Type.GDE_Mouse_Mice:         return string.Format("Mice");
            case GDE_Mouse_Type.GDE_Mouse_Roboroboski:  return string.Format("Roboroboski");
            case GDE_Mouse_Type.GDE_Mouse_GuineaPig:    return string.Format("GuineaPig");
            case GDE_Mouse_Type.GDE_Mouse_Hedgehog:     return string.Format("Hedgehog");
            case GDE_Mouse_Type.GDE_Mouse_FlyingSquirrel:       return string.Format("FlyingSquirrel");
            case GDE_Mouse_Type.GDE_Mouse_Rabbit:       return string.Format("Rabbit");
            case GDE_Mouse_Type.GDE_Mouse_Rat:       return string.Format("Rat");
            case GDE_Mouse_Type.GDE_Mouse_Chinchilla:       return string.Format("Chinchilla");
            case GDE_Mouse_Type.GDE_Mouse_Capybara:       return string.Format("Capybara");
        }
        return string.Empty;
    }
    
    /// <summary>
    /// Builds "Portrait_&lt;Type&gt;_&lt;costume&gt;". Unlike the prefab lookup it includes
    /// GDE_Wheel, so the wheel with costume 0 gives "Portrait_Wheel_0". The costume number is not
    /// range-checked, so a negative value yields a name such as "Portrait_Tui_-1".
    /// </summary>
    public static string GetMouseIconName(GDE_Mouse_Type eType, int iCostumeID)
    {
        switch(eType)
        {
            case GDE_Mouse_Type.GDE_Wheel:              return string.Format("Portrait_Wheel_{0}", iCostumeID);
            case GDE_Mouse_Type.GDE_Mouse_Tui:          return string.Format("Portrait_Tui_{0}", iCostumeID);
            case GDE_Mouse_Type.GDE_Mouse_Rui:          return string.Format("Portrait_Rui_{0}", iCostumeID);
            case GDE_Mouse_Type.GDE_Mouse_Squirrel:     return string.Format("Portrait_Squirrel_{0}", iCostumeID);
            case GDE_Mouse_Type.GDE_Mouse_GoldenHamster:return string.Format("Portrait_GoldenHamster_{0}", iCostumeID);
            case GDE_Mouse_Type.GDE_Mouse_Gerbil:       return string.Format("Portrait_Gerbil_{0}", iCostumeID);
            case GDE_Mouse_Type.GDE_Mouse_DwarfHamster: return string.Format("Portrait_DwarfHamster_{0}", iCostumeID);
            case GDE_Mouse_Type.GDE_Mouse_Mice:         return string.Format("Portrait_Mice_{0}", iCostumeID);
            case GDE_Mouse_Type.GDE_Mouse_Roboroboski:  return string.Format("Portrait_Roboroboski_{0}", iCostumeID);
            case GDE_Mouse_Type.GDE_Mouse_GuineaPig:    return string.Format("Portrait_GuineaPig_{0}", iCostumeID);      
            case GDE_Mouse_Type.GDE_Mouse_Hedgehog:     return string.Format("Portrait_Hedgehog_{0}", iCostumeID);  
			case GDE_Mouse_Type.GDE_Mouse_FlyingSquirrel:    return string.Format("Portrait_FlyingSquirrel_{0}", iCostumeID);  
			case GDE_Mouse_Type.GDE_Mouse_Rabbit:    return string.Format("Portrait_Rabbit_{0}", iCostumeID);  
			case GDE_Mouse_Type.GDE_Mouse_Rat:    return string.Format("Portrait_Rat_{0}", iCostumeID);  
			case GDE_Mouse_Type.GDE_Mouse_Chinchilla:    return string.Format("Portrait_Chinchilla_{0}", iCostumeID);  
			case GDE_Mouse_Type.GDE_Mouse_Capybara:    return string.Format("Portrait_Capybara_{0}", iCostumeID);  
		}

        return string.Empty;
    }

    /// <summary>
    /// Icon prefixes do not all match GetInteriorName's prefixes. BG becomes "Portrait_Bg_", Bowl
    /// becomes "Portrait_bowl_" with a lowercase b, and Farm_Pot becomes just "Portrait_Pot_". The
    /// returned string is the whole name, so spelling and case must match the asset exactly.
    /// </summary>
    public static string GetInteriorIconName(GDE_Interior_Type eType, int iCostumeID)
    {
        switch(eType)
        {
            case GDE_Interior_Type.GDE_Interior_BG:         return string.Format("Portrait_Bg_{0}", iCostumeID);
            case GDE_Interior_Type.GDE_Interior_Bowl:       return string.Format("Portrait_bowl_{0}", iCostumeID);       
            case GDE_Interior_Type.GDE_Interior_Farm_BG:    return string.Format("Portrait_FarmBg_{0}", iCostumeID);
            case GDE_Interior_Type.GDE_Interior_Farm_Pot:   return string.Format("Portrait_Pot_{0}", iCostumeID);
            case GDE_Interior_Type.GDE_Interior_Poo:        return string.Format("Portrait_Poo_{0}", iCostumeID);
            case GDE_Interior_Type.GDE_Interior_Lamp:       return string.Format("Portrait_Lamp_{0}", iCostumeID);
        }

        return string.Empty;
    }
    
    /// <summary>
    /// Picks an image name for a currency type. The money currency uses "Gift", and the AD currency
    /// has an entry only in this overload.
    /// </summary>
    public static string GetCurrencyImg(GDE_Currency_Type _eType)
    {
        switch (_eType)
        {
            case GDE_Currency_Type.GDE_Currency_Electricity  : return "Icon_Electric";
            case GDE_Currency_Type.GDE_Currency_Money        : return "Gift"; 
            // The poo image depends on the currently selected poo costume, read from the UIManager
            // singleton at call time. This case therefore needs that singleton and its PooManager
            // to be available, and with costume 3 the result is "Icon_Poo_3".
            case GDE_Currency_Type.GDE_Currency_Poo          : return "Icon_Poo_" + MonoSingleton<UIManager>.instance.PooManager.Costume;
            case GDE_Currency_Type.GDE_Currency_SunSeed      : return "Icon_SunflowerSeed";   
            case GDE_Currency_Type.GDE_Currency_SunSprout    : return "Icon_SunflowerSprout"; 
		    case GDE_Currency_Type.GDE_Currency_AD           : return "Icon_MoviePlay"; 
        }

        return string.Empty;
    }

    /// <summary>
    /// A second table keyed on CurrencyDataType. Its poo image is the plain "Icon_Poo" with no
    /// costume suffix, and any type not listed here returns an empty string.
    /// </summary>
    public static string GetCurrencyImg(CurrencyDataType _eType)
    {
        switch (_eType)
        {
            case CurrencyDataType.Poo: return "Icon_Poo";
            case CurrencyDataType.SunSeed: return "Icon_SunflowerSeed";
            case CurrencyDataType.Sprout: return "Icon_SunflowerSprout";
            case CurrencyDataType.Electricity: return "Icon_Electric";
        }

        return string.Empty;
    }

    /// <summary>
    /// The default costume 0 lets callers name the base look, so GetMouseName(GDE_Mouse_Rabbit)
    /// returns "Rabbit_0". This table also names GDE_Wheel, as "Wheel_&lt;costume&gt;".
    /// </summary>
    public static string GetMouseName(GDE_Mouse_Type eType, int iCostumeID = 0)
    {
        switch(eType)
        {
            case GDE_Mouse_Type.GDE_Wheel:              return string.Format("Wheel_{0}", iCostumeID);
            case GDE_Mouse_Type.GDE_Mouse_Tui:          return string.Format("Tui_{0}", iCostumeID);
            case GDE_Mouse_Type.GDE_Mouse_Rui:          return string.Format("Rui_{0}", iCostumeID);
            case GDE_Mouse_Type.GDE_Mouse_Squirrel:     return string.Format("Squirrel_{0}", iCostumeID);
            case GDE_Mouse_Type.GDE_Mouse_GoldenHamster:return string.Format("GoldenHamster_{0}", iCostumeID);
            case GDE_Mouse_Type.GDE_Mouse_Gerbil:       return string.Format("Gerbil_{0}", iCostumeID);
            case GDE_Mouse_Type.GDE_Mouse_DwarfHamster: return string.Format("DwarfHamster_{0}", iCostumeID);
            case GDE_Mouse_Type.GDE_Mouse_Mice:         return string.Format("Mice_{0}", iCostumeID);
            case GDE_Mouse_Type.GDE_Mouse_Roboroboski:  return string.Format("Roboroboski_{0}", iCostumeID);
            case GDE_Mouse_Type.GDE_Mouse_GuineaPig:    return string.Format("GuineaPig_{0}", iCostumeID);      
            case GDE_Mouse_Type.GDE_Mouse_Hedgehog:     return string.Format("Hedgehog_{0}", iCostumeID);   
			case GDE_Mouse_Type.GDE_Mouse_FlyingSquirrel:    return string.Format("FlyingSquirrel_{0}", iCostumeID);       
			case GDE_Mouse_Type.GDE_Mouse_Rabbit:    return string.Format("Rabbit_{0}", iCostumeID);       
			case GDE_Mouse_Type.GDE_Mouse_Rat:    return string.Format("Rat_{0}", iCostumeID);       
			case GDE_Mouse_Type.GDE_Mouse_Chinchilla:    return string.Format("Chinchilla_{0}", iCostumeID);       
			case GDE_Mouse_Type.GDE_Mouse_Capybara:    return string.Format("Capybara_{0}", iCostumeID);       
		}

        return string.Empty;
    }
    
    /// <summary>
    /// Returns the base-costume name of the mouse that comes before the given one in a fixed chain,
    /// which differs from the switch order used elsewhere. The chain runs Wheel, Tui, Rui,
    /// Squirrel, GoldenHamster, GuineaPig, Mice, DwarfHamster, Roboroboski, Hedgehog, Gerbil,
    /// FlyingSquirrel, Rabbit, Rat, Chinchilla, Capybara, so Mice gives "GuineaPig_0". GDE_Wheel
    /// starts the chain, has no predecessor and returns an empty string.
    /// </summary>
    public static string GetBeforeMouseName(GDE_Mouse_Type eType)
    {
        switch(eType)
        {
            // Each result equals GetMouseName(previous, 0), so the costume in the returned name is
            // always 0.
            case GDE_Mouse_Type.GDE_Mouse_Tui:          return string.Format("Wheel_{0}", 0);
            case GDE_Mouse_Type.GDE_Mouse_Rui:          return string.Format("Tui_{0}", 0);           
            case GDE_Mouse_Type.GDE_Mouse_Squirrel:     return string.Format("Rui_{0}", 0);           
            case GDE_Mouse_Type.GDE_Mouse_GoldenHamster:return string.Format("Squirrel_{0}", 0);      
            case GDE_Mouse_Type.GDE_Mouse_GuineaPig:    return string.Format("GoldenHamster_{0}", 0); 
            case GDE_Mouse_Type.GDE_Mouse_FlyingSquirrel:       return string.Format("Gerbil_{0}", 0);     
            case GDE_Mouse_Type.GDE_Mouse_Roboroboski:  return string.Format("DwarfHamster_{0}", 0);   
            case GDE_Mouse_Type.GDE_Mouse_DwarfHamster:         return string.Format("Mice_{0}", 0);           
            case GDE_Mouse_Type.GDE_Mouse_Hedgehog:     return string.Format("Roboroboski_{0}", 0);
            case GDE_Mouse_Type.GDE_Mouse_Mice:         return string.Format("GuineaPig_{0}", 0);          
            case GDE_Mouse_Type.GDE_Mouse_Gerbil:    return string.Format("Hedgehog_{0}", 0);    
			case GDE_Mouse_Type.GDE_Mouse_Rabbit:    return string.Format("FlyingSquirrel_{0}", 0);    
			case GDE_Mouse_Type.GDE_Mouse_Rat:    return string.Format("Rabbit_{0}", 0);    
			case GDE_Mouse_Type.GDE_Mouse_Chinchilla:    return string.Format("Rat_{0}", 0);    
			case GDE_Mouse_Type.GDE_Mouse_Capybara:    return string.Format("Chinchilla_{0}", 0);    
		}

        return string.Empty;
    }
    
    /// <summary>
    /// Builds "&lt;Prefix&gt;_&lt;costume&gt;" for interior items, with costume 0 by default; the
    /// lamp with costume 1 gives "Lamp_1". Unlisted interior types give an empty string.
    /// </summary>
    public static string GetInteriorName(GDE_Interior_Type eType, int iCostumeID = 0)
    {
        switch(eType)
        {
            case GDE_Interior_Type.GDE_Interior_BG:         return string.Format("BG_{0}", iCostumeID);
            case GDE_Interior_Type.GDE_Interior_Bowl:       return string.Format("Bowl_{0}", iCostumeID);       
            case GDE_Interior_Type.GDE_Interior_Farm_BG:    return string.Format("FarmBg_{0}", iCostumeID);     
            case GDE_Interior_Type.GDE_Interior_Farm_Pot:   return string.Format("Pot_{0}", iCostumeID);       
            case GDE_Interior_Type.GDE_Interior_Poo:        return string.Format("Poo_{0}", iCostumeID);        
            case GDE_Interior_Type.GDE_Interior_Lamp:       return string.Format("Lamp_{0}", iCostumeID);       
        }

        return string.Empty;
    }

    /// <summary>
    /// Returns a fixed achievement identifier string for each mouse. Tui and GDE_Wheel have no
    /// case, so they return an empty string.
    /// </summary>
    public static string GetAchievementName(GDE_Mouse_Type eType)
    {
        switch(eType)
        {
            case GDE_Mouse_Type.GDE_Mouse_Rui:          return "YOUR_ACHIEVEMENT_ID_RUI"; //루이
            case GDE_Mouse_Type.GDE_Mouse_Squirrel:     return "YOUR_ACHIEVEMENT_ID_SQUIRREL";
            case GDE_Mouse_Type.GDE_Mouse_GoldenHamster:return "YOUR_ACHIEVEMENT_ID_GOLDENHAMSTER";
            case GDE_Mouse_Type.GDE_Mouse_GuineaPig:    return "YOUR_ACHIEVEMENT_ID_GUINEAPIG";
            case GDE_Mouse_Type.GDE_Mouse_Mice:         return "YOUR_ACHIEVEMENT_ID_MICE";
            case GDE_Mouse_Type.GDE_Mouse_DwarfHamster: return "YOUR_ACHIEVEMENT_ID_DWARFHAMSTER";
            case GDE_Mouse_Type.GDE_Mouse_Roboroboski:  return "YOUR_ACHIEVEMENT_ID_ROBOROBOSKI";
            case GDE_Mouse_Type.GDE_Mouse_Hedgehog:     return "YOUR_ACHIEVEMENT_ID_HEDGEHOG";
            case GDE_Mouse_Type.GDE_Mouse_Gerbil:       return "YOUR_ACHIEVEMENT_ID_GERBIL";
			case GDE_Mouse_Type.GDE_Mouse_FlyingSquirrel:    return "YOUR_ACHIEVEMENT_ID_FLYINGSQUIRREL";
			case GDE_Mouse_Type.GDE_Mouse_Rabbit:    return "YOUR_ACHIEVEMENT_ID_RABBIT";
			case GDE_Mouse_Type.GDE_Mouse_Rat:    return "YOUR_ACHIEVEMENT_ID_RAT";
			case GDE_Mouse_Type.GDE_Mouse_Chinchilla:    return "YOUR_ACHIEVEMENT_ID_CHINCHILLA";
			case GDE_Mouse_Type.GDE_Mouse_Capybara:    return "YOUR_ACHIEVEMENT_ID_CAPYBARA";
		}

        return string.Empty;
    }

    /// <summary>
    /// Forms the costume purchaser ID in lowercase, so Gerbil with costume 2 gives "cos_gerbil_2".
    /// GDE_Wheel is not listed and returns an empty string.
    /// </summary>
    public static string GetPurchaserID(GDE_Mouse_Type _eType, int _iCostume)
    {
        switch (_eType)
        {
            case GDE_Mouse_Type.GDE_Mouse_Tui: return string.Format("cos_tui_{0}", _iCostume);
            case GDE_Mouse_Type.GDE_Mouse_Rui: return string.Format("cos_rui_{0}", _iCostume);
            case GDE_Mouse_Type.GDE_Mouse_Squirrel: return string.Format("cos_squirrel_{0}", _iCostume);
            case GDE_Mouse_Type.GDE_Mouse_GoldenHamster: return string.Format("cos_goldenhamster_{0}", _iCostume);
            case GDE_Mouse_Type.GDE_Mouse_Gerbil: return string.Format("cos_gerbil_{0}", _iCostume);
            case GDE_Mouse_Type.GDE_Mouse_DwarfHamster: return string.Format("cos_dwarfhamster_{0}", _iCostume);
            case GDE_Mouse_Type.GDE_Mouse_Mice: return string.Format("cos_mice_{0}", _iCostume);
            case GDE_Mouse_Type.GDE_Mouse_Roboroboski: return string.Format("cos_roboroboski_{0}", _iCostume);
            case GDE_Mouse_Type.GDE_Mouse_GuineaPig: return string.Format("cos_guineapig_{0}", _iCostume);
            case GDE_Mouse_Type.GDE_Mouse_Hedgehog: return string.Format("cos_hedgehog_{0}", _iCostume);
			case GDE_Mouse_Type.GDE_Mouse_FlyingSquirrel: return string.Format("cos_flyingsquirrel_{0}", _iCostume);
			case GDE_Mouse_Type.GDE_Mouse_Rabbit: return string.Format("cos_rabbit_{0}", _iCostume);
			case GDE_Mouse_Type.GDE_Mouse_Rat: return string.Format("cos_rat_{0}", _iCostume);
			case GDE_Mouse_Type.GDE_Mouse_Chinchilla: return string.Format("cos_chinchilla_{0}", _iCostume);
			case GDE_Mouse_Type.GDE_Mouse_Capybara: return string.Format("cos_capybara_{0}", _iCostume);
        }

        return string.Empty;
    }

    /// <summary>
    /// A shop ID string serves as its own purchaser ID, only lowercased. ToLower uses the current
    /// culture, and a null ID throws because the method is called on it.
    /// </summary>
    public static string GetPurchaserID(string _strEtcShopID)
    {
        return _strEtcShopID.ToLower();
    }

    /// <summary>
    /// Identifiers are numbered by tier, so tier 3 gives "shop_setitem_3". The tier is not
    /// range-checked.
    /// </summary>
    public static string GetPurchaserID(int _iTier)
    {
        return string.Format( "shop_setitem_{0}", _iTier );
    }

    /// <summary>
    /// Matching ignores case because the name is lowercased first, so "GuineaPig" and "guineapig"
    /// both give GDE_Mouse_GuineaPig. A null name throws on the ToLower call.
    /// </summary>
    public static GDE_Mouse_Type GetMouseType(string _strName)
    {
        switch (_strName.ToLower())
        {
            case "tui": return GDE_Mouse_Type.GDE_Mouse_Tui;
            case "rui": return GDE_Mouse_Type.GDE_Mouse_Rui;
            case "squirrel": return GDE_Mouse_Type.GDE_Mouse_Squirrel;
            case "goldenhamster": return GDE_Mouse_Type.GDE_Mouse_GoldenHamster;
            case "guineapig": return GDE_Mouse_Type.GDE_Mouse_GuineaPig;
            case "mice": return GDE_Mouse_Type.GDE_Mouse_Mice;
            case "dwarfhamster": return GDE_Mouse_Type.GDE_Mouse_DwarfHamster;
            case "roboroboski": return GDE_Mouse_Type.GDE_Mouse_Roboroboski;
            case "hedgehog": return GDE_Mouse_Type.GDE_Mouse_Hedgehog;
            case "gerbil": return GDE_Mouse_Type.GDE_Mouse_Gerbil;
            case "flyingsquirrel": return GDE_Mouse_Type.GDE_Mouse_FlyingSquirrel;
            case "rabbit": return GDE_Mouse_Type.GDE_Mouse_Rabbit;
            case "rat": return GDE_Mouse_Type.GDE_Mouse_Rat;
            case "chinchilla": return GDE_Mouse_Type.GDE_Mouse_Chinchilla;
            case "capybara": return GDE_Mouse_Type.GDE_Mouse_Capybara;
        }

        // Any unmatched name, including an empty string or a misspelling, falls back to GDE_Wheel.
        // Callers therefore cannot tell a bad name from one that means the wheel.
        return GDE_Mouse_Type.GDE_Wheel;
    }

	/// <summary>
	/// The six priced mice are the last six of the GetBeforeMouseName chain. The price rises by 50
	/// at each step, from 100 for Gerbil to 350 for Capybara, and every other type costs 0.
	/// </summary>
	public static int GetSpecialMousePrice(GDE_Mouse_Type _type)
	{
		switch (_type)
		{
			case GDE_Mouse_Type.GDE_Mouse_Gerbil: return 100;
			case GDE_Mouse_Type.GDE_Mouse_FlyingSquirrel: return 150;
			case GDE_Mouse_Type.GDE_Mouse_Rabbit: return 200;
			case GDE_Mouse_Type.GDE_Mouse_Rat: return 250;
			case GDE_Mouse_Type.GDE_Mouse_Chinchilla: return 300;
			case GDE_Mouse_Type.GDE_Mouse_Capybara: return 350;
		}

		return 0;
	}

	/// <summary>
	/// Lists exactly the types that GetSpecialMousePrice prices, so a type is special exactly when
	/// its price is above 0. A new special mouse must be added to both switches to keep them in
	/// step.
	/// </summary>
	public static bool IsSpecialMouse(GDE_Mouse_Type _type)
	{
		switch (_type)
		{
			case GDE_Mouse_Type.GDE_Mouse_Gerbil: 
			case GDE_Mouse_Type.GDE_Mouse_FlyingSquirrel: 
			case GDE_Mouse_Type.GDE_Mouse_Rabbit: 
			case GDE_Mouse_Type.GDE_Mouse_Rat: 
			case GDE_Mouse_Type.GDE_Mouse_Chinchilla: 
			case GDE_Mouse_Type.GDE_Mouse_Capybara: return true;
		}

		return false;
	}
}
