/*
 * A spider event run by Update through Start, Do and End states. It leaves Start once the web and
 * spider objects both report they can start, and the start sound plays then. It ends by destroying
 * itself once the spider can be destroyed, no cocoon is left and the web can be destroyed. Hunting
 * makes a cocoon child and hands it, with the mouse, to the spider. The number of live cocoons
 * caps this. Cocoon slots stay in a list where destroyed entries read as null and are reused.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_Spider : MonoBehaviour
{
    EObjectState eSpiderState = EObjectState.Start;

    [SerializeField]
    UI_SpiderWeb WebObj = null;
    [SerializeField]
    UI_SpiderObject SpiderObj = null;

    List<UI_SpiderCocoon> listCocoons = new List<UI_SpiderCocoon>();
    [SerializeField]
    UI_SpiderCocoon CocoonPrefeb = null;

    // Use this for initialization
    void Start ()
    {
        if(null == WebObj)
        {
            Debug.LogError("Spider Error :: WebObject is not Exist");
        }

        if (null == SpiderObj)
        {
            Debug.LogError("Spider Error :: SpiderObj is not Exist");
        }

        Init();
    }

    /// <summary>
    /// Destroyed cocoons compare equal to null in Unity, so only live ones are counted.
    /// </summary>
    public int GetCocoonCount()
    {
        int iCount = 0;
        for(int i = 0; i < listCocoons.Count; i++)
        {
            if(null != listCocoons[i])
            {
                iCount++;
            }
        }
        return iCount;
    }
    public void Hunting(Mouse _mouseObj)
    {
        // A spider that is already busy hunting gets no new cocoon.
        if(false == SpiderObj.CanHunting())
        {
            return;
        }

        // A new cocoon is allowed while three or fewer exist, so up to four can be alive at once.
        if(3 < GetCocoonCount())
        {
            return;
        }

        UI_SpiderCocoon Cocoon = NGUITools.AddChild(gameObject, CocoonPrefeb.gameObject).GetComponent<UI_SpiderCocoon>();
        Cocoon.transform.localScale = Vector3.one;
        AddCocoonData(Cocoon);

        SpiderObj.SetHunt(_mouseObj, Cocoon);
    }

    /// <summary>
    /// Fills the first destroyed slot before growing the list, so the list never grows past the
    /// most cocoons that were alive together.
    /// </summary>
    void AddCocoonData(UI_SpiderCocoon _Cocoon)
    {
        //null인게 있나?
        for(int i = 0; i < listCocoons.Count; i++)
        {
            if (null == listCocoons[i])
            {
                listCocoons[i] = _Cocoon;
                return;
            }
        }

        //없으면...
        listCocoons.Add(_Cocoon);
    }

	// Update is called once per frame
	void Update () {
        switch(eSpiderState)
        {
            case EObjectState.Start:
                StartSpider();
                break;
            case EObjectState.Do:
                UpdateSpider();
                break;
            case EObjectState.End:
                EndSpider();
                break;
        }
	}

    void Init()
    {
        eSpiderState = EObjectState.Start;
        listCocoons.Clear();
    }

    void StartSpider()
    {
        if(false == WebObj.CanStart())
        {
            return;
        }
        if(false == SpiderObj.CanStart())
        {
            return;
        }

        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.spider_start);

        eSpiderState = EObjectState.Do;
    }

    void UpdateSpider()
    {
        if(false == SpiderObj.CanDestroy())
        {
            return;
        }

        // While any cocoon is still alive, the spider stays.
        if (0 < GetCocoonCount())
        {
            return;
        }

        if(false == WebObj.CanDestroy())
        {
            return;
        }

        eSpiderState = EObjectState.End;
    }

    void EndSpider()
    {
        // Once this GameObject is destroyed, SpiderManager's reference compares equal to null, so
        // it can create a new spider.
        Destroy(gameObject);
    }
}
