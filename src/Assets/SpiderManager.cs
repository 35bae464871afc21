/*
 * Keeps at most one spider and one lucky bag as children of this object, creating each from its
 * prefab on demand. A bag is only made while a spider exists. Hunting asks MouseManager for a
 * random mouse and passes it to the spider only if that mouse can be hunted. IsBothring reports
 * whether a spider is held.
 */
using UnityEngine;    
    
public class SpiderManager : MonoBehaviour
{
    [SerializeField]
    UI_Spider SpiderPrefab = null;
    [SerializeField]
    UI_LuckyBag LuckBagPrefab = null;

    UI_Spider SpiderObj = null;
    UI_LuckyBag LuckBagObj = null;
    public void CreateSpider()
    {
        // A destroyed Unity object compares equal to null, so once the spider destroys itself a
        // new one can be created here.
        if(null == SpiderObj)
        {
            SpiderObj = NGUITools.AddChild(gameObject, SpiderPrefab.gameObject).GetComponent<UI_Spider>();
            // Local position is set to one unit on each axis, not to zero.
            SpiderObj.transform.localPosition = Vector3.one;
            SpiderObj.transform.localScale = Vector3.one;
        }
    }

    public void CreateLuckBag(Vector3 vWouldPos)
    {
        if(null == LuckBagObj)
        {
            if (null != SpiderObj)
            {
                LuckBagObj = NGUITools.AddChild(gameObject, LuckBagPrefab.gameObject).GetComponent<UI_LuckyBag>();

                // The bag is placed by world position, unlike the spider, which is placed locally.
                LuckBagObj.transform.position = vWouldPos;
                LuckBagObj.transform.localScale = Vector3.one;
                LuckBagObj.Init();
            }

        }
    }
    
    public void Hunting()
    {
        if(null != SpiderObj)
        {
            Mouse pMouse = MonoSingleton<MouseManager>.instance.GetRandomMouseObj();
            if(pMouse.CanBeHunted())
            {
                SpiderObj.Hunting(pMouse);
            }
            
        }
    }

    public bool IsBothring()
    {
        return null != SpiderObj;
    }

}
